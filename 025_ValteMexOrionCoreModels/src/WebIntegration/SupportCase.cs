/*
 * Describes one support case: its number, link, title, status and the time it was last updated, as
 * a data contract.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.WebIntegration
{
	[DataContract(Name = "SupportCase", Namespace = "http://schemas.valtemex.com/2008/Orion/Web/Integration")]
	public class SupportCase
	{
		[DataMember(Name="CaseNumber")]
		public string CaseNumber { get; set; }

		[DataMember(Name="CaseURL")]
		public string CaseURL { get; set; }

		[DataMember(Name="Title")]
		public string Title { get; set; }

		[DataMember(Name="Status")]
		public CaseStatus Status { get; set; }

		[DataMember(Name="LastUpdated")]
		public DateTime LastUpdated { get; set; }
	}
}
