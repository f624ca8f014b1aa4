/*
 * Job-engine exception reporting a failure to notify job results; it adds no state of its own, so
 * its serialization passes through to the base class.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.JobEngine.Scheduling
{
	[Serializable]
	internal class ResultNotificationException : JobEngineException
	{
		public ResultNotificationException()
			: base("An error occured while notifying job results")
		{
		}

		public ResultNotificationException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Wraps a cause with the default message used by the parameterless constructor.
		/// </summary>
		public ResultNotificationException(Exception innerException)
			: base("An error occured while notifying job results", innerException)
		{
		}

		public ResultNotificationException(string message, Exception innerException)
			: base(message, innerException)
		{
		}


		protected ResultNotificationException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// This only delegates, because the class has no fields to store.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}
	}
}
