/*
 * Exports the CPU-and-memory technology as an ITechnology for MEF composition. It is parented to
 * DiscoveredNode and uses the same icon as DiscoveredCpuAndMemory.
 */
using System.ComponentModel.Composition;
using ValteMex.Orion.Core.Models.Interfaces;

namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
    [Export(typeof(ITechnology))]
    public class TechnologyCpuAndMemory : TechnologyBase<DiscoveredNode>
    {
        public override string TechnologyID
        {
            get { return "Node.CpuAndMemory"; }
        }


        public override string DisplayName
        {
            get { return Strings.Resources.LIBCODE_TM0_18; }
        }

        public override string Icon
        {
            get { return "/NetPerfmon/images/Volumes/RAM.gif"; }
        }
    }
}
