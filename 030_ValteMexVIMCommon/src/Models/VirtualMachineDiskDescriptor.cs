/*
 * Describes one virtual machine disk by datastore, disk ID, path, file name and optional device
 * key, and can copy itself through ICloneable.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models
{
    [Serializable]
    [DataContract(Namespace = DomainModelNamespace.Namespace)]
    public class VirtualMachineDiskDescriptor : ICloneable 
    {
		[DataMember]
		public int DataStoreID { get; set; }

		[DataMember]
		public int VirtualMachineDiskID { get; set; }

		[DataMember]
		public string Path { get; set; }

		[DataMember]
		public string FileName { get; set; }

		[DataMember]
	    public int? DeviceKey { get; set; }

        /// <summary>
        /// Builds a new instance with every property copied; the strings are immutable, so the copy
        /// shares nothing that can change. Callers must cast the object result.
        /// </summary>
        public object Clone()
        {
            return new VirtualMachineDiskDescriptor()
            {
                DataStoreID = this.DataStoreID,
                VirtualMachineDiskID = this.VirtualMachineDiskID,
                Path = this.Path,
                FileName = this.FileName,
                DeviceKey = this.DeviceKey
            };
        }
	}
}
