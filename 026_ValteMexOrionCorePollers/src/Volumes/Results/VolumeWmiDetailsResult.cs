/*
 * Details result for volumes polled over WMI, adding disk and SCSI location fields to the base
 * details. HasVolumeChanged compares the descriptor the poll started with against the one it
 * found, and when the raw strings differ it decodes both and compares their parts.
 * CopyFromMemoryResult builds a result from a memory poll outcome and marks the volume found only
 * on success.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Logging;
using ValteMex.Orion.Core.Pollers.Memory;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Volumes.Results
{
	[Serializable]
	[DataContract(Namespace = "http://schemas.valtemex.com/2008/Orion", Name = "VolumeWmiDetailsResult")]
	public class VolumeWmiDetailsResult : VolumeDetailsResultBase
	{
	    protected static readonly Log log = new Log();

		[DataMember]
		public string DeviceId { get; set; }
		[DataMember]
		public string DiskSerialNumber { get; set; }
		[DataMember]
		public string InterfaceType { get; set; }
		[DataMember]
		public int? SCSITargetId { get; set; }
		[DataMember]
		public int? SCSILunId { get; set; }
		[DataMember]
		public int? SCSIPortId { get; set; }
		[DataMember]
		public string SCSIControllerId { get; set; }
		[DataMember]
		public int? SCSIPortOffset { get; set; }
		/// <summary>
		/// Has no DataMember attribute, so data contract serialization does not carry it.
		/// </summary>
		public string DiskDriveDeviceId { get; set; }

	    public bool HasVolumeChanged()
	    {
	        log.DebugFormat("Wmi HasVolumeChanged OldDescriptor:{0},NewVolumeDescriptor:{1}", VolumeDescriptor, NewVolumeDescriptor);

            // Equal strings, including two nulls, end here with false; otherwise the decoding
            // below decides.
            bool retVal = !string.Equals(VolumeDescriptor, NewVolumeDescriptor);
	        if (retVal)
	        {
	            try
	            {
	                // When either descriptor is null or empty, the difference in the strings alone
	                // counts as a change.
	                if (!string.IsNullOrEmpty(VolumeDescriptor) && !string.IsNullOrEmpty(NewVolumeDescriptor))
	                {
	                    WmiVolumeIdentifier oldVolumeIdentifier = WmiVolumeIdentifier.From(VolumeDescriptor);
	                    WmiVolumeIdentifier newVolumeIdentifier = WmiVolumeIdentifier.From(NewVolumeDescriptor);

                        // Both identifiers are built without a volume type, so only caption, name
                        // and serial are compared, ignoring case; decoded parts that differ only
                        // in letter case count as unchanged.
                        retVal = !oldVolumeIdentifier.Equals(newVolumeIdentifier);
                    }
	            }
	            catch (Exception exception)
	            {
	                // A decode failure is logged and retVal stays true, so an unreadable
	                // descriptor counts as a change.
	                log.ErrorFormat("Error Decoding Volume Descriptors OldDescriptor:{0},NewVolumeDescriptor:{1} exception:{2}", VolumeDescriptor, NewVolumeDescriptor, exception.ToString());
	            }
	        }
	        return retVal;
	    }

		public static VolumeWmiDetailsResult CopyFromMemoryResult(string volumeDescriptor, string volumeType, BasicMemoryResult memResult)
		{
			// Both descriptors get the same value, so HasVolumeChanged on this result returns
			// false.
			var result = new VolumeWmiDetailsResult() {
				NewVolumeDescriptor = volumeDescriptor,
				VolumeDescriptor = volumeDescriptor,
				VolumeType = volumeType,
				Outcome = memResult.Outcome,
				Error = memResult.Error
			};
			if (result.Outcome == ResultState.Success) {
				result.VolumeFound = true;
			}
			return result;
		}
		public override string ToString()
		{
			var volumeDetails = base.ToString();
			return string.Format("DeviceId:{0},DiskSerialNumber:{1},InterfaceType:{2},SCSITargetId:{3},SCSIPortId:{4},SCSILunId:{5},SCSIControllerId:{6},SCSIPortOffset:{7},{8}",
				DeviceId, DiskSerialNumber, InterfaceType, SCSITargetId, SCSIPortId, SCSILunId, SCSIControllerId, SCSIPortOffset, volumeDetails);
		}
	}
}
