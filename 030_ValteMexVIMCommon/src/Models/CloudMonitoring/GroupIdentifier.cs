/*
 * Serializable pair of a group's ID and its name, in the shared virtualization data-contract
 * namespace.
 */
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models.CloudMonitoring
{
    [System.Serializable]
    [DataContract(Name = "GroupIdentifier", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
    public class GroupIdentifier
    {
        [DataMember]
        public string GroupId { get; set; }

        [DataMember]
        public string GroupName { get; set; }
    }
}
