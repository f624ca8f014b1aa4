/*
 * Holds the address, node id, status text and credential ids for a probed node that the probe job
 * did not report as a VMware node.
 */
using System.Collections.Generic;

namespace ValteMex.VIM.VMware.Jobs
{
    public class UnsuccessfulProbeInfo
    {
        /// <summary>
        /// Starts as an empty list, so a reader sees null only if a caller assigns null through the
        /// setter.
        /// </summary>
        private List<long> usedCredentialsIds = new List<long>();

        public string IPAddress { get; set; }

        public int NodeId { get; set; }

        public string Status { get; set; }

        public List<long> UsedCredentialsIds
        {
            get { return usedCredentialsIds; }
            set { usedCredentialsIds = value; }
        }
    }
}
