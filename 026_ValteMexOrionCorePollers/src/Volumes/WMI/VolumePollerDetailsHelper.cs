/*
 * Builds WMI ASSOCIATORS OF queries that walk from a logical disk to its partition, disk drive,
 * PnP entity and SCSI controller, and reads the first row from each result. The mount-point
 * details poller chains them: logical disk to partition DeviceID, partition to disk drive details,
 * then the SCSI port offset and, for SCSI interfaces, the controller. Each query runs through the
 * caller's poller and connection, so the helper holds no state besides its log.
 */
using System;
using System.Data;
using System.Management;
using ValteMex.Logging;
using ValteMex.Net.WMI;
using ValteMex.Orion.Core.Pollers.Volumes.Results;

namespace ValteMex.Orion.Core.Pollers.Volumes.WMI
{
    internal class VolumePollerDetailsHelper
    {
        private static readonly Log log = new Log();
        internal static RelatedObjectQuery GetLogicalDiskAssociatorsQuery(string logicalDiskDeviceId)
        {
            // Doubled braces in the format string become literal braces around the WMI object
            // path, and the device ID goes between single quotes inside it.
            return new RelatedObjectQuery(String.Format("Associators Of {{Win32_LogicalDisk.DeviceID='{0}'}} WHERE AssocClass=Win32_LogicalDiskToPartition", logicalDiskDeviceId));
        }

        internal static RelatedObjectQuery GetDiskParitionAssociatorsQuery(string diskPartitionDeviceId)
        {
            return new RelatedObjectQuery(String.Format("Associators Of {{Win32_DiskPartition.DeviceID='{0}'}} WHERE AssocClass=Win32_DiskDriveToDiskPartition", diskPartitionDeviceId));
        }

        internal static RelatedObjectQuery GetPnPDeviceQuery(string diskDriveDeviceId)
        {
            return new RelatedObjectQuery(String.Format("Associators Of {{Win32_DiskDrive.DeviceID='{0}'}} WHERE ResultClass=Win32_PnPEntity", diskDriveDeviceId));
        }

        internal static RelatedObjectQuery GetSCSIControllerQuery(string pnpDeviceId)
        {
            return new RelatedObjectQuery(String.Format("Associators Of {{Win32_PnPEntity.DeviceID='{0}'}} WHERE ResultClass=Win32_SCSIController", pnpDeviceId));
        }

        /// <summary>
        /// Only the first row is read, because the loop breaks after one pass. With an empty
        /// reader, the result keeps whatever disk drive fields it already had.
        /// </summary>
        internal static void ReadDiskDriveDetails(IDataReader reader, VolumeWmiDetailsResult result)
        {
            while (reader.Read())
            {
                result.DiskDriveDeviceId = WmiReaderHelper.ReadValue<string>(reader, "DeviceID");
                result.DiskSerialNumber = WmiReaderHelper.ReadNullableValue<string>(reader, "SerialNumber");
                result.InterfaceType = WmiReaderHelper.ReadValue<string>(reader, "InterfaceType");
                result.SCSITargetId = WmiReaderHelper.ReadNullableValue<UInt16>(reader, "SCSITargetId");
                result.SCSIPortId = WmiReaderHelper.ReadNullableValue<UInt16>(reader, "SCSIPort");
                result.SCSILunId = WmiReaderHelper.ReadNullableValue<UInt16>(reader, "SCSILogicalUnit");
                break;
            }
        }

        /// <summary>
        /// Returns the DeviceID of the first row, or null when the reader yields no rows.
        /// </summary>
        internal static string ReadDeviceId(IDataReader reader)
        {
            string deviceId = null;
            while (reader.Read())
            {
                deviceId = WmiReaderHelper.ReadValue<string>(reader, "DeviceID");
                break;
            }
            return deviceId;
        }

        internal static string VolumeToLogicalDiskCaption(string volumeCaption)
        {
            // Strips trailing backslashes so the caption matches the Win32_LogicalDisk.DeviceID
            // form, for example "C:\" becomes "C:".
            return volumeCaption.TrimEnd('\\');
        }

        /// <summary>
        /// Needs DiskDriveDeviceId to be set first by ReadDiskDriveDetails. The drive's PnP entity
        /// DeviceID then keys the controller lookup, and the controller's DeviceID is stored on the
        /// result.
        /// </summary>
        internal static void PollSCSIController(NativeVolumePollerBase poller, WmiConnection connection, ref VolumeWmiDetailsResult volumeResult)
        {
            RelatedObjectQuery query = GetPnPDeviceQuery(volumeResult.DiskDriveDeviceId);
            log.DebugFormat("Volume WMI pnp device query {0}", query.QueryString);
            string pnpDeviceId;
            using (IDataReader reader = poller.RunPoll(query, connection))
            {
                pnpDeviceId = VolumePollerDetailsHelper.ReadDeviceId(reader);
            }

            query = GetSCSIControllerQuery(pnpDeviceId);
            log.DebugFormat("Volume WMI SCSI controller query {0}", query.QueryString);
            using (IDataReader reader = poller.RunPoll(query, connection))
            {
                volumeResult.SCSIControllerId = VolumePollerDetailsHelper.ReadDeviceId(reader);
            }
        }

        /// <summary>
        /// Scans every Win32_DiskDrive on the host and keeps the lowest SCSIPort value. For
        /// example, drives on ports 2, 3 and 5 give an offset of 2. If no drive rows come back, the
        /// offset stays at the 0xffff starting value.
        /// </summary>
        internal static void PollSCSIPortOffset(NativeVolumePollerBase poller, WmiConnection connection, ref VolumeWmiDetailsResult volumeResult)
        {
            var query = WmiQueryBuilder.GetSelectQuery("Win32_DiskDrive", "SCSIPort");
            log.DebugFormat("Volume SCSI Port Offset query {0}", query.QueryString);

            UInt16 min = 0xffff;
            using (IDataReader reader = poller.RunPoll(query, connection))
            {
                while (reader.Read())
                {
                    UInt16 scsiPort = WmiReaderHelper.ReadNullableValue<UInt16>(reader, "SCSIPort");
                    if(scsiPort < min)
                    {
                        min = scsiPort;
                    }
                }

                volumeResult.SCSIPortOffset = min;
            }
        }
    }
}
