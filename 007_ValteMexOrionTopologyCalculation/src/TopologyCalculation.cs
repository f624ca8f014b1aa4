using System.Collections.Generic;
using System.Linq;
using ValteMex.Logging;
using ValteMex.Orion.Topology.Calculation.Data;
using ValteMex.Orion.Topology.Calculation.Data.DataLoaders;
using ValteMex.Orion.Topology.Calculation.Extensions;
using ValteMex.Orion.Topology.Calculation.Models;
using ValteMex.Orion.Topology.Common.CodeStructures;
using ValteMex.Orion.Topology.Framework.Actions.FeatureProviders;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Calculation
{
    /// <summary>
    /// Runs one topology calculation as its configuration describes it: the data loaders fill the
    /// collections, the generators build the feature providers, phases and duplicate detectors
    /// from them, the engine calculates the nodes and links, and the result processors take the
    /// result.
    /// </summary>
    public class TopologyCalculation
    {
        private static readonly Log log = new Log();

        private readonly CalculationConfiguration config;
        private readonly TopologyLoggingConfiguration loggingConfiguration;

        public TopologyCalculation(CalculationConfiguration config, TopologyLoggingConfiguration loggingConfiguration)
        {
            this.config = config;
            this.loggingConfiguration = loggingConfiguration;
        }

        public Result Calculate(ICalculationDataAccessor calculationData)
        {
            var collections = new CalculationCollectionsStore();
            foreach (var loaderName in config.DataLoaders)
            {
                DataLoadersFactory.GetInstance().CreateLoader(loaderName).LoadData(calculationData, collections);
            }

            var nodeFactory = NodeFactory.Create();
            var featureProviders = config.FeatureProviders
                .Select(name => (IFeatureProvider)new NamedProxyFeatureProvider(FeatureProviderGeneratorsFactory.GetInstance().Create(name).Generate(collections, config), name))
                .ToList();

            var phaseFactory = new CalculationPhaseFactory(config, loggingConfiguration, collections, nodeFactory);
            // Without a configured listener the filters fall back to the default one.
            var filterListener = ConfigObjectTypeFactory.CreateInstanse<ILinksFilterListener>(config.DataProviderConfig, KnownConfigs.LinksFilterListener);
            var topologyConfiguration = new TopologyConfiguration(nodeFactory, phaseFactory.GetTopologyPhases(), phaseFactory.GetDeduplicators(), featureProviders, filterListener, CreateSettings());

            log.InfoFormat("Calculating topology with {0} phases, {1} feature providers.", config.PhaseConfigurations.Count, featureProviders.Count);
            return new TopologyEngine(topologyConfiguration).Run();
        }

        /// <summary>
        /// Every processor gets the same services, so later ones see what earlier ones stored.
        /// </summary>
        public void ProcessResult(Result calculationResult, GenericServiceContainer services)
        {
            foreach (var processorName in config.ResultProcessors)
            {
                var processor = CalculationResultProcessorFactory.GetInstance().Create(processorName);
                processor.Initialize(services);
                log.InfoFormat("Running result processor {0}.", processorName);
                processor.Process(calculationResult);
            }
        }

        /// <summary>
        /// Each setting may be overridden by a provider config entry of the same name.
        /// </summary>
        private TopologySettings CreateSettings()
        {
            var settings = new TopologySettings();
            settings.MaxIterationForFeatureProviders = config.DataProviderConfig.GetSettingValueOrDefault("MaxIterationForFeatureProviders", settings.MaxIterationForFeatureProviders);
            settings.MaxIdenticalHashesForNewNodes = config.DataProviderConfig.GetSettingValueOrDefault("MaxIdenticalHashesForNewNodes", settings.MaxIdenticalHashesForNewNodes);
            settings.MaxNewNodesGeneratedByLinkProvider = config.DataProviderConfig.GetSettingValueOrDefault("MaxNewNodesGeneratedByLinkProvider", settings.MaxNewNodesGeneratedByLinkProvider);
            TopologySettings.SkipMacAddressComparisonForLayer2 = config.DataProviderConfig.GetSettingValueOrDefault("SkipMacAddressComparisonForLayer2", TopologySettings.SkipMacAddressComparisonForLayer2);
            return settings;
        }
    }
}
