using System.Collections.Generic;

namespace ValteMex.JobEngine.Scheduling
{
    /// <summary>
    /// Orders jobs by NextExecution, then by Timestamp. The result is negated, so the earliest job
    /// compares as the greatest.
    /// </summary>
    class ScheduledJobInfoPriorityComparer : Comparer<ScheduledJobInfo>
    {
        public override int Compare(ScheduledJobInfo x, ScheduledJobInfo y)
        {
            if (object.ReferenceEquals(x,y))
                return 0;
            // A null job sorts below any real job. Negation is not applied to these two cases.
            if (x == null)
                return -1;
            if (y == null)
                return 1;

            // Timestamp breaks ties only when both jobs are due at the same instant.
            int result = x.NextExecution.CompareTo(y.NextExecution);
            if (result == 0)
                result = x.Timestamp.CompareTo(y.Timestamp);

            //Need to invert. 
            //+ : greater than
            //- : lesser than
            //So we need to invert to sort by ascending
            return -result;
        }
    }
}
