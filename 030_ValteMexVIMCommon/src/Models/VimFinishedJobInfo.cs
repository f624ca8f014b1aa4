/*
 * Captures the outcome of a finished scheduled job, with raw output bytes, error and progress text
 * and completion flags. It converts to and from an XML string through ContractSerializer.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Common;

namespace ValteMex.VIM.Common.Models
{
	[DataContract(Namespace = Constants.DataContractNamespace)]
	[Serializable]
	public class VimFinishedJobInfo
	{
		[DataMember]
		public string State { get; set; }

		[DataMember]
		public Guid ScheduledJobId { get; set; }

		[DataMember]
		public DateTime LastExecution { get; set; }

		[DataMember]
		public int ResultState { get; set; }

		[DataMember]
		public byte[] Output { get; set; }

		[DataMember]
		public string Error { get; set; }

		[DataMember]
		public string Progress { get; set; }

		[DataMember]
		public int ResultContent { get; set; }

		[DataMember]
		public bool IsReadOnly { get; set; }

		[DataMember]
		public bool IsComplete { get; set; }

		[DataMember]
		public bool WasFailed { get; set; }

		public string ToXmlString()
		{
			return ContractSerializer.ToXmlString(this);
		}

		/// <summary>
		/// Static counterpart of ToXmlString, so a value written by one can be read back with the
		/// other.
		/// </summary>
		public static VimFinishedJobInfo FromXmlString(string xml)
		{
			return ContractSerializer.FromXmlString<VimFinishedJobInfo>(xml);
		}
	}
}
