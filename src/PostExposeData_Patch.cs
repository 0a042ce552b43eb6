using Harmony;
using RimWorld;

namespace IdlePowerConsumption
{
    [HarmonyPatch(typeof(CompPowerTrader))]
    [HarmonyPatch("PostExposeData")]
    public static class PostExposeData_Patch
    {
        [HarmonyPostfix]
        public static void PostExposeData_Postfix(CompPowerTrader __instance)
        {
            // The comp's active ticks are saved and loaded beside its own values.
            IdlePowerConsumption.tickableConsumersRegistry.Data(__instance).ExposeData();
        }
    }
}
