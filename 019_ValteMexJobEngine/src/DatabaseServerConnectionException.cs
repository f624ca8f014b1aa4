/*
 * Defines a serializable exception for a broken database server connection. Callers can take the
 * default message or pass their own message and inner exception. The protected constructor lets
 * the runtime rebuild the exception from SerializationInfo when it crosses a serialization
 * boundary.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// Database server connection error
    /// </summary>
    [Serializable]
    internal class DatabaseServerConnectionException : Exception
    {
        public DatabaseServerConnectionException()
            : base("The newConnection with the database server is broken")
        {
        }

        public DatabaseServerConnectionException(string message)
            : base(message)
        {
        }

        public DatabaseServerConnectionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected DatabaseServerConnectionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
