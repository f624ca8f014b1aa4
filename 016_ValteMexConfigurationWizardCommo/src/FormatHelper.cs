using System;
using System.Collections.Generic;
using ValteMex.Orion.Common;

namespace ValteMex.ConfigurationWizard.Common
{
    public static class FormatHelper
    {
        public const string Bullet = "•";

        /// <summary>
        /// Creates help link using current locale code and help link provided.
        /// Help link must contain placeholder "{0}" that will be replaced by locale code.
        /// </summary>
        /// <param name="helpLink">Help link with "{0}" placeholder for locale code.</param>
        /// <returns>String containing full link.</returns>
        public static string GetLocalizedHelpLink(string helpLink)
        {
            // Locale falls back to "en"; any braces in the link other than {0} make Format throw.
            return string.Format(helpLink, OrionConfiguration.GetCoreSetting("LocalePrimary", "en"));
        }

        public static string FormatHeading(string text)
        {
            return string.Format("\r\n{0}\r\n", text);
        }

        public static string FormatHeadingNoNewLine(string text)
        {
            return string.Format("\r\n{0}", text);
        }

        public static string FormatMessage(string text)
        {
            return string.Format("\t" + Bullet + "  {0}\r\n", text);
        }

        public static string FormatShortFollowupMessage(string text)
        {
            return string.Format("\t     {0}\r\n", text);
        }

        public static string FormatMessageLong(string text)
        {
            return string.Format("\t\t" + Bullet + "  {0}\r\n", text);
        }

        public static string RemoveRedundantLines(string text)
        {
            // Trims only leading and trailing CR/LF; blank lines in the middle stay.
            return text.Trim('\r', '\n');
        }

        /// <summary>
        /// Adds Registered mark.
        /// </summary>
        /// <param name="text">Product's name.</param>
        /// <returns>String with Registered mark.</returns>
        /// <remarks>Performance of this method is not critical. Its calls are limited to the beginning of CW.</remarks>
        public static string AddValteMexRegisteredMark(string text)
        {
            // Please don't change the name of the company. When not sure consult with Legal!
            int indexOfFirstSpace = text.IndexOf("ValteMex ");
            // Only the first occurrence gets the mark.
            if (indexOfFirstSpace >= 0)
            {
                // Removes 11 characters starting at the match, which is more than the 9 in
                // "ValteMex ", so 2 characters after the space are lost before the marked text is
                // inserted.
                return text.Remove(indexOfFirstSpace, 11)
                    .Insert(indexOfFirstSpace, "ValteMex® ");
            }

            return text;
        }
    }
}
