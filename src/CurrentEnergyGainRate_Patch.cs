/*
 * Harmony prefix on PowerNet.CurrentEnergyGainRate that rewrites each powered consumer's
 * PowerOutput before the original method runs, which it always does. Consumer strategies are asked
 * in order, and the first positive answer sets the draw. If that consumer allows it, the component
 * hooks add idle draw or adjust linked facilities. A shared counter cycling from 0 to 60 staggers
 * the strategies across calls.
 */
using Harmony;
using System.Collections.Generic;
using RimWorld;

namespace IdlePowerConsumption
{
    [HarmonyPatch(typeof(PowerNet))]
    [HarmonyPatch("CurrentEnergyGainRate")]
    public static class CurrentEnergyGainRate_Patch
    {
        private static List<IConsumer> consumersList;
        private static List<IComponent> componentsList;

        private static int updateTick;

        static CurrentEnergyGainRate_Patch()
        {
            consumersList = new List<IConsumer>();
            componentsList = new List<IComponent>();
            
            updateTick = 0;

            // Order matters because the loop stops at the first positive result, so
            // interaction-cell buildings are checked before doors and facilities.
            consumersList.Add(new WithInterractionCell(15));
            consumersList.Add(new AutoDoor(20));
            consumersList.Add(new Facilities(30));

            componentsList.Add(new CompGlower());
            componentsList.Add(new CompAffectedByFacilities());
        }

        [HarmonyPrefix]
        public static bool CurrentEnergyGainRate_Prefix(PowerNet __instance)
        {
            foreach (CompPowerTrader compPowerTrader in __instance.powerComps)
            {
                // Skips unpowered comps and generators, whose PowerOutput is positive.
                if (compPowerTrader.PowerOn && !(compPowerTrader.PowerOutput > 0f))
                {
                    float power = 0f;

                    foreach (IConsumer consumer in consumersList)
                    {
                        power = consumer.RequiredPower(compPowerTrader, updateTick);

                        if (power > 0f)
                        {
                            if (!consumer.CheckComponents(compPowerTrader)) break;

                            // A consumer reports exactly basePowerConsumption, or twice it in an
                            // active period, only when the device is in use; any idle value counts as
                            // not in use.
                            bool inUse = power == compPowerTrader.Props.basePowerConsumption || power == compPowerTrader.Props.basePowerConsumption * 2f;

                            foreach (IComponent component in componentsList)
                            {
                                power += component.RequiredPower(compPowerTrader, inUse);
                            }

                            break;
                        }
                    }


                    // A final 0 or -1 (not applicable or off-schedule) leaves the previous
                    // PowerOutput in place.
                    if (power > 0f)
                    {
                        compPowerTrader.PowerOutput = -power;
                    }
                }
            }
            // The counter is static and shared by all power nets, advancing once per call, so it
            // wraps after 61 calls.
            updateTick = (updateTick >= 60) ? 0 : (updateTick + 1);

            return true;
        }
    }
}
