/*
 * Builds the list of per-class queries that a VMware poll sends. For each entity type, a
 * VMwareClassDescription supplies the class name, property names and performance counter names,
 * and each counter name is parsed into a VMwarePerformanceQuery. The public factories differ only
 * in which types they pass to the private Create: all eight entity types, none, hosts only, or
 * hosts and virtual machines. AddAdditionalProperties then merges further class descriptions into
 * the queries already built, adding classes, properties and counters that are not yet present.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ValteMex.VIM.Contract;
using ValteMex.VIM.VMware.Util.VMwareEntities;
using ValteMex.VIM.Common.VMWareAPI;

namespace ValteMex.VIM.Pollers.VMware
{
    /// <summary>
    /// Descripes properties to get in VMware job.
    /// Features: it's for all classes, uses string instead of VimService.PerfMetricId.
    /// </summary>
    public class VMwareJobPropertyDescription
    {
        ///<summary>Queries, one per monitored class.</summary>
        public List<VMwareClassQuery> Queries { get; set; }

        /// <summary>
        /// Fixed list of eight types, and their order becomes the order of Queries built by Create.
        /// </summary>
        internal static Type[] GetAllTypesWithClassNameAttribute()
        {
            return new Type[]
            {
                typeof(VMwDatacenter),
                typeof(VMwCluster),
                typeof(VMwResourcePool),
                typeof(VMwFolder),
                typeof(VMwComputeResource),
                typeof(VMwHostSystem),
                typeof(VMwVirtualMachine),
                typeof(VMwDatastore)
            };
        }
        
        public static VMwareJobPropertyDescription Create(VmwareApiVersion apiVersion)
        {
            var types = GetAllTypesWithClassNameAttribute();
            var instance = Create(apiVersion, types);
            return instance;
        }

        /// <summary>
        /// With no types the loop in Create never runs, so Queries is an empty list rather than
        /// null, ready to be filled by AddAdditionalProperties.
        /// </summary>
        public static VMwareJobPropertyDescription CreateEmpty(VmwareApiVersion apiVersion)
        {
            var types = new Type[] { };
            var instance = Create(apiVersion, types);
            return instance;
        }
        
        public static VMwareJobPropertyDescription CreateForHosts(VmwareApiVersion apiVersion)
        {
            var types = new Type[]
            {
                typeof(VMwHostSystem)
            };
            var instance = Create(apiVersion, types);
            return instance;
        }
        
        public static VMwareJobPropertyDescription CreateForHostsAndMachines(VmwareApiVersion apiVersion)
        {
            var types = new Type[]
            {
                typeof(VMwHostSystem),
                typeof(VMwVirtualMachine)
            };
            var instance = Create(apiVersion, types);
            return instance;
        }

        /// <summary>
        /// The Select is consumed by ToList inside the VMwareClassQuery constructor. A counter name
        /// without exactly four dot-separated parts therefore throws ArgumentException from here,
        /// and no description is returned.
        /// </summary>
        private static VMwareJobPropertyDescription Create(VmwareApiVersion apiVersion, Type[] types)
        {
            var instance = new VMwareJobPropertyDescription();
            instance.Queries = new List<VMwareClassQuery>();
            foreach (var type in types)
            {
                var cd = new VMwareClassDescription(type, apiVersion);
                instance.Queries.Add(new VMwareClassQuery
                    ( 
                        cd.ClassName,
                        cd.Properties,
                        cd.PerformanceCounters.Select(perfCounter => new VMwarePerformanceQuery(perfCounter))
                    )
                );
            }
            return instance;
        }

        /// <summary>
        /// Classes are matched with ordinal, case-sensitive string equality. If Queries holds two
        /// entries for one class, only the first is extended. A null list or a null Queries throws.
        /// </summary>
        public void AddAdditionalProperties(List<VMwareClassDescription> entities)
        {
            foreach (var entity in entities)
            {
                // search for query, match class name, find query
                var query = Queries.Where(q => q.ClassName == entity.ClassName).FirstOrDefault();
                if (query == null)
                {
                    // if not present, add a new one
                    query = new VMwareClassQuery(entity.ClassName, new List<string>(), new List<VMwarePerformanceQuery>());
                    Queries.Add(query);
                }

                // properties: add missing properties:
                foreach (var p in entity.Properties)
                {
                    if (!query.Properties.Contains(p))
                    {
                        query.Properties.Add(p);
                    }
                }

                // performance counters: add those missing
                var presentCounters = query.PerformanceQueries.Select(q => q.Name).ToList();

                // Counters are compared by Name, which is group.key.rollup without the fourth
                // part, so "cpu.usage.average.all" is skipped when "cpu.usage.average.none" is
                // already queried. The present names are gathered once per entity, before this
                // loop.
                foreach (var counter in entity.PerformanceCounters)
                {
                    var perfQuery = new VMwarePerformanceQuery(counter);
                    if (!presentCounters.Contains(perfQuery.Name))
                    {
                        query.PerformanceQueries.Add(perfQuery);
                    }
                }
            }
        }
    }

    public class VMwareClassQuery
    {
        /// <summary>
        /// Both sequences are copied into new lists, so later changes to the caller's collections
        /// do not reach this query, while AddAdditionalProperties can append to the copies.
        /// </summary>
        public VMwareClassQuery(string className, IEnumerable<string> properties, IEnumerable<VMwarePerformanceQuery> perfQueries)
        {
            ClassName = className;
            Properties = properties.ToList();
            PerformanceQueries = perfQueries.ToList();
        }

        /// <summary>
        /// Name of VMware Monitored Class
        /// </summary>
        public string ClassName { get; set; }

        /// <summary>
        /// List of properties to get
        /// </summary>
        public List<string> Properties { get; set; }

        /// <summary>
        /// List of ids of performance objects
        /// </summary>
        public List<VMwarePerformanceQuery> PerformanceQueries { get; set; }
    }
}
