/*
 * Supplies threshold settings: three macro strings, four warning and critical formula templates,
 * and a histogram interval count. Each one is looked up by its own key in a configuration object
 * that is obtained once per instance, with a built-in value passed as the fallback. The class
 * caches none of these values. Every property read goes back through the shared configuration
 * object, so the result follows whatever that object holds at the time of the call.
 */
namespace ValteMex.Orion.Core.BusinessLayer.Thresholds
{
    using System.Configuration;

    using ValteMex.Orion.Core.Common;
    using Configuration = System.Configuration.Configuration;

    internal sealed class CoreThresholdConfiguration : ICoreThresholdConfiguration
    {
        /// <summary>
        /// Each setting is a key and fallback pair: the Key constant names the entry that is looked
        /// up, and its paired constant is passed as the fallback. Renaming a key therefore changes
        /// which configuration entry is consulted.
        /// </summary>
        private const string DefaultUseBaselineCalculationMacroKey = "ThresholdsUseBaselineCalculationMacro";
        private const string DefaultUseBaselineCalculationMacro = "${USE_BASELINE}";

        private const string DefaultUseBaselineWarningCalculationMacroKey = "ThresholdsUseBaselineWarningCalculationMacro";
        private const string DefaultUseBaselineWarningCalculationMacro = "${USE_BASELINE_WARNING}";

        private const string DefaultUseBaselineCriticalCalculationMacroKey = "ThresholdsUseBaselineCriticalCalculationMacro";
        private const string DefaultUseBaselineCriticalCalculationMacro = "${USE_BASELINE_CRITICAL}";

        /// <summary>
        /// The formula fallbacks are templates of ${...} placeholders. If ${MEAN} were replaced by
        /// 100 and ${STD_DEV} by 10, the greater-side warning gives 100+2*10 = 120 and the
        /// less-side one gives 100-2*10 = 80.
        /// </summary>
        private const string DefaultWarningFormulaForGreaterKey = "ThresholdsDefaultWarningFormulaForGreater";
        private const string DefaultWarningFormulaForGreater = "${MEAN}+2*${STD_DEV}";

        private const string DefaultWarningFormulaForLessKey = "ThresholdsDefaultWarningFormulaForLess";
        private const string DefaultWarningFormulaForLess = "${MEAN}-2*${STD_DEV}";

        /// <summary>
        /// Critical formulas widen the band to three ${STD_DEV}. With the same 100 and 10, greater
        /// gives 130 and less gives 70, so each critical bound lies beyond its warning bound.
        /// </summary>
        private const string DefaultCriticalFormulaForGreaterKey = "ThresholdsDefaultCriticalFormulaForGreater";
        private const string DefaultCriticalFormulaForGreater = "${MEAN}+3*${STD_DEV}";

        private const string DefaultCriticalFormulaForLessKey = "ThresholdsDefaultCriticalFormulaForLess";
        private const string DefaultCriticalFormulaForLess = "${MEAN}-3*${STD_DEV}";

        private const string HistogramChartIntervalsCountKey = "ThresholdsHistogramChartIntervalsCount";
        private const int DefaultHistogramChartIntervalsCount = 50;

        public string UseBaselineCalculationMacro
        {
            get 
            {
                return _configuration.GetString(DefaultUseBaselineCalculationMacroKey, DefaultUseBaselineCalculationMacro);
            }
        }

        public string UseBaselineWarningCalculationMacro
        {
            get 
            {
                return _configuration.GetString(DefaultUseBaselineWarningCalculationMacroKey, DefaultUseBaselineWarningCalculationMacro);
            }
        }

        public string UseBaselineCriticalCalculationMacro
        {
            get 
            {
               return _configuration.GetString(DefaultUseBaselineCriticalCalculationMacroKey, DefaultUseBaselineCriticalCalculationMacro); 
            }
        }

        public string WarningFormulaForGreater
        {
            get 
            {
                return _configuration.GetString(DefaultWarningFormulaForGreaterKey, DefaultWarningFormulaForGreater); 
            }
        }

        public string WarningFormulaForLess
        {
            get 
            {
                return _configuration.GetString(DefaultWarningFormulaForLessKey, DefaultWarningFormulaForLess); 
            }
        }

        public string CriticalFormulaForGreater
        {
            get 
            {
                return _configuration.GetString(DefaultCriticalFormulaForGreaterKey, DefaultCriticalFormulaForGreater); 
            }
        }

        public string CriticalFormulaForLess
        {
            get 
            {
                return _configuration.GetString(DefaultCriticalFormulaForLessKey, DefaultCriticalFormulaForLess); 
            }
        }

        /// <summary>
        /// Read through GetInt rather than GetString, so this setting is returned as an int with 50
        /// as its fallback.
        /// </summary>
        public int HistogramChartIntervalsCount
        {
            get
            {
                return _configuration.GetInt(HistogramChartIntervalsCountKey, DefaultHistogramChartIntervalsCount);
            }
        }

        /// <summary>
        /// Initialized once when the instance is constructed and shared by every getter, so the
        /// helper call runs at that moment and not on each property read.
        /// </summary>
        private readonly Configuration _configuration = ConfigurationHelper.GetCallingAssemblyConfiguration();
    }
}
