/*
 * Extra-draw hook applied after a consumer; inUse selects active or idle behaviour.
 */
using RimWorld;

namespace IdlePowerConsumption
{
    interface IComponent
    {
        float RequiredPower(CompPowerTrader compPowerTrader, bool inUse);
    }
}
