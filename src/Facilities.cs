/*
 * Handles facility buildings. On its schedule it charges 10 by default, or full consumption when
 * any linked building is in use. It never adds components.
 */
using System.Collections.Generic;
using Harmony;
using RimWorld;
using Verse;

namespace IdlePowerConsumption
{
    public class Facilities : IConsumer
    {
        private int updateRate;
        private int updateOffset;

        public Facilities(int updateR = 4)
        {
            updateRate = updateR;
            updateOffset = updateRate / 2;
        }

        public float RequiredPower(CompPowerTrader compPowerTrader, int updateTick)
        {
            float power = 0f;
            // With rate 30 the offset is 15, so only updateTick values 15 and 45 pass.
            if ((updateTick + updateOffset) % updateRate != 0)
            {
                power = -1f;
            }
            else if (compPowerTrader.parent.GetComp<CompFacility>() != null)
            {
                power = 10f;

                // The linkedBuildings field is read by name through Traverse reflection. An empty
                // list keeps the default of 10.
                foreach (Thing building in Traverse.Create(compPowerTrader.parent.GetComp<CompFacility>()).Field("linkedBuildings").GetValue<List<Thing>>())
                {
                    if (inUse(building))
                    {
                        power = compPowerTrader.Props.basePowerConsumption;
                        break;
                    }
                }
            }

            return power;
        }
        public bool CheckComponents(CompPowerTrader compPowerTrader)
        {
            return false;
        }

        private bool inUse(Thing building)
        {
            bool inUse = false;
            if (building is Building_Bed build_Bed)
            {
                // A bed counts only when no sleeping slot is free, so a double bed with one
                // sleeper is idle.
                if (!build_Bed.AnyUnoccupiedSleepingSlot) inUse = true;
            }
            else if (building is Building_ResearchBench building_ResearchBench)
            {
                CompPowerTrader compPowerTrader = building_ResearchBench.GetComp<CompPowerTrader>();
                // The comparison is against exactly -basePowerConsumption, which the patch writes
                // for a bench seen in use, since components add nothing in use.
                if (compPowerTrader.PowerOn && compPowerTrader.PowerOutput == -compPowerTrader.Props.basePowerConsumption) inUse = true;
            }

            return inUse;
        }
    }
}
