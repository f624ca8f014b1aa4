/*
 * Bit-flag server roles. All is Engine, HaInstance and Website combined: 1 | 2 | 4 = 7.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Enums
{
	[Flags]
	public enum OrionServerType
	{
		[EnumMember] Engine = 1,
		[EnumMember] HaInstance = 1 << 1,
		[EnumMember] Website = 1 << 2,
		[EnumMember] All = Engine | HaInstance | Website
	}
}
