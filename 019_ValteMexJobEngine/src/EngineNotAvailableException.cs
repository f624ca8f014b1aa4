using System;
using System.Runtime.Serialization;

namespace ValteMex.JobEngine
{
	/// <summary>
	/// The exception that is thrown when an engine is unavailable.
	/// </summary>
	[Serializable]
	internal class EngineNotAvailableException : JobEngineException
	{
		private Guid engineId;

		/// <summary>
		/// Initializes a new instance of the EngineNotAvailableException class.
		/// </summary>
		public EngineNotAvailableException() : base("The engine is unavailable")
		{
		}

		/// <summary>
		/// Initializes a new instance of the EngineNotAvailableException class.
		/// </summary>
		/// <param name="engineId">The EngineId of an unavailabe engine.</param>
		public EngineNotAvailableException(Guid engineId) : base(string.Format("The engine '{0}' is unavailable", engineId))
		{
			// Only this constructor sets the id; the other constructors leave it as Guid.Empty.
			this.engineId = engineId;
		}

		/// <summary>
		/// Initializes a new instance of the EngineNotAvailableException class.
		/// </summary>
		/// <param name="message">A message that describes the error.</param>
		public EngineNotAvailableException(string message) : base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the EngineNotAvailableException class.
		/// </summary>
		/// <param name="message">A message that describes the error.</param>
		/// <param name="innerException">
		/// The exception that is the cause of the current exception. If the innerException parameter is not a
		/// null reference, the current exception is raised in a catch block that handles the inner exception.
		/// </param>
		public EngineNotAvailableException(string message, Exception innerException) : base(message, innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the EngineNotAvailableException class.
		/// </summary>
		/// <param name="info">
		/// The System.Runtime.Serialization.SerializationInfo that holds the serialized object data
		/// about the exception being thrown.
		/// </param>
		/// <param name="context">
		/// The System.Runtime.Serialization.StreamingContext that contains contextual information
		/// about the source or destination.
		/// </param>
		protected EngineNotAvailableException(SerializationInfo info, StreamingContext context) :
			base(info, context)
		{
			// Reading the id back requires the string form written under the same key in
			// GetObjectData; renaming either key breaks deserialization.
			engineId = new Guid(info.GetString("EngineId"));
		}

		/// <summary>
		/// When overridden in a derived class, sets the System.Runtime.Serialization.SerializationInfo
		/// with information about the exception.
		/// </summary>
		/// <param name="info">
		/// The System.Runtime.Serialization.SerializationInfo that holds the serialized object data
		/// about the exception being thrown.
		/// </param>
		/// <param name="context">
		/// The System.Runtime.Serialization.StreamingContext that contains contextual information
		/// about the source or destination.
		/// </param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
			{
				throw new ArgumentNullException("info");
			}

			// The base data is written first so the message and inner exception still round-trip
			// along with the id.
			base.GetObjectData(info, context);
			// The id is stored as a string so the deserializing constructor can rebuild it with
			// the Guid string constructor.
			info.AddValue("EngineId", engineId.ToString(), typeof(string));
		}

		#region Properties
		/// <summary>
		/// Gets the Engine id.
		/// </summary>
		public Guid EngineId
		{
			get { return engineId; }
		}
		#endregion
	}
}
