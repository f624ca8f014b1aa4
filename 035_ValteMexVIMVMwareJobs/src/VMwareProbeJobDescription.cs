/*
 * Describes one probe run, deserialized from the job's detail configuration: the timeout passed to
 * each probe, whether to attempt login, the edit flag, the nodes to probe and the service URI
 * templates.
 */
using System.Collections.Generic;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.VIM.Common.Models;

namespace ValteMex.VIM.VMware.Jobs
{
    public class VMwareProbeJobDescription
    {
        public int Timeout { get; set; }

        public bool TryLogin { get; set; }

        public bool EditNodes { get; set; }

        public List<NodeDescription> Nodes { get; set; }

        public List<ServiceURI> Services { get; set; }
    }
}
