/*
 * Holds one device's remaining ticks of boosted draw. ExposeData saves and loads the count under
 * the IPC_ticksToConsume key, defaulting to 0.
 */
using RimWorld;
using Verse;

namespace IdlePowerConsumption
{
    public class TickableData : IExposable
    {
        public int ticksToConsume;
        public TickableData()
        {
            ticksToConsume = 0;
        }

        public void IncreaseTicks(int amount)
        {
            ticksToConsume += amount;
        }

        public void ExposeData()
        {
            Scribe_Values.Look(ref ticksToConsume, "IPC_ticksToConsume", 0, false);
        }
    }
}
