// Stands in for System.Management.ManagementDateTimeConverter of the framework's System.Management (WMI).
using System.Globalization;

namespace System.Management
{
    public static class ManagementDateTimeConverter
    {
        /// <summary>
        /// Reads a DMTF date and time (yyyymmddHHMMSS.mmmmmmsUUU, UUU being the offset from UTC in minutes) as local time.
        /// </summary>
        public static DateTime ToDateTime(string dmtfDate)
        {
            if (dmtfDate == null)
            {
                throw new ArgumentOutOfRangeException(nameof(dmtfDate));
            }
            if (dmtfDate.Length != 25 || dmtfDate[14] != '.' || (dmtfDate[21] != '+' && dmtfDate[21] != '-'))
            {
                throw new ArgumentOutOfRangeException(nameof(dmtfDate), dmtfDate, "Not a DMTF date and time.");
            }
            Func<int, int, int> part = (start, length) => int.Parse(dmtfDate.Substring(start, length), NumberStyles.None, CultureInfo.InvariantCulture);
            int offset = part(22, 3) * (dmtfDate[21] == '-' ? -1 : 1);
            DateTime utc = new DateTime(part(0, 4), part(4, 2), part(6, 2), part(8, 2), part(10, 2), part(12, 2), DateTimeKind.Utc)
                .AddTicks(part(15, 6) * 10L)
                .AddMinutes(-offset);
            return utc.ToLocalTime();
        }
    }
}
