/*
 * Holds the application name, a fixed build time and the executing assembly's version, each read
 * once when the class is first used.
 */
using System;
using System.Globalization;
using System.Reflection;

namespace ValteMex
{
    internal class BuildInfo
    {
        public static readonly string ApplicationName = "VIM";
        public static readonly DateTime BuildTime = DateTime.Parse("2017-02-24T15:04:55.2957008Z", null, DateTimeStyles.RoundtripKind);
        public static readonly System.Version Version = Assembly.GetExecutingAssembly().GetName().Version;
    }
}
