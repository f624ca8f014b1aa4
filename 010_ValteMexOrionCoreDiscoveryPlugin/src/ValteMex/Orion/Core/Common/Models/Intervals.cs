namespace ValteMex.Orion.Core.Common.Models
{
    /// <summary>
    /// Default polling intervals of new nodes and volumes: poll intervals in seconds, statistics
    /// and topology intervals in minutes.
    /// </summary>
    public class Intervals
    {
        public int RediscoveryInterval { get; set; }
        public int NodePollInterval { get; set; }
        public int NodeStatPollInterval { get; set; }
        public int NodeTopologyPollInterval { get; set; }
        public int VolumePollInterval { get; set; }
        public int VolumeStatPollInterval { get; set; }
    }
}
