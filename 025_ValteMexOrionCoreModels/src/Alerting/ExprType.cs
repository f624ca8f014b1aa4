/*
 * Kinds of alert expression node, serializable both as binary and by data contract.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.Alerting
{
	[Serializable]
	[DataContract]
	public enum ExprType
	{
		[EnumMember] Operator,
		[EnumMember] Field,
		[EnumMember] Constant,
		[EnumMember] Event
	}
}
