/*
 * Data contract for a query category with its id and its issue and non-issue limits, all required
 * on the wire.
 */
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.AppStack
{
    [DataContract(Name = "UiQueryCategory", Namespace = "http://schemas.valtemex.com/2014/Orion/Appstack", IsReference = false)]
    public class UiQueryCategory
    {
        [DataMember(Name = "Id", IsRequired = true, Order = 1)]
        public string Id { get; set; }

        [DataMember(Name = "IssueLimit", IsRequired = true, Order = 2)]
        public int IssueLimit { get; set; }

        [DataMember(Name = "NonIssueLimit", IsRequired = true, Order = 3)]
        public int NonIssueLimit { get; set; }

        /// <summary>
        /// UiOrder and CategoryDisplayToken are not serialized, so after deserialization they are 0
        /// and null until set locally.
        /// </summary>
        [IgnoreDataMember]
        public int UiOrder { get; set; }

        [IgnoreDataMember]
        public string CategoryDisplayToken { get; set; }
    }
}
