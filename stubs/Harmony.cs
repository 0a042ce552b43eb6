// Stand-in for Harmony's 1.x API (namespace Harmony), which is not served here. It hands on to
// Lib.Harmony 2 (HarmonyLib); only the members that src/ calls are here.
using System;
using System.Reflection;

namespace Harmony
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class HarmonyPatch : Attribute
    {
        public Type declaringType;
        public string methodName;

        /// <summary>
        /// Harmony 1.x also has constructors that take a type and a method name together, or
        /// argument types; this stub has only these two single-argument ones.
        /// </summary>
        public HarmonyPatch(Type declaringType)
        {
            this.declaringType = declaringType;
        }

        public HarmonyPatch(string methodName)
        {
            this.methodName = methodName;
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class HarmonyPrefix : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class HarmonyPostfix : Attribute
    {
    }

    public class HarmonyInstance
    {
        private HarmonyLib.Harmony harmony;

        private HarmonyInstance(string id)
        {
            harmony = new HarmonyLib.Harmony(id);
        }

        public static HarmonyInstance Create(string id)
        {
            return new HarmonyInstance(id);
        }

        /// <summary>
        /// Harmony 2 does not see the 1.x attributes, so they are read here and each prefix or
        /// postfix is handed to Harmony.Patch.
        /// </summary>
        public void PatchAll(Assembly assembly)
        {
            foreach (Type type in assembly.GetTypes())
            {
                Type declaringType = null;
                string methodName = null;
                foreach (HarmonyPatch harmonyPatch in type.GetCustomAttributes<HarmonyPatch>())
                {
                    declaringType = harmonyPatch.declaringType ?? declaringType;
                    methodName = harmonyPatch.methodName ?? methodName;
                }

                if (declaringType == null || methodName == null) continue;

                MethodInfo original = HarmonyLib.AccessTools.Method(declaringType, methodName);
                // Only static methods marked [HarmonyPrefix] or [HarmonyPostfix] are applied here,
                // whereas Harmony 1.x also picks up methods merely named Prefix or Postfix, and
                // transpilers.
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
                {
                    if (method.IsDefined(typeof(HarmonyPrefix))) harmony.Patch(original, prefix: new HarmonyLib.HarmonyMethod(method));
                    if (method.IsDefined(typeof(HarmonyPostfix))) harmony.Patch(original, postfix: new HarmonyLib.HarmonyMethod(method));
                }
            }
        }
    }

    public class Traverse
    {
        private HarmonyLib.Traverse traverse;

        private Traverse(HarmonyLib.Traverse traverse)
        {
            this.traverse = traverse;
        }

        public static Traverse Create(object root)
        {
            return new Traverse(HarmonyLib.Traverse.Create(root));
        }

        public Traverse Field(string name)
        {
            return new Traverse(traverse.Field(name));
        }

        public T GetValue<T>()
        {
            return traverse.GetValue<T>();
        }
    }
}
