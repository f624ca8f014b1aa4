/*
 * Outcome of one action run. ToString shows only status and error message; a null message prints
 * as empty text, and ActionTitle is left out.
 */
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.Actions
{
    [DataContract(Name = "ActionResult")]
    public sealed class ActionResult
    {
        [DataMember]
        public ActionStatus Status { get; set; }

        [DataMember]
        public string ErrorMessage { get; set; }

        [DataMember]
        public string ActionTitle { get; set; }

        public override string ToString()
        {
            return string.Format("Status: {0}, Error message: {1}", Status, ErrorMessage);
        }
    }
}
