using System;
using System.Globalization;

namespace ValteMex.Orion.Web
{
    /// <summary>
    /// The revision of the website's files; a new one makes browsers load scripts and styles again.
    /// </summary>
    public static class WebsiteRevision
    {
        public static string GenerateVersionID()
        {
            return DateTime.UtcNow.Ticks.ToString(CultureInfo.InvariantCulture);
        }
    }
}
