using System.Collections.Generic;
using System.IO;

namespace ValteMex.JobEngine.Streaming
{
    /// <summary>
    /// The named streams a job wrote as its result.
    /// </summary>
    internal interface IJobResultSet
    {
        int StreamCount { get; }

        /// <summary>
        /// Each stream is opened for reading from its start.
        /// </summary>
        IEnumerable<KeyValuePair<string, Stream>> OpenStreams();
    }
}
