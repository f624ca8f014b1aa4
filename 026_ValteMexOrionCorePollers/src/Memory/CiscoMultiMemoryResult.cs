/*
 * Adds a list of per-stack-member memory results to the Cisco memory result, serialized as its own
 * data member. ToString appends each member's text after the base text.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;

namespace ValteMex.Orion.Core.Pollers.Memory
{
    [DataContract(Name = "CiscoMultiMemoryResult", Namespace = ValteMex.Orion.Pollers.Framework.PollerSettingsBase.XmlNamespace)]
    [Serializable]
    public class CiscoMultiMemoryResult : CiscoMemoryResult
    {
        [DataMember]
        public List<CiscoMemoryStackMemberResult> StackMemberMemory { get; set; }

        public override string ToString()
        {
            string parentstring = base.ToString();
            StringBuilder stackmemberstring = new StringBuilder();
            // A null list is skipped, so the StackMembers section is then just empty.
            if (StackMemberMemory != null)
            {
                foreach (CiscoMemoryStackMemberResult cmsm in StackMemberMemory)
                {
                    // Each member takes its own CRLF-terminated line, and its text comes from that
                    // member's own ToString.
                    stackmemberstring.AppendFormat("stackmembermemory.{0}\r\n", cmsm);
                }
            }
            return string.Format("{0},StackMembers:{1} ", parentstring, stackmemberstring);
        }
    }
}
