/*
 * Access rights requested when opening the service control manager itself.
 */
using System;

namespace ValteMex.ConfigurationWizard.Plugin.Common
{
	[Flags]
	internal enum ServiceControlAccessRights
	{
		Connect = 0x0001,
		Lock = 0x0008,
		AllAccess = 0xF003F
	}
}
