/*
 * Reads the VMan integration flag from web settings, where a missing key or non-boolean text
 * counts as off. IsVanillaVIM holds only when that flag, unified manager and Java poller are all
 * off.
 */
using System.Collections.Generic;
using ValteMex.Orion.Core.Common;

namespace ValteMex.VIM.Common.Helpers
{
	public static class IntegrationStatusHelper
	{
		public static bool IsVManIntegrationEnabled
		{
			get
			{
				try
				{
					return bool.TryParse(WebSettingsDAL.Get(VManIntegrationSettingsConstants.IntegrationEnabledFlagSettingKey), out bool flag) && flag;
				}
				catch (KeyNotFoundException)
				{
					return false;
				}
			}
		}

		public static bool IsVanillaVIM => !IsVManIntegrationEnabled && !RegistrySettings.IsUnifiedITManager() && !VirtualizationRuntimeSettings.IsJavaPollerEnabled();
	}
}
