/*
 * Reads operating-system and processor facts through WMI and returns them as display strings. Each
 * public method goes through GetValue, which queries one property of the first instance of a WMI
 * class. Memory figures also pass through GetMegabytes, which turns kilobytes into megabytes. A
 * failing query yields "Unknown" instead of an exception.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Management;
using ValteMex.Logging;

namespace ValteMex.Orion.Core.Common
{
    /// <summary>
    /// Facts about the operating system and the processor, read through WMI. A value that can't be
    /// read is logged and given as "Unknown".
    /// </summary>
    internal static class EnvironmentInfoHelper
    {
        private static readonly Log log = new Log();

        public static string GetOSVersion()
        {
            // Each part fails on its own, so a full failure gives "Unknown Unknown".
            return GetValue("Win32_OperatingSystem", "Caption") + " " + GetValue("Win32_OperatingSystem", "Version");
        }

        public static string GetCPUName()
        {
            // Only the first Win32_Processor instance is read, so a machine with more processors
            // reports one.
            return GetValue("Win32_Processor", "Name");
        }

        public static string GetCPUCurrentUssage()
        {
            // A failed read gives "Unknown %".
            return GetValue("Win32_Processor", "LoadPercentage") + " %";
        }

        public static string GetPhysicalMemoryInfo()
        {
            return GetMegabytes("TotalVisibleMemorySize");
        }

        public static string GetFreeVisiblePhysicalMemoryInfo()
        {
            return GetMegabytes("FreePhysicalMemory");
        }

        public static string GetFreeVisibleVirtualMemoryInfo()
        {
            return GetMegabytes("FreeVirtualMemory");
        }

        public static string GetFreeSpaceInPagingFilesInfo()
        {
            return GetMegabytes("FreeSpaceInPagingFiles");
        }

        /// <summary>
        /// Win32_OperatingSystem gives its memory sizes in kilobytes.
        /// </summary>
        private static string GetMegabytes(string property)
        {
            string kilobytes = GetValue("Win32_OperatingSystem", property);
            ulong value;
            // Integer division truncates: 8388608 KB gives "8192 MB" and 1500 KB gives "1 MB"; a
            // value that doesn't parse, such as "Unknown", is returned unchanged.
            return ulong.TryParse(kilobytes, NumberStyles.Integer, CultureInfo.InvariantCulture, out value)
                ? string.Format(CultureInfo.InvariantCulture, "{0} MB", value / 1024)
                : kilobytes;
        }

        private static string GetValue(string wmiClass, string property)
        {
            try
            {
                using (var searcher = new ManagementObjectSearcher(string.Format("SELECT {0} FROM {1}", property, wmiClass)))
                {
                    var first = searcher.Get().Cast<ManagementBaseObject>().FirstOrDefault();
                    // An empty result set or a null property value both fall through to "Unknown".
                    if (first != null && first[property] != null)
                        return Convert.ToString(first[property], CultureInfo.InvariantCulture);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown.
                log.Error(string.Format("Failed to read {0}.{1}", wmiClass, property), ex);
            }
            return "Unknown";
        }
    }
}
