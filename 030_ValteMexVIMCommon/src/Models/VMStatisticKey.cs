/*
 * Identifies a virtual machine statistics sample by machine ID and sample time, both serialized as
 * data members. The only constructor takes both values, so every instance created in code starts
 * with both parts set.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models
{
    [Serializable]
    [DataContract(Name = "VMStatisticKey", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
	public class VMStatisticKey
	{
        public VMStatisticKey(int virtualMachineID, DateTime sampleTime)
        {
            this.VirtualMachineID = virtualMachineID;
            this.SampleTime = sampleTime;
        }

        [DataMember]
        public int VirtualMachineID
        {
            get;
            set;
        }

        [DataMember]
        public DateTime SampleTime
        {
            get;
            set;
        }
	}
}
