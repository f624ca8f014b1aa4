using System;
using System.Globalization;
using System.Reflection;

namespace ValteMex {
	internal class BuildInfo {
		public BuildInfo() { }
		public static readonly string ApplicationName = "Core";
		public static readonly DateTime BuildTime = DateTime.Parse("2018-04-20T20:15:41", null, DateTimeStyles.RoundtripKind);
		public static readonly Version Version = Assembly.GetExecutingAssembly().GetName().Version;
	}
}
