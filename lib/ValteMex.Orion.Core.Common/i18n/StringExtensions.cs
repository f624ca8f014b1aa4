namespace ValteMex.Orion.Core.Common.i18n
{
    public static class StringExtensions
    {
        /// <summary>
        /// Resolves the string tokens that can be resolved here and leaves the others for later.
        /// </summary>
        public static string ParseWithDeferrals(this string text)
        {
            return TokenSubstitution.ParseWithDeferrals(text);
        }
    }
}
