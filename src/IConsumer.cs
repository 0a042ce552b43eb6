/*
 * Per-device draw strategy; CheckComponents decides whether component hooks may add to it.
 */
using RimWorld;

namespace IdlePowerConsumption
{
    interface IConsumer
    {
        float RequiredPower(CompPowerTrader compPowerTrader, int updateTick);
        bool CheckComponents(CompPowerTrader compPowerTrader);
    }
}
