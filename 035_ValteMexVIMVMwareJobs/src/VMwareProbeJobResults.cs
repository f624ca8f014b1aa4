/*
 * Collects the probe job's output by splitting nodes into VMware nodes and unsuccessful ones, plus
 * the edit flag copied from the description.
 */
using System.Collections.Generic;
using ValteMex.VIM.Common;

namespace ValteMex.VIM.VMware.Jobs
{
    public class VMwareProbeJobResults: VimJobResults
    {
        public List<VMwareNodeInfo> VMwareNodes = new List<VMwareNodeInfo>();
        public List<UnsuccessfulProbeInfo> UnsuccessfulNodes = new List<UnsuccessfulProbeInfo>();
        public bool EditNodes { get; set; }
    }
}
