/*
 * Counts of license, maintenance, evaluation and update states, sent as a data contract through
 * public fields, each given an explicit member name equal to its field name.
 */
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.WebIntegration
{
	[DataContract(Name = "LicenseAndManagementInfo")]
	public class LicenseAndManagementInfo
	{
		[DataMember(Name="MaintenanceExpiredCount")]
		public int MaintenanceExpiredCount;

		[DataMember(Name="MaintenanceActiveCount")]
		public int MaintenanceActiveCount;

		[DataMember(Name="MaintenanceExpiringCount")]
		public int MaintenanceExpiringCount;

		[DataMember(Name="EvaluationExpiringCount")]
		public int EvaluationExpiringCount;

		[DataMember(Name="LicenseLimitReachedCount")]
		public int LicenseLimitReachedCount;

		[DataMember(Name="UpdatesAvailableCount")]
		public int UpdatesAvailableCount;
	}
}
