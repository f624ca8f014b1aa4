/*
 * Serialized response time in whole milliseconds. The helper stores -1 here when the node did not
 * answer.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Pollers.Node.ResponseTime.Results
{
    [DataContract(Name = "NodeResponseTimeResult", Namespace = ValteMex.Orion.Pollers.Framework.PollerSettingsBase.XmlNamespace)]
    [Serializable]
    public class NodeResponseTimeResult
    {
        [DataMember]
        public int ResponseTimeMilliseconds { get; set; }

        public override string ToString()
        {
            return string.Format("ResponseTimeMilliseconds: {0}", ResponseTimeMilliseconds);
        }
    }
}
