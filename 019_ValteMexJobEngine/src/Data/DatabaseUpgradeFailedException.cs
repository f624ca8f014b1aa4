using System;
using System.Runtime.Serialization;

namespace ValteMex.JobEngine.Data
{
    /// <summary>
    /// An exception thrown when a database schema upgrade fails.
    /// </summary>
    [Serializable]
    public class DatabaseUpgradeFailedException : JobEngineException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseUpgradeFailedException"/> class.
        /// </summary>
        public DatabaseUpgradeFailedException()
            : base("The database upgrade failed")
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseUpgradeFailedException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public DatabaseUpgradeFailedException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseUpgradeFailedException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public DatabaseUpgradeFailedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseUpgradeFailedException"/> class.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
        /// <exception cref="System.ArgumentNullException">
        /// The <paramref name="info"/> parameter is null.
        /// </exception>
        /// <exception cref="System.Runtime.Serialization.SerializationException">
        /// The class name is null or <see cref="P:System.Exception.HResult"/> is zero (0).
        /// </exception>
        protected DatabaseUpgradeFailedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
