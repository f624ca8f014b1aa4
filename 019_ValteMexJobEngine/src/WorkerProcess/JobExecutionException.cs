/*
 * Serializable engine exception for errors raised while a job executes, offering a default
 * message, a custom message and a wrapped inner exception. The GetObjectData override adds nothing
 * and defers to the base class, so only base fields are serialized.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.JobEngine.WorkerProcess
{
    [Serializable]
    class JobExecutionException : JobEngineException
    {
        public JobExecutionException() : base("An exception occured during the execution of the job.") { }
        public JobExecutionException(string message) : base(message) { }
        public JobExecutionException(string message, Exception innerException)
            : base(message, innerException) { }

        protected JobExecutionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }
}
