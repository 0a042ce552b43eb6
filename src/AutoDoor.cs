/*
 * Gives a powered door its draw on a sparse schedule: off-schedule calls return -1, a door returns
 * its full or idle rating, any other building returns 0, and components are never added.
 */
using RimWorld;
using Verse;

namespace IdlePowerConsumption
{
    public class AutoDoor : IConsumer
    {
        private int updateRate;
        private int updateOffset;

        public AutoDoor(int updateR = 4)
        {
            updateRate = updateR;
            updateOffset = updateRate / 2;
        }

        public float RequiredPower(CompPowerTrader compPowerTrader, int updateTick)
        {
            float power = 0f;
            // With rate 20 the offset is 10, so only updateTick values 10, 30 and 50 pass this
            // test.
            if ((updateTick + updateOffset) % updateRate != 0)
            {
                power = -1f;
            }
            else if (compPowerTrader.parent is Building_Door building_Door)
            {
                // An open door draws its full rating, a closed one the idle 20.
                power = building_Door.Open ? compPowerTrader.Props.basePowerConsumption : 20f;
            }

            return power;
        }

        public bool CheckComponents(CompPowerTrader compPowerTrader)
        {
            return false;
        }
    }
}
