/*
 * Reads the primary locale through a settings resolver, which by default reads a registry value
 * under the product's core key. The result is cached in a static field shared by all instances,
 * and the two-letter language is derived from it. The constructor taking a resolver clears that
 * cache so the next read uses the new resolver; the default constructor does not.
 */
using System;

using Microsoft.Win32;

namespace ValteMex.Common.Utility
{
	public class I18NHelper
	{
		private const string PrimaryLocaleRegistryValueName = "LocalePrimary";
		private const string LocalesInstalledRegistryValueName = "LocalesInstalled";
		private const string CoreRegistryKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\ValteMex\Orion\Core";

		private static string _primaryLocale;
		private static string[] _installedLocales;

		private Func<string, object, object> resolver;

		public I18NHelper()
		{
			resolver = GetSetting;
		}

		public I18NHelper(Func<string, object, object> resolver)
		{
			_primaryLocale = null; // Reset, reregister could have changed resolver
			this.resolver = resolver;
		}

		public string PrimaryLocale
		{
			get
			{
				if (_primaryLocale == null)
				{
					string value = resolver(PrimaryLocaleRegistryValueName, null) as string;

					// Falls back to en-us when the setting is absent or is not a string.
					_primaryLocale = value ?? "en-us";
				}

				return _primaryLocale;
			}
		}

		public string PrimaryLanguage
		{
			// Takes the first two characters, e.g. de-DE gives de; a locale shorter than two
			// characters makes Substring throw.
			get { return PrimaryLocale.Substring(0, 2).ToLowerInvariant(); }
		}

		private static object GetSetting(string settingName, object defaultValue)
		{
			// Registry.GetValue returns null when the key itself is missing, so the default is
			// applied again here.
			object value = Registry.GetValue(Fix64KeyTo32(CoreRegistryKey), settingName, defaultValue);

			return value ?? defaultValue;
		}

		/// <summary>
		///  If this is a 64 bit process, it "inserts" 'Wow6432Node\'
		///  into the key after 'SOFTWARE\'
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		private static string Fix64KeyTo32(string key)
		{
			// Running On 64 bit (64 bit pointers)
			if (IntPtr.Size == 8)
			{
				// Inserts Wow6432Node\ right after SOFTWARE\, which is 9 characters long; a match
				// at index 0 is left unchanged.
				int index64 = key.ToUpper().IndexOf(@"SOFTWARE\");

				if (index64 > 0)
				{
					return key.Insert((index64 + 9), @"Wow6432Node" + @"\");
				}
			}

			return key;
		}
	}
}
