/*
 * Builds the ordered list of topology phases that a calculation runs, and the duplicate detectors,
 * from the calculation configuration. GetTopologyPhases turns the data-driven logging XML into one
 * logging configuration that every phase shares, and falls back to a default one if that fails. It
 * then walks the phase configurations in order. For each phase it resolves link mapper names, link
 * provider names and filter names through singleton factories and attaches the generated objects
 * to that phase. The static helpers turn named sections of the logging XML into logging filters,
 * and any missing section or build failure gives a disabled filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ValteMex.Logging;
using ValteMex.Orion.Topology.Calculation.LinkProviders.Generators;
using ValteMex.Orion.Topology.Calculation.Models;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Logging;

namespace ValteMex.Orion.Topology.Calculation
{
    public partial class CalculationPhaseFactory
    {
        /// <summary>
        /// Supplies the phase configurations, whose list order becomes the phase order, and the
        /// deduplicator names.
        /// </summary>
        private readonly CalculationConfiguration config;
        /// <summary>
        /// Holds the raw logging XML string that GetTopologyPhases parses on every call.
        /// </summary>
        private readonly TopologyLoggingConfiguration loggingConfiguration;
        /// <summary>
        /// Passed, together with nodeFactory, to the generators of link providers and link mappers;
        /// filter generators get only nodeFactory.
        /// </summary>
        private readonly ICollectionsStore collections;
        private readonly INodeFactory nodeFactory;

        /// <summary>
        /// Stores the references without checking them, so a null argument only fails later, when a
        /// method uses it.
        /// </summary>
        public CalculationPhaseFactory(CalculationConfiguration config, TopologyLoggingConfiguration loggingConfiguration, CalculationCollectionsStore dataCollections, INodeFactory factory)
        {
            this.config = config;
            this.loggingConfiguration = loggingConfiguration;
            this.collections = dataCollections;
            this.nodeFactory = factory;
        }

        public IEnumerable<TopologyPhase> GetTopologyPhases()
        {
            LoggingConfiguration loggingCfg;

            // The try covers both the parse and the conversion. Malformed XML, a null string
            // (XDocument.Parse throws on null) or a failure inside GenerateLoggingConfiguration
            // all end in the default configuration rather than an exception.
            try
            {
                XDocument logConfigurationXml = XDocument.Parse(loggingConfiguration.DataDrivenLoggingConfigurationXml);
                loggingCfg = GenerateLoggingConfiguration(logConfigurationXml);
            }
            catch (Exception ex)
            {
                log.Error("Error while parsing XML with logging configuration. Using default one.", ex);
                loggingCfg = new LoggingConfiguration();
            }

            var phases = new List<TopologyPhase>();

            // The loop index is passed as the phase index, so a configuration listing "Layer2" and
            // then "Layer3" yields phases 0 and 1 in that order.
            for (int index = 0; index < config.PhaseConfigurations.Count; index++)
            {
                TopologyPhase phase = TopologyPhase.Create(config.PhaseConfigurations[index].Name, index, loggingCfg);
                // Link providers are attached first, then link filters, then node acceptors, all
                // to the phase created just above.
                GenerateLinkProviders(phase, config.PhaseConfigurations[index]);
                GenerateLinkFilters(phase, config.PhaseConfigurations[index]);
                GenerateNodeAcceptors(phase, config.PhaseConfigurations[index]);
                phases.Add(phase);
            }

            return phases;
        }

        private void GenerateLinkFilters(TopologyPhase phase, PhaseConfiguration phaseConfiguration)
        {
            foreach (var filter in phaseConfiguration.Filters)
            {
                // Each filter name goes through FiltersFactory to a generator, and the generator's
                // output is added to the phase in the same order as the configured names.
                phase.AddNewLinkFilter(FiltersFactory.GetInstance().Create(filter).Generate(nodeFactory));
            }
        }

        private List<ILinkMapper> CreateLinkMappers(PhaseConfiguration phaseConfiguration)
        {
            List<ILinkMapper> linkMappers = new List<ILinkMapper>();
            // Maps each configured mapper name to a generated mapper and drops any generator
            // result that is null. If none remain, the list is empty and providers receive no
            // mappers.
            linkMappers.AddRange(phaseConfiguration.LinkMappers.Select((Func<string, ILinkMapper>) (linkMapper => this.CreateLinkMappers(linkMapper))).Where<ILinkMapper>((Func<ILinkMapper, bool>) (mapper => mapper != null)));
            return linkMappers;
        }

        private void GenerateLinkProviders(TopologyPhase phase, PhaseConfiguration phaseConfiguration)
        {
            // The mappers are built once per phase, and that same list is handed to every link
            // provider generator of the phase.
            List<ILinkMapper> mappers = this.CreateLinkMappers(phaseConfiguration);
            this.CreateLinkProviders(phase, phaseConfiguration, mappers);
        }

        private void GenerateNodeAcceptors(TopologyPhase phase, PhaseConfiguration phaseConfiguration)
        {
        }

        private void CreateLinkProviders(TopologyPhase phase, PhaseConfiguration phaseConfiguration, List<ILinkMapper> allMappers)
        {
            var factory = LinkProvidersFactory.GetInstance();
            foreach (var linkProvider in phaseConfiguration.LinkProviders)
            {
                ILinkProvidersGenerator generator = factory.Create(linkProvider);
                // Each provider name yields one generator, and what that generator returns is
                // added to the phase as direct link providers.
                phase.AddDirectLinkProviders(generator.Generate(collections, nodeFactory, allMappers));
            }
        }

        /// <summary>
        /// This overload handles one mapper name; the list-building overload above calls it once
        /// per configured name.
        /// </summary>
        private ILinkMapper CreateLinkMappers(string linkMapper)
        {
            var factory = LinkMappersFactory.GetInstance().Create(linkMapper);
            return factory.Generate(collections,nodeFactory);
        }

        /// <summary>
        /// ToList builds the detectors right away, in the order of config.Deduplicators, and each
        /// call creates new instances.
        /// </summary>
        public IEnumerable<IDuplicateDetector> GetDeduplicators()
        {
            return config.Deduplicators.Select((Func<string, IDuplicateDetector>) (deduplicator => DeduplicatorsFactory.GetInstance().Create(deduplicator).Generate())).ToList<IDuplicateDetector>();
        }

        /// <summary>
        /// A single static logger, shared by the instance methods and the static filter helpers.
        /// </summary>
        private static readonly Log log = new Log();

        /// <summary>
        /// Reads the "AddedNode" section. If it is missing, a warning is logged and a disabled
        /// filter is returned; any exception while building filters from its Node and Feature
        /// children is logged as an error and also gives a disabled filter.
        /// </summary>
        private static LoggingFilter GenerateLoggingConfigurationForAddingNodes(XDocument loggingCfg,
            LoggingConfiguration logCfg, LogFilterManager filterManager)
        {
            var networkElement = loggingCfg.Root.Element("AddedNode");

            if (networkElement == null)
            {
                log.Warn("No configuration for AddedNode data-driven logging found. Using default one.");
                return LoggingFilter.CreateDisabled();
            }

            try
            {
                var networkFilter = LogFilterBuilderFromXml.CreateForNode(filterManager, networkElement.Element("Node"));
                var featureFilter = LogFilterBuilderFromXml.CreateForFeature(filterManager,
                    networkElement.Element("Feature"));
                return LoggingFilter.Create(networkFilter, featureFilter);
            }
            catch (Exception e)
            {
                log.Error("Error while generating filter for AddedNode.", e);
                return LoggingFilter.CreateDisabled();
            }
        }

        /// <summary>
        /// Follows the same pattern as the AddedNode helper, but reads the "AddingFeatures"
        /// section.
        /// </summary>
        private static LoggingFilter GenerateLoggingConfigurationForAddingFeatures(XDocument loggingCfg,
            LoggingConfiguration logCfg, LogFilterManager filterManager)
        {
            var networkElement = loggingCfg.Root.Element("AddingFeatures");

            if (networkElement == null)
            {
                log.Warn("No configuration for AddingFeatures data-driven logging found. Using default one.");
                return LoggingFilter.CreateDisabled();
            }

            try
            {
                var networkFilter = LogFilterBuilderFromXml.CreateForNode(filterManager, networkElement.Element("Node"));
                var featureFilter = LogFilterBuilderFromXml.CreateForFeature(filterManager,
                    networkElement.Element("Feature"));
                return LoggingFilter.Create(networkFilter, featureFilter);
            }
            catch (Exception e)
            {
                log.Error("Error while generating filter for AddingFeatures.", e);
                return LoggingFilter.CreateDisabled();
            }
        }

        /// <summary>
        /// Reads the "GeneratingLinks" section and builds a node filter and a link filter from its
        /// Node and Link children.
        /// </summary>
        private static LoggingFilter GenerateLoggingConfigurationForLinksGenerating(XDocument loggingCfg,
            LoggingConfiguration logCfg, LogFilterManager filterManager)
        {
            var networkElement = loggingCfg.Root.Element("GeneratingLinks");

            if (networkElement == null)
            {
                log.Warn("No configuration for GeneratingLinks data-driven logging found. Using default one.");
                return LoggingFilter.CreateDisabled();
            }

            try
            {
                var nodeFilter = LogFilterBuilderFromXml.CreateForNode(filterManager, networkElement.Element("Node"));
                var linkFilter = LogFilterBuilderFromXml.CreateForLink(filterManager, networkElement.Element("Link"));
                // Null fills the feature position, because this section has no feature filter.
                return LoggingFilter.Create(nodeFilter, null, linkFilter);
            }
            catch (Exception e)
            {
                log.Error("Error while generating filter for GeneratingLinks.", e);
                return LoggingFilter.CreateDisabled();
            }
        }

        /// <summary>
        /// Returns the links-filtering variant and builds two separate node filters, one for the
        /// link's start node and one for its end node, plus a link filter.
        /// </summary>
        private static LoggingFilterLinksFiltering GenerateLoggingConfigurationForLinksFiltering(XDocument loggingCfg,
            LoggingConfiguration logCfg, LogFilterManager filterManager)
        {
            var networkElement = loggingCfg.Root.Element("LinksFiltering");
            if (networkElement == null)
            {
                log.Warn("No configuration for LinksFiltering data-driven logging found. Using default one.");
                return LoggingFilterLinksFiltering.CreateDisabled();
            }

            try
            {
                var networkFilter1 =
                    LogFilterBuilderFromXml.CreateForNode(filterManager, networkElement.Element("StartNode"));
                var networkFilter2 =
                    LogFilterBuilderFromXml.CreateForNode(filterManager, networkElement.Element("EndNode"));
                var linkFilter = LogFilterBuilderFromXml.CreateForLink(filterManager, networkElement.Element("Link"));
                return LoggingFilterLinksFiltering.Create(networkFilter1, networkFilter2, linkFilter);
            }
            catch (Exception e)
            {
                log.Error("Error while generating filter for LinksFiltering.", e);
                return LoggingFilterLinksFiltering.CreateDisabled();
            }
        }
    }
}
