using System;
using System.Runtime.Serialization;

namespace ValteMex.JobEngine.Versioning
{
    /// <summary>
    /// The database has a version this engine cannot work with.
    /// </summary>
    [Serializable]
    public class DBVersionException : JobEngineException
    {
        public DBVersionException(string message)
            : base(message)
        {
        }

        protected DBVersionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
