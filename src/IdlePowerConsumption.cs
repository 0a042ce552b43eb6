/*
 * At startup it creates the shared tick registry, then applies every Harmony patch in this
 * assembly. The registry is created first so patched methods can use it.
 */
using Harmony;
using System.Reflection;
using Verse;
using RimWorld;

namespace IdlePowerConsumption
{
    [StaticConstructorOnStartup]
    static class IdlePowerConsumption
    {
        public static TickableConsumersRegistry tickableConsumersRegistry;

        static IdlePowerConsumption()
        {
            tickableConsumersRegistry = new TickableConsumersRegistry();
            HarmonyInstance.Create(id: "modmaker.rimworld.mod.idlepowerconsumption").PatchAll(Assembly.GetExecutingAssembly());
        }
    }
}
