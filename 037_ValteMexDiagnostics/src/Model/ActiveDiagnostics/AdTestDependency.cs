/*
 * Tracks the state of active diagnostics nodes across all suites: which full names are registered,
 * which have passed, and which were not run. Tasks consult it before running a node and report
 * back to it afterwards. The passed and notRun sets are accessed under locks; the all set and the
 * parents dictionary are written by Register without locks.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValteMex.Diagnostics.Model.ActiveDiagnostics
{
    class AdTestDependency
    {
        private readonly HashSet<string> all = new HashSet<string>();
        private readonly HashSet<string> passed = new HashSet<string>();
        private readonly HashSet<string> notRun = new HashSet<string>();

        /// <summary>
        /// The key is the text before the first dot of each dependency; the value counts
        /// occurrences across registered tasks. For example, the dependencies "Db.Conn" and
        /// "Db.Query" give "Db" a count of 2.
        /// </summary>
        private readonly Dictionary<string, int> parents = new Dictionary<string, int>();

        /// <summary>
        /// Static and shared by every instance. ActiveDiagnosticsTask constructors fill it, mapping
        /// a full name to its suite display name and node display name.
        /// </summary>
        public static Dictionary<string, Tuple<string, string>> NodeFullNames = new Dictionary<string, Tuple<string, string>>();

        public void Register(ActiveDiagnosticsTask task)
        {
            foreach (var nodeInfoKey in task.NodeInfo.Keys)
            {
                all.Add(nodeInfoKey);

                var deps = task.NodeInfo[nodeInfoKey];
                if (deps != null)
                {
                    foreach (var dep in deps)
                    {
                        var key = dep.Split('.')[0];
                        if (!parents.ContainsKey(key))
                        {
                            parents.Add(key, 1);
                        }
                        else
                        {
                            parents[key]++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Dependencies that are not registered are ignored. For example, with criteria
        /// {"A.x","Z.y"} and only "A.x" registered, the node can run once "A.x" has passed.
        /// </summary>
        public bool CanRun(string[] criteria)
        {
            return !criteria.Any(all.Contains) || IsPassed(criteria);
        }

        private bool IsPassed(string[] criteria)
        {
            lock (passed)
            {
                var realDep = criteria.Where(n => all.Contains(n));
                return !realDep.Except(passed).Any();
            }
        }

        /// <summary>
        /// Unlike CanRun, this counts every criterion found in notRun, registered or not.
        /// </summary>
        public bool IsFailed(string[] criteria)
        {
            lock (notRun)
            {
                return criteria.Any(notRun.Contains);
            }
        }

        public void AddPassed(string criteria)
        {
            lock (passed)
            {
                passed.Add(criteria);
            }
        }

        public void AddNotRun(string criteria)
        {
            lock (notRun)
            {
                notRun.Add(criteria);
            }
        }

        /// <summary>
        /// Returns the count of the first key that type ends with, or 0 when none matches. For
        /// example, "Sys.Db" with key "Db" counted 2 gives 2. If several keys match, the
        /// dictionary's enumeration order decides which count is returned.
        /// </summary>
        public int GetOrderFor(string type)
        {
            return parents.Keys.Where(key => type.EndsWith(key)).Select(key => parents[key]).FirstOrDefault();
        }

        public Tuple<string, string> GetFailedNode(string[] depends)
        {
            // Takes the first dependency found in notRun. The NodeFullNames indexer throws if that
            // name was never added.
            string result = depends.Where(notRun.Contains).FirstOrDefault();

            return result == null ? null : NodeFullNames[result];
        }
    }
}
