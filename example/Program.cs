// The start: plays the game's part. It runs the plug-in's [StaticConstructorOnStartup] class
// constructors as the game does at start-up, lays a small map on one PowerNet, calls
// CurrentEnergyGainRate through one whole cycle and prints each device's draw.
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using IdlePowerConsumption;
using RimWorld;
using Verse;

public static class Program
{
    public static void Main()
    {
        Start();
        Map map = new Map();
        PowerNet powerNet = new PowerNet();
        Build<Building>(map, powerNet, "IdleWorkbench", 250f, 0);
        Building workbench = Build<Building>(map, powerNet, "BusyWorkbench", 350f, 2);
        PawnAt(map, workbench.InteractionCell, JobDefOf.DoBill, workbench);
        Build<Building_NutrientPasteDispenser>(map, powerNet, "NutrientPasteDispenser", 200f, 4).TryDispenseFood();

        Cycle(powerNet);
        foreach (CompPowerTrader compPowerTrader in powerNet.powerComps)
        {
            Console.WriteLine($"{compPowerTrader.parent.def.defName}: {compPowerTrader.PowerOutput}");
        }
    }

    /// <summary>
    /// Runs the class constructor of each [StaticConstructorOnStartup] class of the plug-in.
    /// </summary>
    public static void Start()
    {
        foreach (Type type in typeof(CurrentEnergyGainRate_Patch).Assembly.GetTypes())
        {
            if (type.IsDefined(typeof(StaticConstructorOnStartup))) RuntimeHelpers.RunClassConstructor(type.TypeHandle);
        }
    }

    /// <summary>
    /// Lays a powered building at (x, 0) on the map and the net; its interaction cell is (x, 1).
    /// </summary>
    public static T Build<T>(Map map, PowerNet powerNet, string defName, float rating, int x, bool hasInteractionCell = true) where T : Building, new()
    {
        T building = new T { def = new ThingDef { defName = defName, hasInteractionCell = hasInteractionCell }, Position = new IntVec3(x, 0), InteractionCell = new IntVec3(x, 1), Map = map };
        CompPowerTrader compPowerTrader = Add(building, new CompPowerTrader { PowerOn = true });
        compPowerTrader.Props.basePowerConsumption = rating;
        map.things.Add(building);
        map.listerBuildings.allBuildingsColonist.Add(building);
        powerNet.powerComps.Add(compPowerTrader);
        return building;
    }

    public static T Add<T>(ThingWithComps thing, T comp) where T : ThingComp
    {
        comp.parent = thing;
        thing.comps.Add(comp);
        return comp;
    }

    public static Pawn PawnAt(Map map, IntVec3 cell, JobDef job = null, Thing target = null)
    {
        Pawn pawn = new Pawn { Position = cell, Map = map, CurJob = new Job { def = job, targetA = target } };
        map.things.Add(pawn);
        return pawn;
    }

    /// <summary>
    /// Calls CurrentEnergyGainRate as the game does; 61 calls are one whole cycle of the plug-in's
    /// counter.
    /// </summary>
    public static void Cycle(PowerNet powerNet, int calls = 61)
    {
        for (int i = 0; i < calls; i++)
        {
            powerNet.CurrentEnergyGainRate();
        }
    }
}
