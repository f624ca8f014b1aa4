/*
 * Holds a host's IfinOctetsTotal and IfoutOctetsTotal values for one sample time and returns
 * HostID as its IGetIdentifier<int> key. Neither constructor sets the totals, so they start null
 * and stay distinct from zero.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.VIM.Common.Models
{
    [Serializable]
    [DataContract(Name = "VMHostScratch", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
    public class VMHostScratch : IGetIdentifier<int>
    {
        [DataMember]
        public int HostID { get; set; }

        [DataMember]
        public DateTime SampleTime { get; set; }

        [DataMember]
        public float? IfinOctetsTotal { get; set; }

        [DataMember]
        public float? IfoutOctetsTotal { get; set; }

        #region Members of IGetIdentifier<int>
        public int ID
        {
            get { return HostID; }
        }
        #endregion

        public VMHostScratch()
        { }

        public VMHostScratch(int hostId, DateTime sampleTime)
        {
            HostID = hostId;
            SampleTime = sampleTime;
        }
    }

    /// <summary>
    /// This collection's contract namespace differs from its element's. Both namespaces form part
    /// of the serialized names.
    /// </summary>
    [Serializable]
    [DataContract(Name = "VMHostScratches", Namespace = "http://schemas.valtemex.com/2008/Core")]
    public class VMHostScratches : Collection<int, VMHostScratch>
    { }
}
