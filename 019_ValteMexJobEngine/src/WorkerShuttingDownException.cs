using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// The worker controller process is shutting down and starts no more workers.
    /// </summary>
    [Serializable]
    public class WorkerShuttingDownException : JobEngineException
    {
        public WorkerShuttingDownException(int processId)
            : base(string.Format(CultureInfo.InvariantCulture, "Worker controller process {0} is shutting down.", processId))
        {
        }

        protected WorkerShuttingDownException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
