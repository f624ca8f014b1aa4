/*
 * Contract for value parsers: selectable key/label pairs, a default pair, and text normalization.
 */
using System.Collections.Generic;

namespace LogAdjuster
{
    public interface IValueParser
    {
        KeyValuePair<string, string>[] VisibleValues { get; }
        KeyValuePair<string, string> DefaultValue { get; }
        string Parse(string value);
    }
}
