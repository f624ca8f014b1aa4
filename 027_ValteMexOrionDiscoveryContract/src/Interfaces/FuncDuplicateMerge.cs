/*
 * Turns a delegate into an IDuplicateMerge: Migrate calls it with the target first and the source
 * second, and the delegate decides how data moves between them. Priority is 1 when none is given
 * and can also be read through the public priority field.
 */
namespace ValteMex.Orion.Discovery.Contract.Interfaces
{
    using System;

    public class FuncDuplicateMerge : IDuplicateMerge
    {
        public readonly int priority;

        private readonly Action<DiscoveredEndpoint, DiscoveredEndpoint> migrateFunction;

        public FuncDuplicateMerge(Action<DiscoveredEndpoint, DiscoveredEndpoint> migrateFunction) : this(migrateFunction, 1)
        {
        }

        public FuncDuplicateMerge(Action<DiscoveredEndpoint, DiscoveredEndpoint> migrateFunction, int priority)
        {
            this.migrateFunction = migrateFunction;
            this.priority = priority;
        }


        public void Migrate(DiscoveredEndpoint target, DiscoveredEndpoint source)
        {
            this.migrateFunction(target, source);
        }

        public int Priority => this.priority;
    }
}
