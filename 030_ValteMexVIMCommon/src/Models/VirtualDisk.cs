/*
 * Describes a virtual disk's file, controller placement, capacity, data store and mapping details
 * as a serializable contract. It also derives a single mapping ID from whichever location fields
 * are present.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models
{
	[DataContract(Namespace = Constants.DataContractNamespace)]
	[Serializable]
	public class VirtualDisk
	{
		[DataMember]
		public string FileName { get; set; }
		
		[DataMember]
		public int? Key { get; set; }

		[DataMember]
		public string Label { get; set; }

        [DataMember]
        public long? Capacity { get; set; }
        
        [DataMember]
        public string DataStoreIdentifier { get; set; }
        
        [DataMember]
        public int? ControllerBusNumber { get; set; }

		[DataMember]
		public string ControllerGuestGuid { get; set; }

		[DataMember]
		public string ControllerType { get; set; }

		[DataMember]
		public int? DiskUnitNumber { get; set; }

		[DataMember]
		public string SerialUuid { get; set; }

		/// <summary>
		/// Not a data member. The checks run in order: FileName wins outright; otherwise a bus
		/// number gives "IDE.&lt;bus&gt;:&lt;unit&gt;"; otherwise a guest GUID gives
		/// "SCSI.&lt;guid&gt;:&lt;unit&gt;"; otherwise the result is "UNKNOWN". A missing unit
		/// becomes "UNKNOWN_DUN", so bus 1 with no unit yields "IDE.1:UNKNOWN_DUN". A disk that has
		/// both a bus number and a GUID takes the IDE form.
		/// </summary>
		public string MappingID
		{
			get
			{
				if (FileName != null)
				{
					return FileName;
				}

				if (ControllerBusNumber != null)
				{
					return "IDE." + ControllerBusNumber + ":" + (DiskUnitNumber != null ? DiskUnitNumber.Value.ToString() : "UNKNOWN_DUN");
				}

				if (ControllerGuestGuid != null)
				{
					return "SCSI." + ControllerGuestGuid + ":" + (DiskUnitNumber != null ? DiskUnitNumber.Value.ToString() : "UNKNOWN_DUN");
				}

				return "UNKNOWN";
			}
		}
		

		[DataMember]
		public bool? RawMapping { get; set; }

		[DataMember]
		public string LunIdentifier { get; set; }
		
		[DataMember]
		public bool? ThinProvisioned { get; set; }
	}
}
