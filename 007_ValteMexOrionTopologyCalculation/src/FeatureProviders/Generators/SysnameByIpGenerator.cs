/*
 * Builds the system name provider keyed by IP from two joined sources. The first is the system
 * name each device reports about itself in its Mib2Info data. The second is the remote system name
 * and remote IP address of each LLDP neighbour entry.
 */
using System.Linq;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;
using ValteMex.Orion.Topology.Calculation.Models;
using ValteMex.Orion.Topology.Framework.Actions.FeatureProviders;

namespace ValteMex.Orion.Topology.Calculation.FeatureProviders.Generators
{
    internal class SysnameByIpGenerator : IFeatureProviderGenerator
    {
        public IFeatureProvider Generate(ICollectionsStore collections, CalculationConfiguration config)
        {
            CalculationHelper helper = new CalculationHelper();
            // Both projections produce the same anonymous shape with IP and Sysname strings, so
            // JoinSequences can take them together. Conversion to keys and values happens
            // afterwards, in the selectors.
            var data = helper.JoinSequences(
                collections.GetCalculationData<Mib2Info>()
                           .Select(it => new { IP = it.IPAddress, Sysname = it.SysName }),

                collections.GetCalculationData<LldpInfo>()
                           .SelectMany(it => it.Entries)
                           .Select(entry => new { IP = entry.RemoteIpAddress, Sysname = entry.RemoteSystemName }));

            return SysNameFeatureProvider.CreateByIpAddress(
                    data,
                    it => helper.CreateIP(it.IP),
                    it => helper.CreateSysname(it.Sysname));
        }

        public string Description => KnownFeatureProviders.SysNameFeatureProvider;
    }
}
