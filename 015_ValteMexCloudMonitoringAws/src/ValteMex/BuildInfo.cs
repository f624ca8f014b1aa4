/*
 * Static application name, fixed build time and executing assembly version.
 */
using System;
using System.Reflection;

namespace ValteMex
{
	internal class BuildInfo
	{
		public static readonly string ApplicationName = "VIM";
		/// <summary>
		/// The text has no offset, so RoundtripKind yields DateTimeKind.Unspecified.
		/// </summary>
		public static readonly DateTime BuildTime = DateTime.Parse(@"1976-07-30T00:00:00", null, System.Globalization.DateTimeStyles.RoundtripKind);
		public static readonly Version Version = Assembly.GetExecutingAssembly().GetName().Version;
	}
}
