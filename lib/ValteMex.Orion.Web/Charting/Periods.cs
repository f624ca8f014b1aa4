using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace ValteMex.Orion.Web.Charting
{
    /// <summary>
    /// The named time periods of charts ("Last 7 Days", "Past Hour", "Today", ...).
    /// </summary>
    public static class Periods
    {
        private static readonly Regex interval = new Regex(@"^\s*(?<count>\d+)\s*(?<unit>[A-Za-z]*)", RegexOptions.Compiled);

        /// <summary>
        /// Sets start and end to the period's bounds in local time, ending now. Names ignore case,
        /// spaces, and "Past" for "Last"; an unknown name leaves start and end as they are.
        /// </summary>
        public static void Parse(ref string periodName, ref DateTime periodStart, ref DateTime periodEnd)
        {
            DateTime now = DateTime.Now;
            DateTime start;
            DateTime end = now;
            switch (periodName.Replace(" ", string.Empty).ToUpperInvariant().Replace("PAST", "LAST"))
            {
                case "LASTMINUTE": start = now.AddMinutes(-1); break;
                case "LAST5MINUTES": start = now.AddMinutes(-5); break;
                case "LAST15MINUTES": start = now.AddMinutes(-15); break;
                case "LASTHOUR": start = now.AddHours(-1); break;
                case "LAST2HOURS": start = now.AddHours(-2); break;
                case "LAST4HOURS": start = now.AddHours(-4); break;
                case "LAST8HOURS": start = now.AddHours(-8); break;
                case "LAST12HOURS": start = now.AddHours(-12); break;
                case "LAST24HOURS": start = now.AddHours(-24); break;
                case "TODAY": start = now.Date; break;
                case "YESTERDAY": start = now.Date.AddDays(-1); end = now.Date; break;
                case "LAST7DAYS": start = now.AddDays(-7); break;
                case "LAST30DAYS": start = now.AddDays(-30); break;
                case "THISMONTH": start = new DateTime(now.Year, now.Month, 1); break;
                case "LASTMONTH": end = new DateTime(now.Year, now.Month, 1); start = end.AddMonths(-1); break;
                case "LAST3MONTHS": start = now.AddMonths(-3); break;
                case "THISYEAR": start = new DateTime(now.Year, 1, 1); break;
                case "LAST12MONTHS": start = now.AddMonths(-12); break;
                default: return;
            }
            periodStart = start;
            periodEnd = end;
        }

        /// <summary>
        /// An interval such as "5M", "1 Hour" or "2D" in minutes (minutes, hours, days, weeks); 0
        /// when the text is no interval.
        /// </summary>
        public static int ConvertIntervalToMinutes(string value)
        {
            Match match = interval.Match(value ?? string.Empty);
            if (!match.Success)
            {
                return 0;
            }

            int count = int.Parse(match.Groups["count"].Value, CultureInfo.InvariantCulture);
            string unit = match.Groups["unit"].Value.ToUpperInvariant();
            switch (unit.Length > 0 ? unit[0] : 'M')
            {
                case 'M': return count;
                case 'H': return count * 60;
                case 'D': return count * 60 * 24;
                case 'W': return count * 60 * 24 * 7;
                default: return 0;
            }
        }
    }
}
