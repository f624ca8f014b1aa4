/*
 * Recognizes Windows mount-point volumes in WMI data and builds what identifies and filters them.
 * A caption qualifies when it is a drive letter, a colon, a backslash and at least one more
 * character, so a bare root such as C:\ does not. Rows from a reader become a WmiVolumeIdentifier,
 * and the condition overrides narrow a WMI SelectQuery by caption, label and serial. Each
 * condition is written to undo the formatting that GetVolumeDescriptor applies, so a stored
 * identifier can find its volume again.
 */
using System;
using System.Data;
using System.Globalization;
using System.Management;
using System.Text.RegularExpressions;
using ValteMex.Logging;
using ValteMex.Net.WMI;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Pollers.Volumes.Results;
using ValteMex.Orion.Core.Pollers.Volumes.Settings;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.WMI;
using ValteMex.Common.Snmp;

namespace ValteMex.Orion.Core.Pollers.Volumes.WMI
{
    internal abstract class MountPointPollerBase : NativeVolumePollerBase
    {
        /// <summary>
        /// The final .+ needs at least one character after the root, so "D:\Data" matches and "D:\"
        /// does not; the match is case-insensitive.
        /// </summary>
        private static readonly Regex MountPointCaptionTest = new Regex(@"^[a-z]\:\\.+", RegexOptions.IgnoreCase);

        protected MountPointPollerBase(string pollerType, string resultType)
            : base(pollerType, resultType)
        {
        }

        protected static bool IsMountPoint(IDataReader reader)
        {
            return IsMountPoint(reader.ReadValue<String>("Caption"));
        }

        internal static bool IsMountPoint(string caption)
        {
            return MountPointCaptionTest.IsMatch(caption);
        }

        protected static WmiVolumeIdentifier GetVolumeDescriptor(IDataReader reader)
        {
            // The serial is later printed as uppercase hex, for example 305419896 becomes
            // "12345678".
            uint serialNumber = reader.ReadNullableValue<uint>("SerialNumber");
            string volumeCaption = reader.ReadValue<string>("Caption");

            if (!string.IsNullOrEmpty(volumeCaption))
            {
                // A caption of "C:\Mount\" is stored as "C:\Mount".
                volumeCaption = volumeCaption.TrimEnd('\\');
            }

            string volumeType = null;

            // A missing DriveType reads as 0, which leaves VolumeType null instead of mapping it
            // through WmiVolumeHelper.
            uint numericDriveType = reader.ReadValue<uint>("DriveType", 0u);

            if (numericDriveType != 0u)
            {
                uint mediaType = reader.ReadValue<uint>("MediaType", 0u);
                var enVolType = WmiVolumeHelper.GetDriveType(numericDriveType, mediaType);
                volumeType = enVolType.ToString();
            }

            WmiVolumeIdentifier volumeIdentifier = new WmiVolumeIdentifier()
            {
                VolumeCaption = volumeCaption,
                VolumeName = reader.ReadValue<string>("Label"),
                VolumeSerialNumber = serialNumber.ToString("X", CultureInfo.InvariantCulture),
                VolumeType = volumeType,
            };

            return volumeIdentifier;
        }

        protected override void AddCaptionCondition(SelectQuery query, WmiVolumePollerSetting volPollerSetting)
        {
            if (!string.IsNullOrEmpty(volPollerSetting.Caption))
            {
                // Win32_Volume keeps the trailing backslash that GetVolumeDescriptor trims.
                WmiQueryBuilder.AddCondition(query, "Caption", WmiQueryBuilder.WQLConditionType.And, volPollerSetting.Caption + "\\");
            }
        }

        protected override void AddVolumeNameCondition(SelectQuery query, WmiVolumePollerSetting volPollerSetting)
        {
            if (!string.IsNullOrEmpty(volPollerSetting.VolumeName))
            {
                // Backslashes and double quotes are escaped so the label can sit inside the quoted
                // WQL string. The surrounding % wildcards make this a substring match, not an
                // exact one.
                string escapedName = volPollerSetting.VolumeName.Replace("\\", "\\\\").Replace("\"", "\\\"");
                string whereCondition = string.Format("Label LIKE \"%{0}%\"", escapedName);
                WmiQueryBuilder.AddCondition(query, whereCondition, WmiQueryBuilder.WQLConditionType.And);
            }
        }

        protected override void AddVolumeSerialCondition(SelectQuery query, WmiVolumePollerSetting volPollerSetting)
        {
            uint volumeSerialNumber;
            // The setting holds the serial in the hex form that GetVolumeDescriptor writes. If it
            // is not valid hex, no serial condition is added at all.
            if (!string.IsNullOrEmpty(volPollerSetting.VolumeSerialNumber) &&
                uint.TryParse(volPollerSetting.VolumeSerialNumber, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out volumeSerialNumber))
            {
                // The value goes into WQL as a decimal number, so "1A2B" becomes "SerialNumber
                // =6699".
                string whereCondition = string.Format(CultureInfo.InvariantCulture, "SerialNumber ={0}", volumeSerialNumber);
                WmiQueryBuilder.AddCondition(query, whereCondition, WmiQueryBuilder.WQLConditionType.And);
            }
        }

        public static string VolumeTypeDescription = VolumeTypeHelper.GetLocalizedVolumeType(
            VolumeType.MountPoint);
    }

}
