// The jobs of the plug-in, through the patched game methods after the start-up constructors have
// run as in the start. The tick counter, the registry and the patches are shared by the whole run,
// so the tests are in one class, which xunit runs one test at a time, and each leaves the counter
// where it found it by stepping it through whole cycles.
using System;
using System.Collections.Generic;
using System.Linq;
using RimWorld;
using Verse;
using Xunit;

public class IdlePowerConsumptionTests
{
    /// <summary>
    /// xunit builds a new instance per test, so each test gets an empty map and net, and only
    /// static state carries over between tests.
    /// </summary>
    private Map map = new Map();
    private PowerNet powerNet = new PowerNet();

    public IdlePowerConsumptionTests()
    {
        // RunClassConstructor runs a static constructor at most once per process, so calling Start
        // from every test's constructor applies the patches only once.
        Program.Start();
    }

    private static CompPowerTrader Comp(Thing thing)
    {
        return thing.TryGetComp<CompPowerTrader>();
    }

    private Building Facility(int x, Thing linkedBuilding)
    {
        Building facility = Program.Build<Building>(map, powerNet, "Facility", 80f, x, false);
        // CompFacility keeps its links in a private field with no accessor, so the test reaches it
        // by reflection through HarmonyLib.Traverse and adds the served building.
        HarmonyLib.Traverse.Create(Program.Add(facility, new CompFacility())).Field("linkedBuildings").GetValue<List<Thing>>().Add(linkedBuilding);
        return facility;
    }

    [Fact]
    public void StartUpCreatesTheRegistryAndAppliesEveryPatch()
    {
        // The registry class is found by name through reflection, and the test expects the
        // start-up constructors to have filled its static field.
        Type type = typeof(IdlePowerConsumption.CurrentEnergyGainRate_Patch).Assembly.GetType("IdlePowerConsumption.IdlePowerConsumption");
        Assert.NotNull(type.GetField("tickableConsumersRegistry").GetValue(null));
        // The patched methods are compared as sorted Type.Method names, so patch order does not
        // matter, but any patched method beyond these five fails the test.
        Assert.Equal(
            new[] { "Building_NutrientPasteDispenser.TryDispenseFood", "CompPowerTrader.PostExposeData", "Faction.TryOpenComms", "PowerNet.CurrentEnergyGainRate", "TradeShip.TryOpenComms" },
            HarmonyLib.Harmony.GetAllPatchedMethods().Select(method => method.DeclaringType.Name + "." + method.Name).OrderBy(name => name));
    }

    [Fact]
    public void WorkbenchDrawsItsRatingWhileWorkedAtAndAnIdleGlowerAddsFiveTimesItsRadius()
    {
        Building idle = Program.Build<Building>(map, powerNet, "Workbench", 250f, 0);
        Building lit = Program.Build<Building>(map, powerNet, "Workbench", 250f, 2);
        Program.Add(lit, new CompGlower()).Props.glowRadius = 6f;
        Building busy = Program.Build<Building>(map, powerNet, "Workbench", 250f, 4);
        Program.Add(busy, new CompGlower()).Props.glowRadius = 6f;
        Program.PawnAt(map, busy.InteractionCell, JobDefOf.DoBill, busy);
        Building otherTarget = Program.Build<Building>(map, powerNet, "Workbench", 250f, 6);
        Program.PawnAt(map, otherTarget.InteractionCell, JobDefOf.DoBill, busy);

        Program.Cycle(powerNet);

        // These are the expected draws, traced. With no pawn at its cell, a bench draws the idle
        // 20. The lit bench's glower of radius 6 adds 5 × 6 = 30, for 50. The worked bench draws
        // its full 250 with no glow added. A pawn on otherTarget's cell whose job targets another
        // bench leaves it idle at 20.
        Assert.Equal(-20f, Comp(idle).PowerOutput);
        Assert.Equal(-50f, Comp(lit).PowerOutput);
        Assert.Equal(-250f, Comp(busy).PowerOutput);
        Assert.Equal(-20f, Comp(otherTarget).PowerOutput);
    }

    [Fact]
    public void DispensedMealGivesTwiceTheRatingUntilTheRemainderEndsTheActivePeriod()
    {
        Building_NutrientPasteDispenser dispenser = Program.Build<Building_NutrientPasteDispenser>(map, powerNet, "Dispenser", 200f, 0);
        Building_NutrientPasteDispenser failed = Program.Build<Building_NutrientPasteDispenser>(map, powerNet, "Dispenser", 200f, 2);
        // With power off, the stub's TryDispenseFood returns null, so this dispenser gets no
        // active period and stays at the idle 20 below.
        Comp(failed).PowerOn = false;
        Assert.Null(failed.TryDispenseFood());
        Comp(failed).PowerOn = true;
        Assert.NotNull(dispenser.TryDispenseFood());

        Program.Cycle(powerNet);
        // The dispenser draws 2 × 200 = 400 while the meal's active period lasts.
        Assert.Equal(-400f, Comp(dispenser).PowerOutput);
        Assert.Equal(-20f, Comp(failed).PowerOutput);

        // 120 ticks: seven slots drain 105; the remainder of 15, not above the rate, ends it.
        Program.Cycle(powerNet);
        Assert.Equal(-20f, Comp(dispenser).PowerOutput);
    }

    [Fact]
    public void TicksAreNotDrainedWhileTheGameIsPaused()
    {
        Building_NutrientPasteDispenser dispenser = Program.Build<Building_NutrientPasteDispenser>(map, powerNet, "Dispenser", 200f, 0);
        dispenser.TryDispenseFood();

        // Find.TickManager is static, so Paused is set back before the test ends; 3 × 61 calls
        // keep the counter on a cycle boundary.
        Find.TickManager.Paused = true;
        Program.Cycle(powerNet, 3 * 61);
        Find.TickManager.Paused = false;
        Program.Cycle(powerNet);

        // The draw is still 400 after one unpaused cycle, while two unpaused cycles end the period
        // in the test above, so the paused calls drained nothing.
        Assert.Equal(-400f, Comp(dispenser).PowerOutput);
    }

    [Fact]
    public void OpeningCommsFromTheConsolesCellGivesItTwiceItsRating()
    {
        Building byFaction = Program.Build<Building>(map, powerNet, "CommsConsole", 200f, 0);
        Program.Add(byFaction, new CompGlower()).Props.glowRadius = 6f;
        Building byTradeShip = Program.Build<Building>(map, powerNet, "CommsConsole", 200f, 2);
        Building untouched = Program.Build<Building>(map, powerNet, "CommsConsole", 200f, 4);

        new Faction().TryOpenComms(Program.PawnAt(map, byFaction.InteractionCell));
        new TradeShip().TryOpenComms(Program.PawnAt(map, byTradeShip.InteractionCell));
        // untouched's interaction cell is (4, 1), so a negotiator at (4, 2) does not count for it.
        new Faction().TryOpenComms(Program.PawnAt(map, new IntVec3(4, 2)));
        Program.Cycle(powerNet);

        // The draw is twice the rating, 2 × 200 = 400, with nothing added for byFaction's glower.
        Assert.Equal(-400f, Comp(byFaction).PowerOutput);
        Assert.Equal(-400f, Comp(byTradeShip).PowerOutput);
        Assert.Equal(-20f, Comp(untouched).PowerOutput);
    }

    [Fact]
    public void AutodoorDrawsItsRatingWhileOpen()
    {
        // Doors are built without an interaction cell; an open door draws its full 50 and a closed
        // one the idle 20.
        Building_Door open = Program.Build<Building_Door>(map, powerNet, "Autodoor", 50f, 0, false);
        open.Open = true;
        Building_Door closed = Program.Build<Building_Door>(map, powerNet, "Autodoor", 50f, 2, false);

        Program.Cycle(powerNet);

        Assert.Equal(-50f, Comp(open).PowerOutput);
        Assert.Equal(-20f, Comp(closed).PowerOutput);
    }

    [Fact]
    public void FacilityDrawsTenIdleAndItsRatingWhileALinkedBedIsFullOrBenchInUse()
    {
        Building_ResearchBench bench = Program.Build<Building_ResearchBench>(map, powerNet, "ResearchBench", 250f, 0);
        Program.PawnAt(map, bench.InteractionCell, JobDefOf.Research, bench);
        Building byBench = Facility(2, bench);
        Building byFullBed = Facility(4, new Building_Bed { AnyUnoccupiedSleepingSlot = false });
        Building idle = Facility(6, new Building_Bed());

        Program.Cycle(powerNet);

        // A facility linked to a bench with a researcher on it, or to a bed with no free slot,
        // draws its full 80. One linked to a bed with a free slot drops to 10, not the 20 that
        // other idle buildings get.
        Assert.Equal(-80f, Comp(byBench).PowerOutput);
        Assert.Equal(-80f, Comp(byFullBed).PowerOutput);
        Assert.Equal(-10f, Comp(idle).PowerOutput);
    }

    [Fact]
    public void LinkedFacilityFollowsTheBuildingItServes()
    {
        Building_ResearchBench bench = Program.Build<Building_ResearchBench>(map, powerNet, "ResearchBench", 250f, 0);
        Building facility = Program.Build<Building>(map, powerNet, "Facility", 80f, 2, false);
        // Here the link runs the other way, from the bench's CompAffectedByFacilities, and the
        // facility has no CompFacility of its own.
        Program.Add(bench, new CompAffectedByFacilities()).LinkedFacilitiesListForReading.Add(facility);
        Pawn researcher = Program.PawnAt(map, bench.InteractionCell, JobDefOf.Research, bench);

        // The bench's first slot is the ninth call of a cycle.
        Program.Cycle(powerNet, 9);
        Assert.Equal(-80f, Comp(facility).PowerOutput);

        researcher.CurJob = null;
        Program.Cycle(powerNet);
        // With the researcher's job cleared, a whole cycle leaves the facility at 0.
        Assert.Equal(0f, Comp(facility).PowerOutput);
        // The calls total 9 + 61 + 52 = 122, two whole cycles, so the counter ends where it
        // started.
        Program.Cycle(powerNet, 61 - 9);
    }

    [Fact]
    public void ActiveTicksAreSavedAndLoadedWithTheGame()
    {
        Building_NutrientPasteDispenser dispenser = Program.Build<Building_NutrientPasteDispenser>(map, powerNet, "Dispenser", 200f, 0);
        dispenser.TryDispenseFood();
        PowerNet loadedNet = new PowerNet();
        Building_NutrientPasteDispenser loaded = Program.Build<Building_NutrientPasteDispenser>(new Map(), loadedNet, "Dispenser", 200f, 0);

        // Scribe.mode and Scribe.values are static. The first PostExposeData writes the active
        // ticks into values, and the second reads them into a comp on a fresh map and net. The
        // mode is then reset so that later exposes do nothing.
        Scribe.mode = LoadSaveMode.Saving;
        Comp(dispenser).PostExposeData();
        Scribe.mode = LoadSaveMode.LoadingVars;
        Comp(loaded).PostExposeData();
        Scribe.mode = LoadSaveMode.Inactive;
        Program.Cycle(loadedNet);

        // The loaded dispenser never dispensed, yet it draws 2 × 200 = 400, so its active ticks
        // came over from the save.
        Assert.Equal(-400f, Comp(loaded).PowerOutput);
    }

    [Fact]
    public void ProducersAndUnpoweredCompsAreLeftAlone()
    {
        Building generator = Program.Build<Building>(map, powerNet, "Generator", 0f, 0);
        Comp(generator).PowerOutput = 1000f;
        Building unpowered = Program.Build<Building>(map, powerNet, "Workbench", 250f, 2);
        Comp(unpowered).PowerOn = false;

        Program.Cycle(powerNet);

        // A producer with positive output keeps its 1000, and a comp with PowerOn false keeps its
        // starting 0; neither gets an idle draw.
        Assert.Equal(1000f, Comp(generator).PowerOutput);
        Assert.Equal(0f, Comp(unpowered).PowerOutput);
    }
}
