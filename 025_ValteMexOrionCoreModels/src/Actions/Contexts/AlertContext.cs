/*
 * Names an alert and its creator for action contexts. ToString gives "AlertName: ..., CreatedBy:
 * ...", with nulls printed as empty text.
 */
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.Actions.Contexts
{
    [DataContract(Name = "AlertContext", Namespace = "http://schemas.vendor.example/2008/Orion")]
    public class AlertContext
    {
        [DataMember]
        public string AlertName { get; set; }

        [DataMember]
        public string CreatedBy { get; set; }

        public override string ToString()
        {
            return string.Format("AlertName: {0}, CreatedBy: {1}", AlertName, CreatedBy);
        }
    }
}
