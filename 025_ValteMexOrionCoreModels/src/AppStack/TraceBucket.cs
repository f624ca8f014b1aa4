/*
 * Collects trace entries in memory, filtered by a level threshold. When a Trace call's level is
 * within TraceLevel, it builds a TraceInstance from the stopwatch, appends its Entry to the
 * journal and returns the instance. Otherwise it returns one shared placeholder and records
 * nothing. InsertRange merges entries from elsewhere and re-sorts the journal by timestamp, and
 * Reset empties it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ValteMex.Orion.Core.Models.Discovery;

namespace ValteMex.Orion.Core.Models.AppStack
{
    public class TraceBucket : ITraceBucket
    {
        /// <summary>
        /// Not readonly because InsertRange replaces it with a newly sorted list, so a Journal
        /// reference taken earlier keeps pointing at the old list.
        /// </summary>
        private List<TraceEntry> _traces = new List<TraceEntry>();
        private readonly Stopwatch _stopwatch;
        /// <summary>
        /// Returned for every filtered-out call, so the result is never null, and it is never added
        /// to the journal.
        /// </summary>
        private readonly TraceInstance _dummy = new TraceInstance(string.Empty, 0);

        public TraceBucket(Stopwatch stopWatch)
        {
            _stopwatch = stopWatch;
        }

        public TraceBucket()
        {
            
        }

        public IEnumerable<TraceEntry> Journal
        {
            get { return _traces; }
        }

        public Guid Uuid { get; set; }

        /// <summary>
        /// A call is kept only when its level is at most this value. It starts at 0, so only Scope
        /// entries are kept; at 2, Scope, WorkflowItem and DalItem are kept and GranularItem is
        /// dropped.
        /// </summary>
        public int TraceLevel { get; set; }

        public TraceInstance Trace(string category, string message, int level = LevelContstants.Scope, Func<string> getDetails = null)
        {
            // Checked before the strings are concatenated, so filtered calls build no message.
            if (level > this.TraceLevel)
            {
                return _dummy;
            }
            return Trace(category + ": " + message, level, getDetails);
        }

        public TraceInstance Trace(string message, int level = LevelContstants.Scope, Func<string> getDetails = null)
        {
            if (level > this.TraceLevel)
            {
                return _dummy;
            }
            var instance = new TraceInstance(_stopwatch, message, level);
            // getDetails runs only for kept entries, so detail text is never built for dropped
            // calls.
            if (getDetails != null)
            {
                instance.Entry.Details = getDetails();
            }
            _traces.Add(instance.Entry);
            return instance;
        }

        public void InsertRange(IEnumerable<TraceEntry> traces)
        {
            if (traces == null) return;

            _traces.AddRange(traces);
            // Reorders by Timestamp with the original position as tie-breaker, so equal timestamps
            // keep their order and existing entries stay ahead of inserted ones.
            _traces = _traces
                .Select((x, i) => new {t = x, i })
                .OrderBy(x => x.t.Timestamp)
                .ThenBy(x => x.i)
                .Select(x => x.t)
                .ToList();
        }

        public void Reset()
        {
            _traces.Clear();
        }

        /// <summary>
        /// None at -1 lies below Scope, so setting TraceLevel to None drops every call made with
        /// these levels.
        /// </summary>
        public class LevelContstants
        {
            public const int None = -1;
            public const int Scope = 0;
            public const int WorkflowItem = 1;
            public const int DalItem = 2;
            public const int GranularItem = 3;
        }
    }
}
