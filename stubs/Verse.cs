// Plain stand-in for the game's assembly, namespace Verse: only the members that src/ calls, with
// the plainest behaviour that lets it run. The start or a test sets the rest directly.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Verse
{
    [AttributeUsage(AttributeTargets.Class)]
    public class StaticConstructorOnStartup : Attribute
    {
    }

    public interface IExposable
    {
        void ExposeData();
    }

    public enum LoadSaveMode
    {
        Inactive,
        Saving,
        LoadingVars
    }

    public static class Scribe
    {
        public static LoadSaveMode mode;

        /// <summary>
        /// The values of the node being saved or loaded, by label; stands in for the save file.
        /// </summary>
        public static Dictionary<string, object> values = new Dictionary<string, object>();
    }

    public static class Scribe_Values
    {
        /// <summary>
        /// The game skips writing a value equal to defaultValue unless forceSave is set; this stub
        /// always saves the value and ignores forceSave.
        /// </summary>
        public static void Look<T>(ref T value, string label, T defaultValue = default(T), bool forceSave = false)
        {
            if (Scribe.mode == LoadSaveMode.Saving)
            {
                Scribe.values[label] = value;
            }
            else if (Scribe.mode == LoadSaveMode.LoadingVars)
            {
                value = Scribe.values.TryGetValue(label, out object saved) ? (T)saved : defaultValue;
            }
        }
    }

    public class TickManager
    {
        /// <summary>
        /// This is settable so a test can pause; in the game Paused is read-only and follows the
        /// time speed.
        /// </summary>
        public bool Paused { get; set; }
    }

    public static class Find
    {
        public static TickManager TickManager { get; } = new TickManager();
    }

    /// <summary>
    /// The game's IntVec3 also has a y coordinate; here a cell is only x and z.
    /// </summary>
    public struct IntVec3
    {
        public int x;
        public int z;

        public IntVec3(int x, int z)
        {
            this.x = x;
            this.z = z;
        }
    }

    public class ListerBuildings
    {
        public List<Building> allBuildingsColonist = new List<Building>();
    }

    public class Map
    {
        public List<Thing> things = new List<Thing>();
        public ListerBuildings listerBuildings = new ListerBuildings();
    }

    public static class GridsUtility
    {
        public static List<Thing> GetThingList(this IntVec3 c, Map map)
        {
            return map.things.FindAll(thing => thing.Position.Equals(c));
        }
    }

    public enum TickerType
    {
        Never
    }

    public class ThingDef
    {
        public string defName;
        public bool hasInteractionCell;
        public TickerType tickerType;
    }

    public class Thing
    {
        public ThingDef def;

        public IntVec3 Position { get; set; }
        public IntVec3 InteractionCell { get; set; }
        public Map Map { get; set; }
    }

    public class ThingComp
    {
        public ThingWithComps parent;
    }

    public class ThingWithComps : Thing
    {
        public List<ThingComp> comps = new List<ThingComp>();

        public T GetComp<T>() where T : ThingComp
        {
            return comps.OfType<T>().FirstOrDefault();
        }
    }

    public static class ThingCompUtility
    {
        public static T TryGetComp<T>(this Thing thing) where T : ThingComp
        {
            return (thing as ThingWithComps)?.GetComp<T>();
        }
    }

    public class Building : ThingWithComps
    {
    }

    public class JobDef
    {
    }

    public class Job
    {
        public JobDef def;
        public Thing targetA;
    }

    public class Pawn : ThingWithComps
    {
        public Job CurJob { get; set; }
    }

    public class CompProperties_Glower
    {
        public float glowRadius;
    }

    public class CompGlower : ThingComp
    {
        public CompProperties_Glower Props { get; } = new CompProperties_Glower();
    }
}
