/*
 * Carries the engine URI and enabled flag for adding an execution engine, serialized under a fixed
 * contract name and namespace that the receiving side must match.
 */
using ValteMex.Logging;
using System;
using System.Runtime.Serialization;

namespace ValteMex.JobEngine.AgentSupport.MethodParameters
{
    [DataContract(Name = "AddExecutionEngineParameters", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public class AddExecutionEngineParameters
    {
        #region .Ctors

        public AddExecutionEngineParameters(Uri executionEngineUri, bool enabled)
        {
            // Only direct construction is checked; the data contract serializer does not call
            // constructors, so a received message can still hold a null URI.
            if (executionEngineUri == null)
                throw new ArgumentNullException("executionEngineUri");
            
            ExecutionEngineUri = executionEngineUri;
            Enabled = enabled;
        }

        #endregion

        #region Properties

        [DataMember(Name = "ExecutionEngineUri")]
        public Uri ExecutionEngineUri { get; private set; }

        [DataMember(Name = "Enabled")]
        public bool Enabled { get; private set; }

        #endregion
    }
}
