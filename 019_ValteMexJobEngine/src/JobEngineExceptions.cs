using System;
using System.Runtime.Serialization;

namespace ValteMex.JobEngine
{
	/// <summary>
	/// Represents a job engine exception
	/// </summary>
	[Serializable]
	public class JobEngineException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="JobEngineException"/> class.
		/// </summary>
		public JobEngineException() 
			: base("An error occured in the job engine")
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="JobEngineException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		public JobEngineException( String message ) 
			: base( message )
		{
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="JobEngineException"/> class.
        /// </summary>
		///<param name="message">The message.</param>
		///<param name="innerException">The inner exception.</param>
		public JobEngineException(string message, Exception innerException) 
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="JobEngineException"/> class.
		/// </summary>
		/// <param name="info">The info.</param>
		/// <param name="context">The context.</param>
		protected JobEngineException(SerializationInfo info, StreamingContext context) 
			: base(info, context)
		{
		}
	}

	/// <summary>
	/// Represents an exception that is thrown when the job is not found in the job engine.
	/// </summary>
	[Serializable]
	public class JobNotFoundException : JobEngineException, ISerializable
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="JobNotFoundException"/> class.
		/// </summary>
		public JobNotFoundException()
			: base("The job was not found")
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="JobNotFoundException"/> class.
		/// </summary>
		public JobNotFoundException(Guid jobId)
			: base( string.Format("The job '{0}' was not found", jobId))
		{
			// Only this constructor sets jobId. The others leave it as Guid.Empty, which is still
			// serialized.
			this.jobId = jobId;
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="JobNotFoundException"/> class.
        /// </summary>
		/// <param name="message">The message that describes the error.</param>
		public JobNotFoundException(string message) 
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="JobNotFoundException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="innerException">The inner exception.</param>
		public JobNotFoundException(string message, Exception innerException) 
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="JobNotFoundException"/> class.
		/// </summary>
		/// <param name="info">The info.</param>
		/// <param name="context">The context.</param>
		protected JobNotFoundException(SerializationInfo info, StreamingContext context) 
			: base(info, context)
		{
			// Reads the value written by GetObjectData. The string form is used so it round-trips
			// as a Guid.
			jobId = new Guid( info.GetString( "JobID" ) );
		}

		/// <summary>
		/// When overridden in a derived class, sets the <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> with information about the exception.
		/// </summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"></see> that contains contextual information about the source or destination.</param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if ( info == null )
			{
				throw new ArgumentNullException( "info" );
			}

			// The base data must be added first so the message and inner exception survive
			// remoting.
			base.GetObjectData( info, context );

			info.AddValue( "JobID", jobId.ToString(), typeof( string ) );
		}

		/// <summary>
		/// Gets the id of the job that was not found.
		/// </summary>
		public Guid JobID
		{
			get { return  jobId; }
		}

		private Guid jobId;
	}
}
