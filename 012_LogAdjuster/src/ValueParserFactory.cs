/*
 * Hands out one shared parser per key from a static registry, so every caller receives the same
 * instance.
 */
using System.Collections.Generic;

namespace LogAdjuster
{
    public class ValueParserFactory
    {
        public const string LogLevelParserKey = "LogLevelParser";
        public const string BooleanParserKey = "BooleanParser";

        private static readonly Dictionary<string, IValueParser> instances = new Dictionary<string, IValueParser>(2)
        {
            { LogLevelParserKey, new LogLevelParser() },
            { BooleanParserKey, new BooleanParser() }
        };

        public static IValueParser CreateInstance(string key)
        {
            // An unknown key throws KeyNotFoundException, and a null key throws
            // ArgumentNullException.
            return instances[key];
        }
    }
}
