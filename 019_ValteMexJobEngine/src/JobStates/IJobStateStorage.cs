using System;
using System.Collections.Generic;
using System.IO;

namespace ValteMex.JobEngine.JobStates
{
    /// <summary>
    /// Job states keyed by scheduled job id.
    /// </summary>
    internal interface IJobStateStorage
    {
        /// <summary>
        /// Null when no state is stored for the job.
        /// </summary>
        Stream Get(Guid scheduledJobId);

        void Set(Guid scheduledJobId, Stream state);

        void Clear(Guid scheduledJobId);

        IEnumerable<Guid> EnumerateData();
    }
}
