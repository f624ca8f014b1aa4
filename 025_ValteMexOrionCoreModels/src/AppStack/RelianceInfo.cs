/*
 * One reliance record: a required Id and a required list of integer neighbor ids, both of which
 * must be present when deserializing.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.AppStack
{
    [DataContract(Name = "RelianceInfo", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class RelianceInfo
    {
        [DataMember(Name = "Id", IsRequired = true, Order = 1)]
        public int Id { get; set; }

        [DataMember(Name = "Neighbors", IsRequired = true, Order = 2)]
        public List<int> Neighbors { get; set; }

    }
}
