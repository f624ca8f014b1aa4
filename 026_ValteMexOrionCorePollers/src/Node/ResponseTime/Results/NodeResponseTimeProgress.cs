/*
 * Progress report sent during fast polling. It carries the polled-data flags, a UTC observation
 * time, and a counter that starts at 1 and rises by one with each unanswered retry.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Pollers.Node.ResponseTime.Settings;
using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.Orion.Core.Pollers.Node.ResponseTime.Results
{
    [DataContract(Name = "NodeResponseTimeProgress", Namespace = ValteMex.Orion.Pollers.Framework.PollerSettingsBase.XmlNamespace)]
    [Serializable]
    public class NodeResponseTimeProgress : PollerResultBase
    {
        [DataMember]
        public PolledDataFlags PolledData { get; set; }
        [DataMember]
        public DateTime ObservationTime { get; set; }
        [DataMember]
        public long ProgressCounter { get; set; }

        /// <summary>
        /// Appends the three fields to the base text.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}, PolledData: {1}, ObservationTime: {2}, ProgressCounter: {3}", base.ToString(), PolledData, ObservationTime, ProgressCounter);
        }
    }
}
