/*
 * Carries an exception's message and stack trace to service clients as a fault detail. The private
 * fields are the serialized members, so the read-only properties still round-trip.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.NTM.JobSchedulingService.Contract.Faults
{
	[DataContract(Name = "NTMJobsFault", Namespace = "http://www.contracts.example/NTM/DataContract/2012/03")]
	public class NTMJobsFault
	{
		[DataMember(Name = "Message")]
		private string message;

		[DataMember(Name = "StackTrace")]
		private string stackTrace;

		public string Message
		{
			get { return message; }
		}

		public string StackTrace
		{
			get { return stackTrace; }
		}

		/// <summary>
		/// Overwrites both fields from ex, and throws if ex is null; outside deserialization, this
		/// is the only way to set them.
		/// </summary>
		public void SetFaultDetails(Exception ex)
		{
			message = ex.Message;
			stackTrace = ex.StackTrace;
		}
	}
}
