/*
 * Offers boolean choices for a value editor: each invariant True/False string is paired with a
 * localized label looked up once, and input is normalized to canonical form.
 */
using System.Collections.Generic;

namespace LogAdjuster
{
    public class BooleanParser : IValueParser
    {
        private static readonly string displayFalseString = Program.GetLocalizedProperty("Boolean", bool.FalseString);
        private static readonly string displayTrueString = Program.GetLocalizedProperty("Boolean", bool.TrueString);

        private static readonly KeyValuePair<string, string>[] visibleValues = new[]
        {
            new KeyValuePair<string, string>(bool.FalseString, displayFalseString),
            new KeyValuePair<string, string>(bool.TrueString, displayTrueString)
        };

        public KeyValuePair<string, string> DefaultValue => new KeyValuePair<string, string>(bool.FalseString, displayFalseString);

        public string Parse(string value)
        {
            // bool.Parse ignores case and surrounding whitespace and throws FormatException
            // otherwise, so " true " returns "True".
            return bool.Parse(value).ToString();
        }

        public KeyValuePair<string, string>[] VisibleValues => visibleValues;
    }
}
