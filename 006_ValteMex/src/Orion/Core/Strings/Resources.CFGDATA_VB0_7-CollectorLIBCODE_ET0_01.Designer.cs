#pragma warning disable 1591

namespace ValteMex.Orion.Core.Strings {
    public partial class Resources {
        
        public static string CFGDATA_VB0_7 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_7", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_8 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_8", resourceCulture);
            }
        }
        
        public static string CFGDATA_VB0_9 {
            get {
                return ResourceManager.GetString("CFGDATA_VB0_9", resourceCulture);
            }
        }
        
        public static string CFGDATA_VS0_01 {
            get {
                return ResourceManager.GetString("CFGDATA_VS0_01", resourceCulture);
            }
        }
        
        public static string CFGDATA_VS0_02 {
            get {
                return ResourceManager.GetString("CFGDATA_VS0_02", resourceCulture);
            }
        }
        
        public static string CFGDATA_VS0_03 {
            get {
                return ResourceManager.GetString("CFGDATA_VS0_03", resourceCulture);
            }
        }
        
        public static string CFGDATA_VS0_04 {
            get {
                return ResourceManager.GetString("CFGDATA_VS0_04", resourceCulture);
            }
        }
        
        public static string CFGDATA_VT0_1 {
            get {
                return ResourceManager.GetString("CFGDATA_VT0_1", resourceCulture);
            }
        }
        
        public static string CFGDATA_VT0_10 {
            get {
                return ResourceManager.GetString("CFGDATA_VT0_10", resourceCulture);
            }
        }
        
        public static string CFGDATA_VT0_11 {
            get {
                return ResourceManager.GetString("CFGDATA_VT0_11", resourceCulture);
            }
        }
        
        public static string CFGDATA_VT0_12 {
            get {
                return ResourceManager.GetString("CFGDATA_VT0_12", resourceCulture);
            }
        }
        
        public static string CFGDATA_VT0_13 {
            get {
                return ResourceManager.GetString("CFGDATA_VT0_13", resourceCulture);
            }
        }
        
        public static string CFGDATA_VT0_14 {
            get {
                return ResourceManager.GetString("CFGDATA_VT0_14", resourceCulture);
            }
        }
        
        public static string CFGDATA_VT0_15 {
            get {
                return ResourceManager.GetString("CFGDATA_VT0_15", resourceCulture);
            }
        }
        
        public static string CFGDATA_VT0_16 {
            get {
                return ResourceManager.GetString("CFGDATA_VT0_16", resourceCulture);
            }
        }
        
        public static string CFGDATA_VT0_17 {
            get {
                return ResourceManager.GetString("CFGDATA_VT0_17", resourceCulture);
            }
        }
        
        public static string CFGDATA_VT0_18 {
            get {
                return ResourceManager.GetString("CFGDATA_VT0_18", resourceCulture);
            }
        }
        
        public static string CFGDATA_VT0_19 {
            get {
                return ResourceManager.GetString("CFGDATA_VT0_19", resourceCulture);
            }
        }
        
        public static string CFGDATA_VT0_2 {
            get {
                return ResourceManager.GetString("CFGDATA_VT0_2", resourceCulture);
            }
        }
        
        public static string CFGDATA_VT0_20 {
            get {
                return ResourceManager.GetString("CFGDATA_VT0_20", resourceCulture);
            }
        }
        
        public static string CFGDATA_VT0_21 {
            get {
                return ResourceManager.GetString("CFGDATA_VT0_21", resourceCulture);
            }
        }
        
        public static string CFGDATA_VT0_22 {
            get {
                return ResourceManager.GetString("CFGDATA_VT0_22", resourceCulture);
            }
        }
        
        public static string CFGDATA_VT0_23 {
            get {
                return ResourceManager.GetString("CFGDATA_VT0_23", resourceCulture);
            }
        }
        
        public static string CFGDATA_VT0_24 {
            get {
                return ResourceManager.GetString("CFGDATA_VT0_24", resourceCulture);
            }
        }
        
        public static string CFGDATA_VT0_25 {
            get {
                return ResourceManager.GetString("CFGDATA_VT0_25", resourceCulture);
            }
        }
        
        public static string CFGDATA_VT0_26 {
            get {
                return ResourceManager.GetString("CFGDATA_VT0_26", resourceCulture);
            }
        }
        
        public static string CFGDATA_VT0_27 {
            get {
                return ResourceManager.GetString("CFGDATA_VT0_27", resourceCulture);
            }
        }
        
        public static string CFGDATA_VT0_28 {
            get {
                return ResourceManager.GetString("CFGDATA_VT0_28", resourceCulture);
            }
        }
        
        public static string CFGDATA_VT0_29 {
            get {
                return ResourceManager.GetString("CFGDATA_VT0_29", resourceCulture);
            }
        }
        
        public static string CFGDATA_VT0_3 {
            get {
                return ResourceManager.GetString("CFGDATA_VT0_3", resourceCulture);
            }
        }
        
        public static string CFGDATA_VT0_4 {
            get {
                return ResourceManager.GetString("CFGDATA_VT0_4", resourceCulture);
            }
        }
        
        public static string CFGDATA_VT0_5 {
            get {
                return ResourceManager.GetString("CFGDATA_VT0_5", resourceCulture);
            }
        }
        
        public static string CFGDATA_VT0_6 {
            get {
                return ResourceManager.GetString("CFGDATA_VT0_6", resourceCulture);
            }
        }
        
        public static string CFGDATA_VT0_7 {
            get {
                return ResourceManager.GetString("CFGDATA_VT0_7", resourceCulture);
            }
        }
        
        public static string CFGDATA_VT0_8 {
            get {
                return ResourceManager.GetString("CFGDATA_VT0_8", resourceCulture);
            }
        }
        
        public static string CFGDATA_VT0_9 {
            get {
                return ResourceManager.GetString("CFGDATA_VT0_9", resourceCulture);
            }
        }
        
        public static string CFGDATA_WMI_Authentication_Mode {
            get {
                return ResourceManager.GetString("CFGDATA_WMI_Authentication_Mode", resourceCulture);
            }
        }
        
        public static string CFGDATA_WmiAutoCorrectReverseDNS {
            get {
                return ResourceManager.GetString("CFGDATA_WmiAutoCorrectReverseDNS", resourceCulture);
            }
        }
        
        public static string CFGDATA_WmiRetries {
            get {
                return ResourceManager.GetString("CFGDATA_WmiRetries", resourceCulture);
            }
        }
        
        public static string CFGDATA_WmiRetryInterval {
            get {
                return ResourceManager.GetString("CFGDATA_WmiRetryInterval", resourceCulture);
            }
        }
        
        public static string CFGDATA_ZS0_1 {
            get {
                return ResourceManager.GetString("CFGDATA_ZS0_1", resourceCulture);
            }
        }
        
        public static string CFGDATA_ZS0_2 {
            get {
                return ResourceManager.GetString("CFGDATA_ZS0_2", resourceCulture);
            }
        }
        
        public static string CFGDATA_ZS0_3 {
            get {
                return ResourceManager.GetString("CFGDATA_ZS0_3", resourceCulture);
            }
        }
        
        public static string CfgWizMigrationEncryptedDataInTable {
            get {
                return ResourceManager.GetString("CfgWizMigrationEncryptedDataInTable", resourceCulture);
            }
        }
        
        public static string CfgWizMigrationOrionAdministrationEncryptedDataStarting {
            get {
                return ResourceManager.GetString("CfgWizMigrationOrionAdministrationEncryptedDataStarting", resourceCulture);
            }
        }
        
        public static string CfgWizMigrationOrionAgentEncryptedDataStarting {
            get {
                return ResourceManager.GetString("CfgWizMigrationOrionAgentEncryptedDataStarting", resourceCulture);
            }
        }
        
        public static string CfgWizMigrationOrionEncryptedDataStarting {
            get {
                return ResourceManager.GetString("CfgWizMigrationOrionEncryptedDataStarting", resourceCulture);
            }
        }
        
        public static string CfgWizMigrationSnmpTrapConfigurationCredentials {
            get {
                return ResourceManager.GetString("CfgWizMigrationSnmpTrapConfigurationCredentials", resourceCulture);
            }
        }
        
        public static string CHARTDATA_LF_AvgTrend {
            get {
                return ResourceManager.GetString("CHARTDATA_LF_AvgTrend", resourceCulture);
            }
        }
        
        public static string CHARTDATA_LF_CPULoad {
            get {
                return ResourceManager.GetString("CHARTDATA_LF_CPULoad", resourceCulture);
            }
        }
        
        public static string CHARTDATA_LF_MemoryLoad {
            get {
                return ResourceManager.GetString("CHARTDATA_LF_MemoryLoad", resourceCulture);
            }
        }
        
        public static string CHARTDATA_LF_PeakTrend {
            get {
                return ResourceManager.GetString("CHARTDATA_LF_PeakTrend", resourceCulture);
            }
        }
        
        public static string CHARTDATA_LF_VolumeUsage {
            get {
                return ResourceManager.GetString("CHARTDATA_LF_VolumeUsage", resourceCulture);
            }
        }
        
        public static string CHARTDATA_LF0_CPUAverageTrend {
            get {
                return ResourceManager.GetString("CHARTDATA_LF0_CPUAverageTrend", resourceCulture);
            }
        }
        
        public static string CHARTDATA_LF0_CPUPeakTrend {
            get {
                return ResourceManager.GetString("CHARTDATA_LF0_CPUPeakTrend", resourceCulture);
            }
        }
        
        public static string CHARTDATA_LF0_MemoryAverageTrend {
            get {
                return ResourceManager.GetString("CHARTDATA_LF0_MemoryAverageTrend", resourceCulture);
            }
        }
        
        public static string CHARTDATA_LF0_MemoryPeakTrend {
            get {
                return ResourceManager.GetString("CHARTDATA_LF0_MemoryPeakTrend", resourceCulture);
            }
        }
        
        public static string CHARTDATA_LF0_VolumeAverageTrend {
            get {
                return ResourceManager.GetString("CHARTDATA_LF0_VolumeAverageTrend", resourceCulture);
            }
        }
        
        public static string CHARTDATA_LF0_VolumePeakTrend {
            get {
                return ResourceManager.GetString("CHARTDATA_LF0_VolumePeakTrend", resourceCulture);
            }
        }
        
        public static string Charts_dateTimeLabelFormats_day {
            get {
                return ResourceManager.GetString("Charts_dateTimeLabelFormats_day", resourceCulture);
            }
        }
        
        public static string Charts_dateTimeLabelFormats_month {
            get {
                return ResourceManager.GetString("Charts_dateTimeLabelFormats_month", resourceCulture);
            }
        }
        
        public static string Charts_dateTimeLabelFormats_week {
            get {
                return ResourceManager.GetString("Charts_dateTimeLabelFormats_week", resourceCulture);
            }
        }
        
        public static string Charts_dateTimeLabelFormats_year {
            get {
                return ResourceManager.GetString("Charts_dateTimeLabelFormats_year", resourceCulture);
            }
        }
        
        public static string Charts_decimalPoint {
            get {
                return ResourceManager.GetString("Charts_decimalPoint", resourceCulture);
            }
        }
        
        public static string Charts_DOW_YK0_1 {
            get {
                return ResourceManager.GetString("Charts_DOW_YK0_1", resourceCulture);
            }
        }
        
        public static string Charts_DOW_YK0_2 {
            get {
                return ResourceManager.GetString("Charts_DOW_YK0_2", resourceCulture);
            }
        }
        
        public static string Charts_DOW_YK0_3 {
            get {
                return ResourceManager.GetString("Charts_DOW_YK0_3", resourceCulture);
            }
        }
        
        public static string Charts_DOW_YK0_4 {
            get {
                return ResourceManager.GetString("Charts_DOW_YK0_4", resourceCulture);
            }
        }
        
        public static string Charts_DOW_YK0_5 {
            get {
                return ResourceManager.GetString("Charts_DOW_YK0_5", resourceCulture);
            }
        }
        
        public static string Charts_DOW_YK0_6 {
            get {
                return ResourceManager.GetString("Charts_DOW_YK0_6", resourceCulture);
            }
        }
        
        public static string Charts_DOW_YK0_7 {
            get {
                return ResourceManager.GetString("Charts_DOW_YK0_7", resourceCulture);
            }
        }
        
        public static string Charts_IB0_1 {
            get {
                return ResourceManager.GetString("Charts_IB0_1", resourceCulture);
            }
        }
        
        public static string Charts_IB0_2 {
            get {
                return ResourceManager.GetString("Charts_IB0_2", resourceCulture);
            }
        }
        
        public static string Charts_inputDateFormat {
            get {
                return ResourceManager.GetString("Charts_inputDateFormat", resourceCulture);
            }
        }
        
        public static string Charts_inputEditDateFormat {
            get {
                return ResourceManager.GetString("Charts_inputEditDateFormat", resourceCulture);
            }
        }
        
        public static string Charts_JF0_1 {
            get {
                return ResourceManager.GetString("Charts_JF0_1", resourceCulture);
            }
        }
        
        public static string Charts_JF0_2 {
            get {
                return ResourceManager.GetString("Charts_JF0_2", resourceCulture);
            }
        }
        
        public static string Charts_LF0_1 {
            get {
                return ResourceManager.GetString("Charts_LF0_1", resourceCulture);
            }
        }
        
        public static string Charts_LF0_2 {
            get {
                return ResourceManager.GetString("Charts_LF0_2", resourceCulture);
            }
        }
        
        public static string Charts_LF0_3 {
            get {
                return ResourceManager.GetString("Charts_LF0_3", resourceCulture);
            }
        }
        
        public static string Charts_LF0_4 {
            get {
                return ResourceManager.GetString("Charts_LF0_4", resourceCulture);
            }
        }
        
        public static string Charts_LF0_5 {
            get {
                return ResourceManager.GetString("Charts_LF0_5", resourceCulture);
            }
        }
        
        public static string Charts_LF0_6 {
            get {
                return ResourceManager.GetString("Charts_LF0_6", resourceCulture);
            }
        }
        
        public static string Charts_LF0_7 {
            get {
                return ResourceManager.GetString("Charts_LF0_7", resourceCulture);
            }
        }
        
        public static string Charts_LF0_8 {
            get {
                return ResourceManager.GetString("Charts_LF0_8", resourceCulture);
            }
        }
        
        public static string Charts_LF0_9 {
            get {
                return ResourceManager.GetString("Charts_LF0_9", resourceCulture);
            }
        }
        
        public static string Charts_rangeSelectorWidth {
            get {
                return ResourceManager.GetString("Charts_rangeSelectorWidth", resourceCulture);
            }
        }
        
        public static string Charts_thousandsSep {
            get {
                return ResourceManager.GetString("Charts_thousandsSep", resourceCulture);
            }
        }
        
        public static string Charts_TM1_ZoomButtonWidth {
            get {
                return ResourceManager.GetString("Charts_TM1_ZoomButtonWidth", resourceCulture);
            }
        }
        
        public static string Charts_TM1_ZoomRangeDateTimeFormat {
            get {
                return ResourceManager.GetString("Charts_TM1_ZoomRangeDateTimeFormat", resourceCulture);
            }
        }
        
        public static string Charts_tooltipDateFormat {
            get {
                return ResourceManager.GetString("Charts_tooltipDateFormat", resourceCulture);
            }
        }
        
        public static string Charts_TP0_1 {
            get {
                return ResourceManager.GetString("Charts_TP0_1", resourceCulture);
            }
        }
        
        public static string Charts_VT0_1 {
            get {
                return ResourceManager.GetString("Charts_VT0_1", resourceCulture);
            }
        }
        
        public static string Charts_VT0_11 {
            get {
                return ResourceManager.GetString("Charts_VT0_11", resourceCulture);
            }
        }
        
        public static string Charts_VT0_12 {
            get {
                return ResourceManager.GetString("Charts_VT0_12", resourceCulture);
            }
        }
        
        public static string Charts_VT0_13 {
            get {
                return ResourceManager.GetString("Charts_VT0_13", resourceCulture);
            }
        }
        
        public static string Charts_VT0_14 {
            get {
                return ResourceManager.GetString("Charts_VT0_14", resourceCulture);
            }
        }
        
        public static string Charts_VT0_15 {
            get {
                return ResourceManager.GetString("Charts_VT0_15", resourceCulture);
            }
        }
        
        public static string Charts_VT0_16 {
            get {
                return ResourceManager.GetString("Charts_VT0_16", resourceCulture);
            }
        }
        
        public static string Charts_VT0_17 {
            get {
                return ResourceManager.GetString("Charts_VT0_17", resourceCulture);
            }
        }
        
        public static string Charts_VT0_18 {
            get {
                return ResourceManager.GetString("Charts_VT0_18", resourceCulture);
            }
        }
        
        public static string Charts_VT0_19 {
            get {
                return ResourceManager.GetString("Charts_VT0_19", resourceCulture);
            }
        }
        
        public static string Charts_VT0_2 {
            get {
                return ResourceManager.GetString("Charts_VT0_2", resourceCulture);
            }
        }
        
        public static string Charts_VT0_21 {
            get {
                return ResourceManager.GetString("Charts_VT0_21", resourceCulture);
            }
        }
        
        public static string Charts_VT0_22 {
            get {
                return ResourceManager.GetString("Charts_VT0_22", resourceCulture);
            }
        }
        
        public static string Charts_VT0_23 {
            get {
                return ResourceManager.GetString("Charts_VT0_23", resourceCulture);
            }
        }
        
        public static string Charts_VT0_24 {
            get {
                return ResourceManager.GetString("Charts_VT0_24", resourceCulture);
            }
        }
        
        public static string Charts_VT0_25 {
            get {
                return ResourceManager.GetString("Charts_VT0_25", resourceCulture);
            }
        }
        
        public static string Charts_VT0_26 {
            get {
                return ResourceManager.GetString("Charts_VT0_26", resourceCulture);
            }
        }
        
        public static string Charts_VT0_27 {
            get {
                return ResourceManager.GetString("Charts_VT0_27", resourceCulture);
            }
        }
        
        public static string Charts_VT0_28 {
            get {
                return ResourceManager.GetString("Charts_VT0_28", resourceCulture);
            }
        }
        
        public static string Charts_VT0_29 {
            get {
                return ResourceManager.GetString("Charts_VT0_29", resourceCulture);
            }
        }
        
        public static string Charts_VT0_3 {
            get {
                return ResourceManager.GetString("Charts_VT0_3", resourceCulture);
            }
        }
        
        public static string Charts_VT0_31 {
            get {
                return ResourceManager.GetString("Charts_VT0_31", resourceCulture);
            }
        }
        
        public static string Charts_VT0_32 {
            get {
                return ResourceManager.GetString("Charts_VT0_32", resourceCulture);
            }
        }
        
        public static string Charts_VT0_33 {
            get {
                return ResourceManager.GetString("Charts_VT0_33", resourceCulture);
            }
        }
        
        public static string Charts_VT0_34 {
            get {
                return ResourceManager.GetString("Charts_VT0_34", resourceCulture);
            }
        }
        
        public static string Charts_VT0_35 {
            get {
                return ResourceManager.GetString("Charts_VT0_35", resourceCulture);
            }
        }
        
        public static string Charts_VT0_36 {
            get {
                return ResourceManager.GetString("Charts_VT0_36", resourceCulture);
            }
        }
        
        public static string Charts_VT0_37 {
            get {
                return ResourceManager.GetString("Charts_VT0_37", resourceCulture);
            }
        }
        
        public static string Charts_VT0_38 {
            get {
                return ResourceManager.GetString("Charts_VT0_38", resourceCulture);
            }
        }
        
        public static string Charts_VT0_39 {
            get {
                return ResourceManager.GetString("Charts_VT0_39", resourceCulture);
            }
        }
        
        public static string Charts_VT0_4 {
            get {
                return ResourceManager.GetString("Charts_VT0_4", resourceCulture);
            }
        }
        
        public static string Charts_VT0_40 {
            get {
                return ResourceManager.GetString("Charts_VT0_40", resourceCulture);
            }
        }
        
        public static string Charts_VT0_5 {
            get {
                return ResourceManager.GetString("Charts_VT0_5", resourceCulture);
            }
        }
        
        public static string Charts_VT0_6 {
            get {
                return ResourceManager.GetString("Charts_VT0_6", resourceCulture);
            }
        }
        
        public static string Charts_VT0_7 {
            get {
                return ResourceManager.GetString("Charts_VT0_7", resourceCulture);
            }
        }
        
        public static string Charts_VT0_8 {
            get {
                return ResourceManager.GetString("Charts_VT0_8", resourceCulture);
            }
        }
        
        public static string Charts_VT0_9 {
            get {
                return ResourceManager.GetString("Charts_VT0_9", resourceCulture);
            }
        }
        
        public static string Charts_YK0_1 {
            get {
                return ResourceManager.GetString("Charts_YK0_1", resourceCulture);
            }
        }
        
        public static string Charts_YK0_10 {
            get {
                return ResourceManager.GetString("Charts_YK0_10", resourceCulture);
            }
        }
        
        public static string Charts_YK0_11 {
            get {
                return ResourceManager.GetString("Charts_YK0_11", resourceCulture);
            }
        }
        
        public static string Charts_YK0_12 {
            get {
                return ResourceManager.GetString("Charts_YK0_12", resourceCulture);
            }
        }
        
        public static string Charts_YK0_13 {
            get {
                return ResourceManager.GetString("Charts_YK0_13", resourceCulture);
            }
        }
        
        public static string Charts_YK0_14 {
            get {
                return ResourceManager.GetString("Charts_YK0_14", resourceCulture);
            }
        }
        
        public static string Charts_YK0_15 {
            get {
                return ResourceManager.GetString("Charts_YK0_15", resourceCulture);
            }
        }
        
        public static string Charts_YK0_16 {
            get {
                return ResourceManager.GetString("Charts_YK0_16", resourceCulture);
            }
        }
        
        public static string Charts_YK0_17 {
            get {
                return ResourceManager.GetString("Charts_YK0_17", resourceCulture);
            }
        }
        
        public static string Charts_YK0_18 {
            get {
                return ResourceManager.GetString("Charts_YK0_18", resourceCulture);
            }
        }
        
        public static string Charts_YK0_19 {
            get {
                return ResourceManager.GetString("Charts_YK0_19", resourceCulture);
            }
        }
        
        public static string Charts_YK0_2 {
            get {
                return ResourceManager.GetString("Charts_YK0_2", resourceCulture);
            }
        }
        
        public static string Charts_YK0_20 {
            get {
                return ResourceManager.GetString("Charts_YK0_20", resourceCulture);
            }
        }
        
        public static string Charts_YK0_21 {
            get {
                return ResourceManager.GetString("Charts_YK0_21", resourceCulture);
            }
        }
        
        public static string Charts_YK0_22 {
            get {
                return ResourceManager.GetString("Charts_YK0_22", resourceCulture);
            }
        }
        
        public static string Charts_YK0_23 {
            get {
                return ResourceManager.GetString("Charts_YK0_23", resourceCulture);
            }
        }
        
        public static string Charts_YK0_24 {
            get {
                return ResourceManager.GetString("Charts_YK0_24", resourceCulture);
            }
        }
        
        public static string Charts_YK0_25 {
            get {
                return ResourceManager.GetString("Charts_YK0_25", resourceCulture);
            }
        }
        
        public static string Charts_YK0_26 {
            get {
                return ResourceManager.GetString("Charts_YK0_26", resourceCulture);
            }
        }
        
        public static string Charts_YK0_27 {
            get {
                return ResourceManager.GetString("Charts_YK0_27", resourceCulture);
            }
        }
        
        public static string Charts_YK0_28 {
            get {
                return ResourceManager.GetString("Charts_YK0_28", resourceCulture);
            }
        }
        
        public static string Charts_YK0_29 {
            get {
                return ResourceManager.GetString("Charts_YK0_29", resourceCulture);
            }
        }
        
        public static string Charts_YK0_3 {
            get {
                return ResourceManager.GetString("Charts_YK0_3", resourceCulture);
            }
        }
        
        public static string Charts_YK0_30 {
            get {
                return ResourceManager.GetString("Charts_YK0_30", resourceCulture);
            }
        }
        
        public static string Charts_YK0_31 {
            get {
                return ResourceManager.GetString("Charts_YK0_31", resourceCulture);
            }
        }
        
        public static string Charts_YK0_32 {
            get {
                return ResourceManager.GetString("Charts_YK0_32", resourceCulture);
            }
        }
        
        public static string Charts_YK0_33 {
            get {
                return ResourceManager.GetString("Charts_YK0_33", resourceCulture);
            }
        }
        
        public static string Charts_YK0_34 {
            get {
                return ResourceManager.GetString("Charts_YK0_34", resourceCulture);
            }
        }
        
        public static string Charts_YK0_35 {
            get {
                return ResourceManager.GetString("Charts_YK0_35", resourceCulture);
            }
        }
        
        public static string Charts_YK0_36 {
            get {
                return ResourceManager.GetString("Charts_YK0_36", resourceCulture);
            }
        }
        
        public static string Charts_YK0_38 {
            get {
                return ResourceManager.GetString("Charts_YK0_38", resourceCulture);
            }
        }
        
        public static string Charts_YK0_4 {
            get {
                return ResourceManager.GetString("Charts_YK0_4", resourceCulture);
            }
        }
        
        public static string Charts_YK0_40 {
            get {
                return ResourceManager.GetString("Charts_YK0_40", resourceCulture);
            }
        }
        
        public static string Charts_YK0_41 {
            get {
                return ResourceManager.GetString("Charts_YK0_41", resourceCulture);
            }
        }
        
        public static string Charts_YK0_42 {
            get {
                return ResourceManager.GetString("Charts_YK0_42", resourceCulture);
            }
        }
        
        public static string Charts_YK0_43 {
            get {
                return ResourceManager.GetString("Charts_YK0_43", resourceCulture);
            }
        }
        
        public static string Charts_YK0_44 {
            get {
                return ResourceManager.GetString("Charts_YK0_44", resourceCulture);
            }
        }
        
        public static string Charts_YK0_45 {
            get {
                return ResourceManager.GetString("Charts_YK0_45", resourceCulture);
            }
        }
        
        public static string Charts_YK0_46 {
            get {
                return ResourceManager.GetString("Charts_YK0_46", resourceCulture);
            }
        }
        
        public static string Charts_YK0_47 {
            get {
                return ResourceManager.GetString("Charts_YK0_47", resourceCulture);
            }
        }
        
        public static string Charts_YK0_48 {
            get {
                return ResourceManager.GetString("Charts_YK0_48", resourceCulture);
            }
        }
        
        public static string Charts_YK0_49 {
            get {
                return ResourceManager.GetString("Charts_YK0_49", resourceCulture);
            }
        }
        
        public static string Charts_YK0_5 {
            get {
                return ResourceManager.GetString("Charts_YK0_5", resourceCulture);
            }
        }
        
        public static string Charts_YK0_50 {
            get {
                return ResourceManager.GetString("Charts_YK0_50", resourceCulture);
            }
        }
        
        public static string Charts_YK0_51 {
            get {
                return ResourceManager.GetString("Charts_YK0_51", resourceCulture);
            }
        }
        
        public static string Charts_YK0_52 {
            get {
                return ResourceManager.GetString("Charts_YK0_52", resourceCulture);
            }
        }
        
        public static string Charts_YK0_53 {
            get {
                return ResourceManager.GetString("Charts_YK0_53", resourceCulture);
            }
        }
        
        public static string Charts_YK0_54 {
            get {
                return ResourceManager.GetString("Charts_YK0_54", resourceCulture);
            }
        }
        
        public static string Charts_YK0_55 {
            get {
                return ResourceManager.GetString("Charts_YK0_55", resourceCulture);
            }
        }
        
        public static string Charts_YK0_56 {
            get {
                return ResourceManager.GetString("Charts_YK0_56", resourceCulture);
            }
        }
        
        public static string Charts_YK0_57 {
            get {
                return ResourceManager.GetString("Charts_YK0_57", resourceCulture);
            }
        }
        
        public static string Charts_YK0_58 {
            get {
                return ResourceManager.GetString("Charts_YK0_58", resourceCulture);
            }
        }
        
        public static string Charts_YK0_59 {
            get {
                return ResourceManager.GetString("Charts_YK0_59", resourceCulture);
            }
        }
        
        public static string Charts_YK0_6 {
            get {
                return ResourceManager.GetString("Charts_YK0_6", resourceCulture);
            }
        }
        
        public static string Charts_YK0_60 {
            get {
                return ResourceManager.GetString("Charts_YK0_60", resourceCulture);
            }
        }
        
        public static string Charts_YK0_61 {
            get {
                return ResourceManager.GetString("Charts_YK0_61", resourceCulture);
            }
        }
        
        public static string Charts_YK0_62 {
            get {
                return ResourceManager.GetString("Charts_YK0_62", resourceCulture);
            }
        }
        
        public static string Charts_YK0_63 {
            get {
                return ResourceManager.GetString("Charts_YK0_63", resourceCulture);
            }
        }
        
        public static string Charts_YK0_64 {
            get {
                return ResourceManager.GetString("Charts_YK0_64", resourceCulture);
            }
        }
        
        public static string Charts_YK0_65 {
            get {
                return ResourceManager.GetString("Charts_YK0_65", resourceCulture);
            }
        }
        
        public static string Charts_YK0_66 {
            get {
                return ResourceManager.GetString("Charts_YK0_66", resourceCulture);
            }
        }
        
        public static string Charts_YK0_67 {
            get {
                return ResourceManager.GetString("Charts_YK0_67", resourceCulture);
            }
        }
        
        public static string Charts_YK0_68 {
            get {
                return ResourceManager.GetString("Charts_YK0_68", resourceCulture);
            }
        }
        
        public static string Charts_YK0_69 {
            get {
                return ResourceManager.GetString("Charts_YK0_69", resourceCulture);
            }
        }
        
        public static string Charts_YK0_7 {
            get {
                return ResourceManager.GetString("Charts_YK0_7", resourceCulture);
            }
        }
        
        public static string Charts_YK0_70 {
            get {
                return ResourceManager.GetString("Charts_YK0_70", resourceCulture);
            }
        }
        
        public static string Charts_YK0_71 {
            get {
                return ResourceManager.GetString("Charts_YK0_71", resourceCulture);
            }
        }
        
        public static string Charts_YK0_72 {
            get {
                return ResourceManager.GetString("Charts_YK0_72", resourceCulture);
            }
        }
        
        public static string Charts_YK0_73 {
            get {
                return ResourceManager.GetString("Charts_YK0_73", resourceCulture);
            }
        }
        
        public static string Charts_YK0_74 {
            get {
                return ResourceManager.GetString("Charts_YK0_74", resourceCulture);
            }
        }
        
        public static string Charts_YK0_75 {
            get {
                return ResourceManager.GetString("Charts_YK0_75", resourceCulture);
            }
        }
        
        public static string Charts_YK0_76 {
            get {
                return ResourceManager.GetString("Charts_YK0_76", resourceCulture);
            }
        }
        
        public static string Charts_YK0_77 {
            get {
                return ResourceManager.GetString("Charts_YK0_77", resourceCulture);
            }
        }
        
        public static string Charts_YK0_78 {
            get {
                return ResourceManager.GetString("Charts_YK0_78", resourceCulture);
            }
        }
        
        public static string Charts_YK0_79 {
            get {
                return ResourceManager.GetString("Charts_YK0_79", resourceCulture);
            }
        }
        
        public static string Charts_YK0_8 {
            get {
                return ResourceManager.GetString("Charts_YK0_8", resourceCulture);
            }
        }
        
        public static string Charts_YK0_80 {
            get {
                return ResourceManager.GetString("Charts_YK0_80", resourceCulture);
            }
        }
        
        public static string Charts_YK0_81 {
            get {
                return ResourceManager.GetString("Charts_YK0_81", resourceCulture);
            }
        }
        
        public static string Charts_YK0_9 {
            get {
                return ResourceManager.GetString("Charts_YK0_9", resourceCulture);
            }
        }
        
        public static string CODE_JS_VB0_1 {
            get {
                return ResourceManager.GetString("CODE_JS_VB0_1", resourceCulture);
            }
        }
        
        public static string CODE_VB0_1 {
            get {
                return ResourceManager.GetString("CODE_VB0_1", resourceCulture);
            }
        }
        
        public static string CODE_VB0_2 {
            get {
                return ResourceManager.GetString("CODE_VB0_2", resourceCulture);
            }
        }
        
        public static string CODE_VB0_3 {
            get {
                return ResourceManager.GetString("CODE_VB0_3", resourceCulture);
            }
        }
        
        public static string CODE_VB0_4 {
            get {
                return ResourceManager.GetString("CODE_VB0_4", resourceCulture);
            }
        }
        
        public static string CODE_VB0_5 {
            get {
                return ResourceManager.GetString("CODE_VB0_5", resourceCulture);
            }
        }
        
        public static string CollectorLIBCODE_ET0_01 {
            get {
                return ResourceManager.GetString("CollectorLIBCODE_ET0_01", resourceCulture);
            }
        }
    }
}
