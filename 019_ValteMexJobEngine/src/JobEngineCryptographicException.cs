using System;
using System.Security;
using System.Runtime.Serialization;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// Thrown when a cryptography related error occurs.
    /// </summary>
    [Serializable]
    internal class JobEngineCryptographicException : JobEngineException
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of the JobEngineCryptographicException class.
        /// </summary>
        public JobEngineCryptographicException()
            : base("An error occured while communicating with a job engine")
        {
        }

        /// <summary>
        /// Creates a new instance of the JobEngineCryptographicException class.
        /// </summary>
        /// <param name="message">The message to display.</param>
        public JobEngineCryptographicException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Creates a new instance of the JobEngineCryptographicException class.
        /// </summary>
        /// <param name="message">The message to display.</param>
        /// <param name="innerException">The inner exception.</param>
        public JobEngineCryptographicException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// A serialization constructor used when handling exceptions thrown from other processes.
        /// </summary>
        /// <param name="info">The information associated with the serialization object.</param>
        /// <param name="context">The streaming context to be used for serialization.</param>
        protected JobEngineCryptographicException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion

		/// <summary>
		/// Adds no data of its own; the base class does the serialization.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData (info, context);
		}
    }
}
