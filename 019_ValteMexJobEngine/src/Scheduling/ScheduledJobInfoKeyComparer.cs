/*
 * Orders scheduled job infos solely by comparing their Id values, ignoring every other field.
 */
using System.Collections.Generic;

namespace ValteMex.JobEngine.Scheduling
{
    class ScheduledJobInfoKeyComparer : Comparer<ScheduledJobInfo>
    {
        public override int Compare(ScheduledJobInfo x, ScheduledJobInfo y)
        {
            return x.Id.CompareTo(y.Id);
        }
    }
}
