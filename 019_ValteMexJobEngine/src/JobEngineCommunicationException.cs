using System;
using System.Runtime.Serialization;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// Serializable so it can cross process boundaries. It adds no fields, so the base
    /// serialization is enough.
    /// </summary>
    [Serializable]
	public class JobEngineCommunicationException : JobEngineException
	{
		public JobEngineCommunicationException() 
			: base("An error occured while communicating with a job engine")
		{
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="JobEngineCommunicationException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		public JobEngineCommunicationException( String message ) 
			: base( message )
		{
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="JobEngineCommunicationException"/> class.
        /// </summary>
		///<param name="message">The message.</param>
		///<param name="innerException">The inner exception.</param>
		public JobEngineCommunicationException(string message, Exception innerException) 
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="JobEngineCommunicationException"/> class.
		/// </summary>
		/// <param name="info">The info.</param>
		/// <param name="context">The context.</param>
		protected JobEngineCommunicationException(SerializationInfo info, StreamingContext context) 
			: base(info, context)
		{
		}

		/// <summary>
		/// When overridden in a derived class, sets the <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> with information about the exception.
		/// </summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"></see> that contains contextual information about the source or destination.</param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Adds nothing to the base data.
			base.GetObjectData (info, context);
		}
	}
}
