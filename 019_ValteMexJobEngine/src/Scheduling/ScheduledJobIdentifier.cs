using System;

namespace ValteMex.JobEngine.Scheduling
{
    /// <summary>
    /// Provides a service long running jobs to obtain scheduled job identifiers
    /// </summary>
    internal static class ScheduledJobIdentifier
    {
        /// <summary>
        /// Provides an accessor for generating new scheduled job identifiers to be assigned
        /// to <see cref="ScheduledJobInfo"/> instances, and used as a unique key
        /// in the DAL.
        /// </summary>
        public static Guid NewScheduledJobId()
        {
            // Random GUIDs make collisions on the ScheduledJob primary key practically impossible
            // without checking the table.
            return Guid.NewGuid();
        }
    }
}
