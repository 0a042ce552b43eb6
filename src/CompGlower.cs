/*
 * Adds idle draw for a lit building: when it is not in use and has a glower, the draw is 5 per
 * unit of glow radius, so radius 6 adds 30.
 */
using RimWorld;

namespace IdlePowerConsumption
{
    public class CompGlower : IComponent
    {
        public float RequiredPower(CompPowerTrader compPowerTrader, bool inUse)
        {
            float power = 0f;
            if (!inUse && compPowerTrader.parent.GetComp<Verse.CompGlower>() != null)
            {
                power = 5f * compPowerTrader.parent.GetComp<Verse.CompGlower>().Props.glowRadius;
            }

            return power;
        }
    }
}
