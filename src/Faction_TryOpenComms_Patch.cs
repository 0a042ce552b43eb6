/*
 * After any faction comms attempt, credits the negotiator's comms console with extra draw through
 * CommsConsoleUtil.
 */
using Harmony;
using RimWorld;
using Verse;

namespace IdlePowerConsumption
{
    [HarmonyPatch(typeof(Faction))]
    [HarmonyPatch("TryOpenComms")]
    public static class Faction_TryOpenComms_Patch
    {
        [HarmonyPostfix]
        public static void TryOpenComms_Postfix(Pawn negotiator)
        {
            CommsConsoleUtil.UpdateCommsConsole(negotiator);
        }
    }
}
