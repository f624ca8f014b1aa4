/*
 * Serialized polled status for a node. The helper sets it to Up when a probe answers and Down when
 * it does not.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Pollers.Node.ResponseTime.Results
{
    [DataContract(Name = "NodeStatusResult", Namespace = ValteMex.Orion.Pollers.Framework.PollerSettingsBase.XmlNamespace)]
    [Serializable]
    public class NodeStatusResult
    {
        [DataMember]
        public NodePolledStatusEnum PolledStatus { get; set; }

        public override string ToString()
        {
            return string.Format("PolledStatus: {0}", PolledStatus);
        }
    }
}
