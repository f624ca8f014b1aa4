/*
 * A macro context for scheduled reporting, carrying the account, the schedule name and
 * description, an optional last run time, and a website id.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Strings;

namespace ValteMex.Orion.Core.Models.MacroParsing
{
	[DataContract(Name = "ReportingContext", Namespace = DataContractNamespaces.OrionCore)]
	public class ReportingContext : ContextBase
	{
		/// <summary>
		/// Name of the context (diplayed in UI)
		/// </summary>
		[DataMember]
		public string DisplayName
		{
			get { return Resources2.LIBCODE_VL0_3; }
			// Assignments are discarded, so the serializer can set the property while the getter
			// keeps returning the localized resource.
			set { }
		}

		[DataMember]
		public string AccountID { get; set; }
		[DataMember]
		public string ScheduleName { get; set; }
		[DataMember]
		public string ScheduleDescription { get; set; }
		[DataMember]
		public DateTime? LastRun { get; set; }
		[DataMember]
		public int WebsiteID { get; set; }
	}
}
