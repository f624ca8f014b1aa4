using System.Xml.Linq;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Logging;

namespace ValteMex.Orion.Topology.Calculation
{
    public partial class CalculationPhaseFactory
    {
        /// <summary>
        /// Builds each of the four logging sections from the XML; a missing or broken section
        /// leaves only that one disabled.
        /// </summary>
        private static LoggingConfiguration GenerateLoggingConfiguration(XDocument loggingCfg)
        {
            var logCfg = new LoggingConfiguration();
            var filterManager = new LogFilterManager(new ILogFilterFactory[] { new LogNodeFiltersFactory() });

            logCfg.AddedNode = GenerateLoggingConfigurationForAddingNodes(loggingCfg, logCfg, filterManager);
            logCfg.AddingFeatures = GenerateLoggingConfigurationForAddingFeatures(loggingCfg, logCfg, filterManager);
            logCfg.GeneratingLinks = GenerateLoggingConfigurationForLinksGenerating(loggingCfg, logCfg, filterManager);
            logCfg.LinksFiltering = GenerateLoggingConfigurationForLinksFiltering(loggingCfg, logCfg, filterManager);

            return logCfg;
        }
    }
}
