/*
 * Pairs a virtual machine ID with a sample time stamp to identify one statistics record. It does
 * not override equality, so two keys with equal values still compare unequal.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models
{
    [Serializable]
    [DataContract(Namespace = DomainModelNamespace.Namespace)]
    public class CloudInstanceStatisticsKey
    {
        [DataMember]
        public int VirtualMachineID { get; set; }

        [DataMember]
        public DateTime TimeStamp { get; set; }

        public CloudInstanceStatisticsKey(int virtualMachineId, DateTime timeStamp)
        {
            VirtualMachineID = virtualMachineId;
            TimeStamp = timeStamp;
        }
    }
}
