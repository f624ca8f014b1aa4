/*
 * Serializable job-engine exception that can carry the id of an unavailable engine. The id
 * survives serialization because it is stored as a string under "EngineId".
 */
using System;
using System.Runtime.Serialization;
using System.Globalization;

namespace ValteMex.JobEngine.Engine
{
	[Serializable]
	internal class WorkerNotAvailableException : JobEngineException
	{
		public WorkerNotAvailableException()
			: base("The engine is unavailable")
		{
		}

		/// <summary>
		/// Only this constructor sets engineId. The other constructors leave it at the Guid
		/// default.
		/// </summary>
		public WorkerNotAvailableException(Guid engineId)
			: base(String.Format(CultureInfo.InvariantCulture
				, "The engine '{0}' is unavailable", engineId))
		{
			this.engineId = engineId;
		}

		public WorkerNotAvailableException(string message)
			: base(message)
		{
		}

		public WorkerNotAvailableException(string message, Exception innerException)
			: base(message, innerException)
		{
		}


		/// <summary>
		/// This reads back the string that GetObjectData writes, so a deserialized copy keeps the
		/// engine id.
		/// </summary>
		protected WorkerNotAvailableException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			engineId = new Guid(info.GetString("EngineId"));
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
			{
				throw new ArgumentNullException("info");
			}

			base.GetObjectData(info, context);
			// The Guid is stored as a string, so the deserializing constructor can rebuild it with
			// new Guid(string).
			info.AddValue("EngineId", engineId.ToString(), typeof (string));
		}

		#region Public Properties

		public Guid EngineId
		{
			get { return engineId; }
		}

		#endregion

		#region Fields

		private Guid engineId;

		#endregion
	}
}
