/*
 * Always adds 0 to the building's draw. As a side effect, it sets each powered facility linked to
 * the building to full consumption while the building is in use, and to zero otherwise.
 */
using RimWorld;
using Verse;

namespace IdlePowerConsumption
{
    public class CompAffectedByFacilities : IComponent
    {
        public float RequiredPower(CompPowerTrader compPowerTrader, bool inUse)
        {
            float power = 0f;
            if (compPowerTrader.parent.GetComp<RimWorld.CompAffectedByFacilities>() != null)
            {
                foreach (Thing facility in compPowerTrader.parent.GetComp<RimWorld.CompAffectedByFacilities>().LinkedFacilitiesListForReading)
                {
                    if (facility is ThingWithComps twc && twc.GetComp<CompPowerTrader>() != null)
                    {
                        if (inUse)
                        {
                            // The facility's PowerOutput is written directly here. The returned
                            // value stays 0.
                            twc.GetComp<CompPowerTrader>().PowerOutput = -twc.GetComp<CompPowerTrader>().Props.basePowerConsumption;
                        }
                        else if (twc.GetComp<CompPowerTrader>().PowerOutput != 0f)
                        {
                            twc.GetComp<CompPowerTrader>().PowerOutput = 0f;
                        }
                    }
                }
            }

            return power;
        }
    }
}
