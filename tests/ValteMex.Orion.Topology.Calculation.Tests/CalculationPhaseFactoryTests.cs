/*
 * Checks that CalculationPhaseFactory turns a calculation configuration and data-driven logging
 * XML into ordered topology phases and duplicate detectors. The shipped configuration is expected
 * to give seven named phases, each with a fixed count of link providers, plus three deduplicators.
 * Logging sections present in the XML are enabled and absent ones are disabled. An unknown filter
 * name makes phase building throw. Malformed logging XML instead falls back to disabled logging.
 */
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Topology.Calculation.Models;
using ValteMex.Orion.Topology.Framework.Actions.DuplicateDetectors;
using ValteMex.Orion.Topology.Framework.Engine;
using Xunit;

namespace ValteMex.Orion.Topology.Calculation.Tests
{
    public class CalculationPhaseFactoryTests
    {
        /// <summary>
        /// A fresh collections store is made on every call, so phases and deduplicators in one test
        /// come from separate factories and share no state.
        /// </summary>
        private static CalculationPhaseFactory Factory(CalculationConfiguration config, string loggingXml)
        {
            var collections = new CalculationCollectionsStore();
            return new CalculationPhaseFactory(config, new TopologyLoggingConfiguration { DataDrivenLoggingConfigurationXml = loggingXml }, collections, NodeFactory.Create());
        }

        [Fact]
        public void PhasesAndDeduplicatorsAreBuiltFromTheirNamesInOrder()
        {
            var config = Network.LoadShippedConfiguration();
            // Only the AddedNode section is configured: all nodes, and features filtered by the
            // parameter list "1;6".
            var loggingXml = "<Logging><AddedNode><Node><filter factory='LogNodeFilters' filter='AllNodes' parameters='' /></Node>" +
                             "<Feature><filter factory='LogNodeFilters' filter='SelectedFeatures' parameters='1;6' /></Feature></AddedNode></Logging>";

            var phases = Factory(config, loggingXml).GetTopologyPhases().ToList();
            var deduplicators = Factory(config, loggingXml).GetDeduplicators().ToList();

            Assert.Equal(new[] { "Init", "Layer2", "Layer2CAM", "Layer3", "Layer3Subnets", "Virtualization", "VirtualNodes" }, phases.Select(it => it.Name).ToArray());
            // Order is the phase's position in the configuration, counted from 0.
            Assert.Equal(Enumerable.Range(0, 7).ToArray(), phases.Select(it => it.Order).ToArray());
            // The counts are link providers per phase, in the order of the phase names above.
            Assert.Equal(new[] { 1, 2, 1, 1, 1, 1, 2 }, phases.Select(it => it.DirectLinkProviders.Count()).ToArray());
            // Index 2 is Layer2CAM, the phase whose filter list the shipped file fills.
            Assert.Equal(7, phases[2].NewLinkFilters.Count());
            Assert.IsType<IpAddressNodeIdDuplicateDetector>(deduplicators[0]);
            Assert.IsType<SysnameNodeIdDuplicateDetector>(deduplicators[1]);
            Assert.Equal(3, deduplicators.Count);

            var addedNode = phases[0].LoggingConfiguration.AddedNode;
            Assert.True(addedNode.IsEnabled);
            // GeneratingLinks has no element in the XML, so it stays disabled while AddedNode is
            // enabled.
            Assert.False(phases[0].LoggingConfiguration.GeneratingLinks.IsEnabled);
        }

        [Fact]
        public void BrokenLoggingXmlFallsBackAndUnknownFilterStopsPhaseBuilding()
        {
            var config = new CalculationConfiguration();
            config.PhaseConfigurations.Add(new PhaseConfiguration { Name = "Layer2CAM", Filters = new List<string> { "NoSuchFilter" } });

            // GetTopologyPhases itself throws on "NoSuchFilter", before any result is enumerated.
            Assert.ThrowsAny<System.Exception>(() => Factory(config, "<not xml").GetTopologyPhases());

            // With a known filter name the same malformed XML no longer throws, so the earlier
            // failure came from the filter lookup.
            config.PhaseConfigurations[0].Filters = new List<string> { KnownTopologyFilters.LowestId };
            var phase = Assert.Single(Factory(config, "<not xml").GetTopologyPhases());
            // The unparsable XML leaves every logging section at its disabled default.
            Assert.False(phase.LoggingConfiguration.AddedNode.IsEnabled);
            Assert.Single(phase.NewLinkFilters);
        }
    }
}
