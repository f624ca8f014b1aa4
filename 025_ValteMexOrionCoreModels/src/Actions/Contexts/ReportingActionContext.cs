/*
 * Holds the URL groups, account ID and website ID a reporting action uses, and fixes its
 * environment to Reporting.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.Actions.Contexts
{
	[DataContract(Namespace = "http://schemas.valtemex.com/2008/Orion", Name = "ReportingActionContext")]
	public class ReportingActionContext : ActionContextBase
	{
		[DataMember]
		public Dictionary<string, List<string>> UrlsGroupedByLeftPart { get; set; }

		[DataMember]
		public string AccountID { get; set; }

		[DataMember]
		public int WebsiteID { get; set; }

		public override ActionEnviromentType EnviromentType
		{
			get { return ActionEnviromentType.Reporting; }
		}

		/// <summary>
		/// Names only the environment and account; a null AccountID prints as empty text.
		/// </summary>
		public override string ToString()
		{
			return $"{nameof(EnviromentType)}: {EnviromentType}, for Account {AccountID}";
		}
	}
}
