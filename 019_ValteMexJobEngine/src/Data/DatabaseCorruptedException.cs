/*
 * Defines a serializable engine exception for a corrupted database with the usual set of
 * constructors; the parameterless one supplies a fixed message, and the protected one restores an
 * instance during deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.JobEngine.Data
{
    [Serializable]
    public class DatabaseCorruptedException : JobEngineException
    {
        public DatabaseCorruptedException():
            base("The database is corrupted")
        {
        }

        public DatabaseCorruptedException(string message) : 
            base(message)
        {
        }

        public DatabaseCorruptedException(string message, Exception innerException)
            : 
            base(message, innerException)
        {
        }

        protected DatabaseCorruptedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
