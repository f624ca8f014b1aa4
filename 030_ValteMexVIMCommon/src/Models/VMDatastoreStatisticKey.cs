/*
 * Identifies one datastore statistic sample for a virtual machine by machine ID, datastore ID and
 * sample time. Equals is not overridden, so keys with identical values are still distinct by
 * reference.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models
{
    [Serializable]
    [DataContract(Name = "VMDatastoreStatisticKey", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
    public class VMDatastoreStatisticKey
    {
        [DataMember]
        public int VirtualMachineID { get; set; }

        [DataMember]
        public int DataStoreID { get; set; }

        [DataMember]
        public DateTime SampleTime { get; set; }

        public VMDatastoreStatisticKey(int virtualMachineID, int datastoreID, DateTime sampleTime)
        {
            VirtualMachineID = virtualMachineID;
            DataStoreID = datastoreID;
            SampleTime = sampleTime;
        }
    }
}
