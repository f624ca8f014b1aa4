using ValteMex.Common.Snmp;

namespace ValteMex.Orion.Core.Pollers.Volumes.WMI
{
    internal static class WmiVolumeHelper
    {
        /// <summary>
        /// Maps Win32_LogicalDisk/Win32_Volume DriveType to a volume type; a removable drive whose
        /// MediaType is one of the floppy formats (1-10, 13-22) is a floppy disk.
        /// </summary>
        public static VolumeType GetDriveType(uint driveType, uint? mediaType)
        {
            switch (driveType)
            {
                case 1:
                    return VolumeType.Other;
                case 2:
                    if (mediaType.HasValue && ((mediaType >= 1 && mediaType <= 10) || (mediaType >= 13 && mediaType <= 22)))
                        return VolumeType.FloppyDisk;
                    return VolumeType.RemovableDisk;
                case 3:
                    return VolumeType.FixedDisk;
                case 4:
                    return VolumeType.NetworkDisk;
                case 5:
                    return VolumeType.CompactDisk;
                case 6:
                    return VolumeType.RamDisk;
                default:
                    return VolumeType.Unknown;
            }
        }
    }
}
