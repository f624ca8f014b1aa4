/*
 * Maps log level names to localized display text and normalizes stored level values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace LogAdjuster
{
    internal class LogLevelParser : IValueParser
    {
        private KeyValuePair<string, string>[] visibleValues;

        private static readonly string debugLevelString = Program.GetLocalizedProperty("LogLevel", "DEBUG");
        public KeyValuePair<string, string> DefaultValue
        {
            get { return new KeyValuePair<string, string>("DEBUG", debugLevelString); }
        }

        public string Parse(string value)
        {
            // Enum.Parse is case-sensitive here, throws for an unknown name and accepts numeric
            // text; the result is rewritten as the enum's name.
            return Enum.Parse(typeof(LogLevel), value).ToString();
        }


        public KeyValuePair<string, string>[] VisibleValues
        {
            get
            {
                if (visibleValues == null)
                {
                    // The list is built once on first use, and only levels whose underlying value
                    // lies from 0 to 7 inclusive are offered.
                    var values = Enum.GetValues(typeof(LogLevel)).OfType<LogLevel>().Where(value => (int)value >= 0 && (int)value <= 7);
                    visibleValues = values.Select(item => new KeyValuePair<string, string>(item.ToString(), Program.GetLocalizedProperty("LogLevel", item.ToString()))).ToArray();
                }

                return visibleValues;
            }
        }
    }
}
