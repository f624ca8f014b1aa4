/*
 * Access rights requested when opening a single service, as flags.
 */
using System;

namespace ValteMex.ConfigurationWizard.Plugin.Common
{
	[Flags]
	internal enum ServiceAccessRights
	{
		QueryConfig = 0x0001,
		ChangeConfig = 0x0002,
		Start = 0x0010,
		Delete = 0x10000,
		AllAccess = 0xF01FF
	}
}
