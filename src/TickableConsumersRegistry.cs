/*
 * Maps each power comp to its TickableData, creating an entry on first lookup so callers never get
 * null. Entries are never removed.
 */
using System.Collections.Generic;
using RimWorld;

namespace IdlePowerConsumption
{
    public class TickableConsumersRegistry
    {
        Dictionary<CompPowerTrader, TickableData> tickableRegistry;

        public TickableConsumersRegistry()
        {
            tickableRegistry = new Dictionary<CompPowerTrader, TickableData>();
        }

        public TickableData Data(CompPowerTrader compPowerTrader)
        {
            if (!tickableRegistry.ContainsKey(compPowerTrader))
            {
                // A new entry starts with 0 ticks.
                tickableRegistry.Add(compPowerTrader, new TickableData());
            }

            return tickableRegistry[compPowerTrader];
        }
    }
}
