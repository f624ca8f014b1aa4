/*
 * Narrows the framework's base settings and credential types to the concrete type a poller needs.
 * Each method checks for null, then tries an as-cast, and either returns the typed object or
 * throws with both the actual and the required type names. The poller and inventory forms are
 * extension methods.
 */
using System;
using ValteMex.Orion.Core.SharedCredentials;

namespace ValteMex.Orion.Pollers.Framework
{
	public static class SettingsHelper
	{
		public static TGlobals ValidateGlobalSettings<TGlobals>(GlobalSettingsBase globalSettings)
			where TGlobals : GlobalSettingsBase
		{
			if (globalSettings == null)
				throw new ArgumentNullException("globalSettings");
			// The as-cast also accepts subclasses of TGlobals, so a more derived settings object
			// passes.
			var castedSettings = globalSettings as TGlobals;
			// Passing a WmiGlobalSettings where TGlobals is some other type gives a message naming
			// ValteMex.Orion.Pollers.Framework.WMI.WmiGlobalSettings and the required full name.
			if (castedSettings == null)
				throw new InvalidCastException(
					string.Format("Not supported global settings type {0} detected (requires {1})",
					  globalSettings.GetType().FullName,
					  typeof (TGlobals).FullName));
			return castedSettings;
		}

		public static TSettings ValidateSettings<TSettings>(SettingsBase nodeSettings)
			where TSettings : SettingsBase
		{
			if (nodeSettings == null)
				throw new ArgumentNullException("nodeSettings");
			var castedSettings = nodeSettings as TSettings;
			if (castedSettings == null)
				throw new InvalidCastException(
					string.Format("Not supported node settings type {0} detected (requires {1})",
					  nodeSettings.GetType().FullName,
					  typeof(TSettings).FullName));
			return castedSettings;
		}

		/// <summary>
		/// Called as pollerSettings.ValidatePollerSettings&lt;T&gt;(); a null receiver still
		/// reaches the null check, because extension methods are static calls.
		/// </summary>
		public static TPollerSettings ValidatePollerSettings<TPollerSettings>(this PollerSettingsBase pollerSettings)
			where TPollerSettings : PollerSettingsBase
		{
			if (pollerSettings == null)
				throw new ArgumentNullException("pollerSettings");
			var castedSettings = pollerSettings as TPollerSettings;
			if (castedSettings == null)
				throw new InvalidCastException(
					string.Format("Not supported poller settings type {0} detected (requires {1})",
					  pollerSettings.GetType().FullName,
					  typeof(TPollerSettings).FullName));
			return castedSettings;
		}

		/// <summary>
		/// Same extension form for inventory settings, with the same as-cast rule for subclasses.
		/// </summary>
		public static TInventorySettings ValidateInventorySettings<TInventorySettings>(this InventorySettingsBase inventorySettings)
			where TInventorySettings : InventorySettingsBase
		{
			if (inventorySettings == null)
				throw new ArgumentNullException("inventorySettings");
			var castedSettings = inventorySettings as TInventorySettings;
			if (castedSettings == null)
				throw new InvalidCastException(
					string.Format("Not supported inventory settings type {0} detected (requires {1})",
					  inventorySettings.GetType().FullName,
					  typeof(TInventorySettings).FullName));
			return castedSettings;
		}

		/// <summary>
		/// Same rules, for node credentials.
		/// </summary>
		public static TCredentials ValidateCredentials<TCredentials>(Credential credentials)
			where TCredentials : Credential
		{
			if (credentials == null)
				throw new ArgumentNullException("credentials");
			// Unlike the poller and inventory forms, this is not an extension method, so the
			// credential is passed as an argument.
			var castedCredentials = credentials as TCredentials;
			if (castedCredentials == null)
				throw new InvalidCastException(
					string.Format("Not supported credentials type {0} detected (requires {1})",
					  credentials.GetType().FullName,
					  typeof(TCredentials).FullName));
			return castedCredentials;
		}
	}
}
