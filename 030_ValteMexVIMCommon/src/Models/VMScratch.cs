/*
 * Holds CPU and transfer figures for one virtual machine sample and returns the machine ID as its
 * IGetIdentifier<int> key. SampleTime is nullable: the parameterless constructor leaves it unset,
 * and the two-argument one always sets it. CpuUtil, KbTx and KbRx start null under either
 * constructor.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.VIM.Common.Models
{
    [Serializable]
    [DataContract(Name = "VMScratch", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
    public class VMScratch : IGetIdentifier<int>
    {
        [DataMember]
        public int VirtualMachineID { get; set; }

        [DataMember]
        public DateTime? SampleTime { get; set; }

        [DataMember]
        public float? CpuUtil { get; set; }

        [DataMember]
        public float? KbTx { get; set; }

        [DataMember]
        public float? KbRx { get; set; }

        #region Members of IGetIdentifier<int>
        public int ID
        {
            get { return VirtualMachineID; }
        }
        #endregion

        public VMScratch()
        { }

        public VMScratch(int virtualMachineID, DateTime sampleTime)
        {
            VirtualMachineID = virtualMachineID;
            SampleTime = sampleTime;
        }
    }

    [Serializable]
    [DataContract(Name = "VMScratches", Namespace = "http://schemas.valtemex.com/2008/Core")]
    public class VMScratches : Collection<int, VMScratch>
    {
    }
}
