/*
 * Serializable capacity, free space and mount point of one volume. Both sizes are nullable, so an
 * unknown size stays distinct from zero.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models
{
    [Serializable]
    [DataContract(Name = "Volume", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
    public class Volume
    {
        [DataMember]
        public long? Capacity { get; set; }

        [DataMember]
        public long? FreeSpace { get; set; }

        [DataMember]
        public string MountPoint { get; set; }
    }
}
