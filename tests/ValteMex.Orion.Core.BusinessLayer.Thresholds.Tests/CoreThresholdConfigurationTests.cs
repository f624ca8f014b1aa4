/*
 * Checks that CoreThresholdConfiguration reads its settings from the config file named after its
 * own assembly and falls back to built-in values for keys the file lacks. The first test writes
 * that file, builds a configuration and deletes the file in finally so no other test sees it. The
 * second test deletes the file first, so the values it checks all come from the defaults.
 */
using System.IO;
using ValteMex.Orion.Core.BusinessLayer.Thresholds;
using Xunit;

namespace ValteMex.Orion.Core.BusinessLayer.Thresholds.Tests
{
    public class CoreThresholdConfigurationTests
    {
        /// <summary>
        /// This is the file the configuration is expected to read: the assembly's location with
        /// .config appended.
        /// </summary>
        private static readonly string ConfigPath = typeof(CoreThresholdConfiguration).Assembly.Location + ".config";

        [Fact]
        public void SettingsComeFromTheAssemblyConfigAndFallBackToDefaults()
        {
            File.WriteAllText(ConfigPath,
@"<?xml version=""1.0"" encoding=""utf-8""?>
<configuration>
  <appSettings>
    <add key=""ThresholdsDefaultWarningFormulaForGreater"" value=""${MEAN}+1*${STD_DEV}"" />
    <add key=""ThresholdsHistogramChartIntervalsCount"" value=""20"" />
    <add key=""ThresholdsDefaultCriticalFormulaForLess"" value="""" />
  </appSettings>
</configuration>");
            try
            {
                var configuration = new CoreThresholdConfiguration();

                Assert.Equal("${MEAN}+1*${STD_DEV}", configuration.WarningFormulaForGreater);
                Assert.Equal(20, configuration.HistogramChartIntervalsCount);
                // A key that is present with an empty value yields the empty string instead of the
                // default.
                Assert.Equal("", configuration.CriticalFormulaForLess);
                // Keys absent from the file fall back to their defaults, such as the two-deviation
                // and three-deviation formulas and the baseline macros.
                Assert.Equal("${MEAN}-2*${STD_DEV}", configuration.WarningFormulaForLess);
                Assert.Equal("${MEAN}+3*${STD_DEV}", configuration.CriticalFormulaForGreater);
                Assert.Equal("${USE_BASELINE}", configuration.UseBaselineCalculationMacro);
                Assert.Equal("${USE_BASELINE_WARNING}", configuration.UseBaselineWarningCalculationMacro);
                Assert.Equal("${USE_BASELINE_CRITICAL}", configuration.UseBaselineCriticalCalculationMacro);
            }
            finally
            {
                File.Delete(ConfigPath);
            }
        }

        [Fact]
        public void WithoutConfigFileEveryDefaultApplies()
        {
            File.Delete(ConfigPath);

            var configuration = new CoreThresholdConfiguration();

            Assert.Equal(50, configuration.HistogramChartIntervalsCount);
            Assert.Equal("${MEAN}+2*${STD_DEV}", configuration.WarningFormulaForGreater);
        }
    }
}
