/*
 * Credits 300 ticks of extra draw in the shared registry to the powered comms console whose
 * interaction cell the negotiating pawn stands on. Only the first matching console is credited.
 */
using Verse;
using RimWorld;

namespace IdlePowerConsumption
{
    public static class CommsConsoleUtil
    {
        public static void UpdateCommsConsole(Pawn pawn)
        {
            foreach (Building building in pawn.Map.listerBuildings.allBuildingsColonist)
            {
                // The match is by def name, so only a building whose def is named exactly
                // CommsConsole qualifies.
                if (building.def.defName == "CommsConsole")
                {
                    if (pawn.Position.Equals(building.InteractionCell))
                    {
                        CompPowerTrader compPowerTrader = building.TryGetComp<CompPowerTrader>();
                        if (compPowerTrader != null && compPowerTrader.PowerOn)
                        {
                            IdlePowerConsumption.tickableConsumersRegistry.Data(compPowerTrader).IncreaseTicks(300);
                            return;
                        }
                    }
                }
            }
        }
    }
}
