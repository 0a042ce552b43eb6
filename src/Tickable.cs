/*
 * Turns credited ticks into temporary double draw. While an entry holds more than updateRate
 * ticks, it returns twice basePowerConsumption and spends updateRate per unpaused call. Otherwise
 * it returns the idle 20 and clears the remainder.
 */
using RimWorld;
using Verse;

namespace IdlePowerConsumption
{
    public class Tickable : IConsumer
    {
        private int updateRate;

        public Tickable(int updateR = 4)
        {
            updateRate = updateR;
        }

        public float RequiredPower(CompPowerTrader compPowerTrader, int updateTick)
        {
            float power = 20f;
            TickableData data = IdlePowerConsumption.tickableConsumersRegistry.Data(compPowerTrader);

            if (data.ticksToConsume > 0)
            {
                // Example with rate 15 and 120 credited: seven calls draw double while the count
                // drops to 15, then the next call sets it to 0.
                if (data.ticksToConsume > updateRate)
                {
                    power = compPowerTrader.Props.basePowerConsumption * 2f;

                    if (!Find.TickManager.Paused)
                    {
                        data.IncreaseTicks(-updateRate);
                    }
                }
                else
                {
                    data.ticksToConsume = 0;
                }
            }

            return power;
        }

        public bool CheckComponents(CompPowerTrader compPowerTrader)
        {
            return true;
        }
    }
}
