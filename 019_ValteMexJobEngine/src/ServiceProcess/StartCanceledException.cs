using System;
using System.Runtime.Serialization;

namespace ValteMex.JobEngine.ServiceProcess
{
    /// <summary>
    /// The service cannot start; the reason is the inner exception.
    /// </summary>
    [Serializable]
    public class StartCanceledException : JobEngineException
    {
        public StartCanceledException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected StartCanceledException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
