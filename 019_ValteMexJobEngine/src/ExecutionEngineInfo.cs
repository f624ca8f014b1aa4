/*
 * Data contract for one registered execution engine: its URI and whether it is enabled.
 * IJobScheduler.EnumerateExecutionEngines returns a list of these.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.JobEngine
{
    [DataContract(Name = "ExecutionEngineInfo", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public class ExecutionEngineInfo
    {
        public ExecutionEngineInfo(Uri executionEngineUri, bool enabled)
        {
            ExecutionEngineUri = executionEngineUri;
            Enabled = enabled;
        }

        [DataMember]
        public Uri ExecutionEngineUri { get; private set; }

        /// <summary>
        /// Unlike the URI, this property has a public setter.
        /// </summary>
        [DataMember]
        public bool Enabled { get; set; }
    }
}
