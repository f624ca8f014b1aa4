namespace ValteMex.Orion.Common
{
    public static class Utils
    {
        /// <summary>
        /// Returns the value as one CSV field: a value holding a comma, quote or line break is
        /// quoted with inner quotes doubled; null gives an empty field.
        /// </summary>
        public static string EscapeCsvString(string value)
        {
            if (value == null)
                return string.Empty;

            if (value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
                return value;

            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}
