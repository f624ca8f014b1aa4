/*
 * Data-contract codes for alert migration results; all five members serialize by their own names.
 */
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.Alerting
{
	[DataContract(Name = "AlertMigrationCode")]
	public enum AlertMigrationCode
	{
		[EnumMember]
		Error,
		[EnumMember]
		Warning,
		[EnumMember]
		Skipped,
		[EnumMember]
		OK,
		[EnumMember]
		BadTriggerCondition
	}
}
