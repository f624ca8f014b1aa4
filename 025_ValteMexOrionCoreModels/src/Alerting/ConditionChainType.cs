using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.Alerting
{

	/// <summary>
	/// Determine the type of condition chain (one trigger + one or more reset condition)
	/// </summary>
	[DataContract]
	public enum ConditionChainType
	{
		[EnumMember]
		Trigger,
		[EnumMember]
		ResetInverseToTrigger,
		[EnumMember]
		ResetAfterTimeout,
		[EnumMember]
		ResetCustom,
		[EnumMember]
		NoReset,
		/// <summary>
		/// Appended last, so earlier members keep their numbers. Its wire text is the member name.
		/// </summary>
		[EnumMember]
		ResetWhenTriggered
	}

}
