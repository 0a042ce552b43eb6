/*
 * Credits 120 ticks of double draw in the registry to a nutrient paste dispenser's power comp,
 * only when dispensing returns a non-null result.
 */
using Harmony;
using RimWorld;
using Verse;

namespace IdlePowerConsumption
{
    [HarmonyPatch(typeof(Building_NutrientPasteDispenser))]
    [HarmonyPatch("TryDispenseFood")]
    public static class TryDispenseFood_Patch
    {
        [HarmonyPostfix]
        public static void TryDispenseFood_Postfix(ref Thing __result, Building_NutrientPasteDispenser __instance)
        {
            if (__result != null)
            {
                IdlePowerConsumption.tickableConsumersRegistry.Data(__instance.powerComp).IncreaseTicks(120);
            }
        }
    }
}
