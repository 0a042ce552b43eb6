using RimWorld;
using Verse;

namespace IdlePowerConsumption
{
    /// <summary>
    /// CheckComponents is false, so components are never added for this consumer.
    /// </summary>
    public class AutoDoor : IConsumer
    {
        private int updateRate;
        private int updateOffset;

        public AutoDoor(int updateR = 4)
        {
            updateRate = updateR;
            // Offset staggers updates; with rate 20 it runs when (tick + 10) % 20 == 0.
            updateOffset = updateRate / 2;
        }

        public bool CheckComponents(CompPowerTrader compPowerTrader)
        {
            return false;
        }
    }
}
