// Plain stand-in for the game's assembly, namespace RimWorld: only the members that src/ calls,
// with the plainest behaviour that lets it run. The methods that src/ patches are kept from being
// inlined, so that the patches fire.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Verse;

namespace RimWorld
{
    public class CompProperties_Power
    {
        public float basePowerConsumption;
    }

    public class CompPowerTrader : ThingComp
    {
        public bool PowerOn { get; set; }
        public float PowerOutput { get; set; }
        public CompProperties_Power Props { get; } = new CompProperties_Power();

        /// <summary>
        /// The comp's own values are not kept by this stand-in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PostExposeData()
        {
        }
    }

    public class PowerNet
    {
        public List<CompPowerTrader> powerComps = new List<CompPowerTrader>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public float CurrentEnergyGainRate()
        {
            float rate = 0f;
            foreach (CompPowerTrader compPowerTrader in powerComps)
            {
                if (compPowerTrader.PowerOn) rate += compPowerTrader.PowerOutput;
            }

            return rate;
        }
    }

    public class CompFacility : ThingComp
    {
        private List<Thing> linkedBuildings = new List<Thing>();
    }

    public class CompAffectedByFacilities : ThingComp
    {
        public List<Thing> LinkedFacilitiesListForReading { get; } = new List<Thing>();
    }

    public class Building_Bed : Building
    {
        public bool AnyUnoccupiedSleepingSlot { get; set; } = true;
    }

    public class Building_ResearchBench : Building
    {
    }

    public class Building_Door : Building
    {
        public bool Open { get; set; }
    }

    public class Building_NutrientPasteDispenser : Building
    {
        /// <summary>
        /// The game sets this field on spawning; here it is read from the comps.
        /// </summary>
        public CompPowerTrader powerComp => GetComp<CompPowerTrader>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Thing TryDispenseFood()
        {
            return powerComp.PowerOn ? new Thing() : null;
        }
    }

    public class Faction
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TryOpenComms(Pawn negotiator)
        {
        }
    }

    public class TradeShip
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TryOpenComms(Pawn negotiator)
        {
        }
    }

    public static class JobDefOf
    {
        public static JobDef DoBill = new JobDef();
        public static JobDef Research = new JobDef();
        public static JobDef OperateDeepDrill = new JobDef();
    }
}
