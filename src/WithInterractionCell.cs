/*
 * Handles non-ticking buildings that have an interaction cell. On schedule it returns full
 * consumption when a pawn on the cell is doing a bill, research or deep drilling aimed at the
 * building. Otherwise it returns the idle 20, which Tickable may raise to a credited double draw.
 * It allows components.
 */
using RimWorld;
using Verse;

namespace IdlePowerConsumption
{
    public class WithInterractionCell : IConsumer
    {
        private int updateRate;
        private int updateOffset;

        private Tickable tickable;

        public WithInterractionCell(int updateR = 4)
        {
            updateRate = updateR;
            updateOffset = updateRate / 2;

            tickable = new Tickable(updateR);
        }

        public float RequiredPower(CompPowerTrader compPowerTrader, int updateTick)
        {
            float power = 0f;

            // With rate 15 the offset is 7, so only updateTick values 8, 23, 38 and 53 pass.
            if ((updateTick + updateOffset) % updateRate != 0)
            {
                power = -1f;
            }
            else if (compPowerTrader.parent.def.hasInteractionCell && compPowerTrader.parent.def.tickerType == TickerType.Never)
            {
                power = 20f;

                foreach (Thing thing in compPowerTrader.parent.InteractionCell.GetThingList(compPowerTrader.parent.Map))
                {
                    if (thing is Pawn pawn && pawn.CurJob != null && pawn.CurJob.targetA != null && pawn.CurJob.targetA == compPowerTrader.parent)
                    {
                        if (pawn.CurJob.def == JobDefOf.DoBill || pawn.CurJob.def == JobDefOf.Research || pawn.CurJob.def == JobDefOf.OperateDeepDrill)
                        {
                            power = compPowerTrader.Props.basePowerConsumption;
                            break;
                        }
                    }
                }
            }

            // Only a value of 20 reaches Tickable. A -1, a 0 or another rating passes through
            // unchanged, but an in-use rating of exactly 20 would also go to Tickable.
            if (power == 20f)
            {
                power = tickable.RequiredPower(compPowerTrader, updateTick);
            }

            return power;
        }

        public bool CheckComponents(CompPowerTrader compPowerTrader)
        {
            return true;
        }
    }
}
