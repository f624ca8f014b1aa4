/*
 * Carries the identity of one virtual machine configuration sample by pairing the machine ID with
 * the sample time. Equals is not overridden, so two keys holding the same values still compare by
 * reference.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models
{
    [Serializable]
    [DataContract(Name = "VMConfigDataKey", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
    public class VMConfigDataKey
    {
        [DataMember]
        public int VirtualMachineID { get; set; }

        [DataMember]
        public DateTime SampleTime { get; set; }

        public VMConfigDataKey(int virtualMachineID, DateTime sampleTime)
        {
            VirtualMachineID = virtualMachineID;
            SampleTime = sampleTime;
        }
    }
}
