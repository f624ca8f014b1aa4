namespace ValteMex.Orion.Core.Strings {
    public partial class Resources {

        public static string LIBCODE_VS0_3 {
            get {
                return ResourceManager.GetString("LIBCODE_VS0_3", resourceCulture);
            }
        }
        
        public static string LIBCODE_VT0_1 {
            get {
                return ResourceManager.GetString("LIBCODE_VT0_1", resourceCulture);
            }
        }
        
        public static string LIBCODE_YK0_1 {
            get {
                return ResourceManager.GetString("LIBCODE_YK0_1", resourceCulture);
            }
        }
        
        public static string LIBCODE_YK0_2 {
            get {
                return ResourceManager.GetString("LIBCODE_YK0_2", resourceCulture);
            }
        }
        
        public static string LIBCODE_YK0_3 {
            get {
                return ResourceManager.GetString("LIBCODE_YK0_3", resourceCulture);
            }
        }
        
        public static string LIBCODE_ZB0_1 {
            get {
                return ResourceManager.GetString("LIBCODE_ZB0_1", resourceCulture);
            }
        }
        
        public static string LIBCODE_ZS0_1 {
            get {
                return ResourceManager.GetString("LIBCODE_ZS0_1", resourceCulture);
            }
        }
        
        public static string LIBCODE_ZS0_2 {
            get {
                return ResourceManager.GetString("LIBCODE_ZS0_2", resourceCulture);
            }
        }
        
        public static string LIBCODE_ZS0_3 {
            get {
                return ResourceManager.GetString("LIBCODE_ZS0_3", resourceCulture);
            }
        }
        
        public static string LIBCODE_ZS0_4 {
            get {
                return ResourceManager.GetString("LIBCODE_ZS0_4", resourceCulture);
            }
        }
        
        public static string LIBCODE_ZS0_5 {
            get {
                return ResourceManager.GetString("LIBCODE_ZS0_5", resourceCulture);
            }
        }
        
        public static string LIBCODE_ZS0_6 {
            get {
                return ResourceManager.GetString("LIBCODE_ZS0_6", resourceCulture);
            }
        }
        
        public static string LIBCODE_ZS0_7 {
            get {
                return ResourceManager.GetString("LIBCODE_ZS0_7", resourceCulture);
            }
        }
        
        public static string LIBCODE_ZS0_8 {
            get {
                return ResourceManager.GetString("LIBCODE_ZS0_8", resourceCulture);
            }
        }
        
        public static string LIBCODE_ZS0_9 {
            get {
                return ResourceManager.GetString("LIBCODE_ZS0_9", resourceCulture);
            }
        }
        
        public static string LIBCODE_ZT0_1 {
            get {
                return ResourceManager.GetString("LIBCODE_ZT0_1", resourceCulture);
            }
        }
        
        public static string LIBCODE_ZT0_10 {
            get {
                return ResourceManager.GetString("LIBCODE_ZT0_10", resourceCulture);
            }
        }
        
        public static string LIBCODE_ZT0_11 {
            get {
                return ResourceManager.GetString("LIBCODE_ZT0_11", resourceCulture);
            }
        }
        
        public static string LIBCODE_ZT0_12 {
            get {
                return ResourceManager.GetString("LIBCODE_ZT0_12", resourceCulture);
            }
        }
        
        public static string LIBCODE_ZT0_13 {
            get {
                return ResourceManager.GetString("LIBCODE_ZT0_13", resourceCulture);
            }
        }
        
        public static string LIBCODE_ZT0_14 {
            get {
                return ResourceManager.GetString("LIBCODE_ZT0_14", resourceCulture);
            }
        }
        
        public static string LIBCODE_ZT0_15 {
            get {
                return ResourceManager.GetString("LIBCODE_ZT0_15", resourceCulture);
            }
        }
        
        public static string LIBCODE_ZT0_16 {
            get {
                return ResourceManager.GetString("LIBCODE_ZT0_16", resourceCulture);
            }
        }
        
        public static string LIBCODE_ZT0_17 {
            get {
                return ResourceManager.GetString("LIBCODE_ZT0_17", resourceCulture);
            }
        }
        
        public static string LIBCODE_ZT0_2 {
            get {
                return ResourceManager.GetString("LIBCODE_ZT0_2", resourceCulture);
            }
        }
        
        public static string LIBCODE_ZT0_20 {
            get {
                return ResourceManager.GetString("LIBCODE_ZT0_20", resourceCulture);
            }
        }
        
        public static string LIBCODE_ZT0_21 {
            get {
                return ResourceManager.GetString("LIBCODE_ZT0_21", resourceCulture);
            }
        }
        
        public static string LIBCODE_ZT0_22 {
            get {
                return ResourceManager.GetString("LIBCODE_ZT0_22", resourceCulture);
            }
        }
        
        public static string LIBCODE_ZT0_23 {
            get {
                return ResourceManager.GetString("LIBCODE_ZT0_23", resourceCulture);
            }
        }
        
        public static string LIBCODE_ZT0_24 {
            get {
                return ResourceManager.GetString("LIBCODE_ZT0_24", resourceCulture);
            }
        }
        
        public static string LIBCODE_ZT0_25 {
            get {
                return ResourceManager.GetString("LIBCODE_ZT0_25", resourceCulture);
            }
        }
        
        public static string LIBCODE_ZT0_26 {
            get {
                return ResourceManager.GetString("LIBCODE_ZT0_26", resourceCulture);
            }
        }
        
        public static string LIBCODE_ZT0_27 {
            get {
                return ResourceManager.GetString("LIBCODE_ZT0_27", resourceCulture);
            }
        }
        
        public static string LIBCODE_ZT0_28 {
            get {
                return ResourceManager.GetString("LIBCODE_ZT0_28", resourceCulture);
            }
        }
        
        public static string LIBCODE_ZT0_29 {
            get {
                return ResourceManager.GetString("LIBCODE_ZT0_29", resourceCulture);
            }
        }
        
        public static string LIBCODE_ZT0_3 {
            get {
                return ResourceManager.GetString("LIBCODE_ZT0_3", resourceCulture);
            }
        }
        
        public static string LIBCODE_ZT0_5 {
            get {
                return ResourceManager.GetString("LIBCODE_ZT0_5", resourceCulture);
            }
        }
        
        public static string LIBCODE_ZT0_6 {
            get {
                return ResourceManager.GetString("LIBCODE_ZT0_6", resourceCulture);
            }
        }
        
        public static string LIBCODE_ZT0_7 {
            get {
                return ResourceManager.GetString("LIBCODE_ZT0_7", resourceCulture);
            }
        }
        
        public static string LIBCODE_ZT0_8 {
            get {
                return ResourceManager.GetString("LIBCODE_ZT0_8", resourceCulture);
            }
        }
        
        public static string LICENSE_ADDITIONALPOLLER_CHANGED_TO_FREEPOLLER {
            get {
                return ResourceManager.GetString("LICENSE_ADDITIONALPOLLER_CHANGED_TO_FREEPOLLER", resourceCulture);
            }
        }
        
        public static string LICENSE_EXPIRED {
            get {
                return ResourceManager.GetString("LICENSE_EXPIRED", resourceCulture);
            }
        }
        
        public static string LICENSE_EXPIRED_OR_MISSING {
            get {
                return ResourceManager.GetString("LICENSE_EXPIRED_OR_MISSING", resourceCulture);
            }
        }
        
        public static string LICENSE_FATAL_ERROR {
            get {
                return ResourceManager.GetString("LICENSE_FATAL_ERROR", resourceCulture);
            }
        }
        
        public static string LICENSE_FREEPOLLER_CHANGED_TO_ADDITIONALPOLLER {
            get {
                return ResourceManager.GetString("LICENSE_FREEPOLLER_CHANGED_TO_ADDITIONALPOLLER", resourceCulture);
            }
        }
        
        public static string LICENSE_MANAGER_NOTAVAILABLE {
            get {
                return ResourceManager.GetString("LICENSE_MANAGER_NOTAVAILABLE", resourceCulture);
            }
        }
        
        public static string LICENSE_MISSINGFEATURE {
            get {
                return ResourceManager.GetString("LICENSE_MISSINGFEATURE", resourceCulture);
            }
        }
        
        public static string LICENSE_NOT_FOUND {
            get {
                return ResourceManager.GetString("LICENSE_NOT_FOUND", resourceCulture);
            }
        }
        
        public static string LICENSE_NOT_FOUND2 {
            get {
                return ResourceManager.GetString("LICENSE_NOT_FOUND2", resourceCulture);
            }
        }
        
        public static string LICENSE_NOTALLOWED_INSTALL_TYPE {
            get {
                return ResourceManager.GetString("LICENSE_NOTALLOWED_INSTALL_TYPE", resourceCulture);
            }
        }
        
        public static string LICENSE_TRIAL_REMINDER {
            get {
                return ResourceManager.GetString("LICENSE_TRIAL_REMINDER", resourceCulture);
            }
        }
        
        public static string LICENSE_UNLIMITED_COUNT {
            get {
                return ResourceManager.GetString("LICENSE_UNLIMITED_COUNT", resourceCulture);
            }
        }
        
        public static string LicenseElementDisplayName_Nodes {
            get {
                return ResourceManager.GetString("LicenseElementDisplayName_Nodes", resourceCulture);
            }
        }
        
        public static string LicenseElementDisplayName_Volumes {
            get {
                return ResourceManager.GetString("LicenseElementDisplayName_Volumes", resourceCulture);
            }
        }
        
        public static string LICENSORGUI_01 {
            get {
                return ResourceManager.GetString("LICENSORGUI_01", resourceCulture);
            }
        }
        
        public static string LICENSORGUI_02 {
            get {
                return ResourceManager.GetString("LICENSORGUI_02", resourceCulture);
            }
        }
        
        public static string LICENSORGUI_03 {
            get {
                return ResourceManager.GetString("LICENSORGUI_03", resourceCulture);
            }
        }
        
        public static string LICENSORGUI_04 {
            get {
                return ResourceManager.GetString("LICENSORGUI_04", resourceCulture);
            }
        }
        
        public static string LICENSORGUI_05 {
            get {
                return ResourceManager.GetString("LICENSORGUI_05", resourceCulture);
            }
        }
        
        public static string LICENSORGUI_06 {
            get {
                return ResourceManager.GetString("LICENSORGUI_06", resourceCulture);
            }
        }
        
        public static string LICENSORGUI_07 {
            get {
                return ResourceManager.GetString("LICENSORGUI_07", resourceCulture);
            }
        }
        
        public static string LICENSORGUI_08 {
            get {
                return ResourceManager.GetString("LICENSORGUI_08", resourceCulture);
            }
        }
        
        public static string LICENSORGUI_09 {
            get {
                return ResourceManager.GetString("LICENSORGUI_09", resourceCulture);
            }
        }
        
        public static string LICENSORGUI_10 {
            get {
                return ResourceManager.GetString("LICENSORGUI_10", resourceCulture);
            }
        }
        
        public static string LICENSORGUI_11 {
            get {
                return ResourceManager.GetString("LICENSORGUI_11", resourceCulture);
            }
        }
        
        public static string LICENSORGUI_12 {
            get {
                return ResourceManager.GetString("LICENSORGUI_12", resourceCulture);
            }
        }
        
        public static string LICENSORGUI_13 {
            get {
                return ResourceManager.GetString("LICENSORGUI_13", resourceCulture);
            }
        }
        
        public static string LICENSORGUI_14 {
            get {
                return ResourceManager.GetString("LICENSORGUI_14", resourceCulture);
            }
        }
        
        public static string LICENSORGUI_15 {
            get {
                return ResourceManager.GetString("LICENSORGUI_15", resourceCulture);
            }
        }
        
        public static string LIMBUILDER_DEEFAULT_DESCRIPTION {
            get {
                return ResourceManager.GetString("LIMBUILDER_DEEFAULT_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string LogAdjuster_FusionApolloWebApi {
            get {
                return ResourceManager.GetString("LogAdjuster_FusionApolloWebApi", resourceCulture);
            }
        }
        
        public static string LogAdjuster_FusionUI {
            get {
                return ResourceManager.GetString("LogAdjuster_FusionUI", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_AM0_1 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_AM0_1", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_AM0_2 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_AM0_2", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_DP0_1 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_DP0_1", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_JM0_0 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_JM0_0", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_MD0_01 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_MD0_01", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_MD0_1 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_MD0_1", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_PS0_1 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_PS0_1", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_PS0_2 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_PS0_2", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_SO0_1 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_SO0_1", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_SO0_2 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_SO0_2", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TK0_1 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TK0_1", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TK0_2 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TK0_2", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TK0_3 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TK0_3", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TK0_4 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TK0_4", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TK0_5 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TK0_5", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TK0_6 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TK0_6", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TK0_7 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TK0_7", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_1 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_1", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_10 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_10", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_11 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_11", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_12 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_12", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_13 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_13", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_14 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_14", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_15 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_15", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_16 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_16", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_17 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_17", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_18 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_18", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_19 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_19", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_2 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_2", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_20 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_20", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_21 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_21", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_22 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_22", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_23 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_23", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_24 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_24", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_25 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_25", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_26 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_26", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_27 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_27", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_28 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_28", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_29 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_29", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_3 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_3", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_30 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_30", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_31 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_31", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_32 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_32", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_33 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_33", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_34 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_34", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_35 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_35", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_36 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_36", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_37 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_37", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_38 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_38", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_39 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_39", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_4 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_4", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_40 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_40", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_41 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_41", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_42 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_42", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_43 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_43", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_44 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_44", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_45 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_45", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_46 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_46", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_47 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_47", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_48 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_48", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_49 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_49", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_5 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_5", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_50 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_50", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_51 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_51", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_53 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_53", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_54 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_54", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_55 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_55", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_56 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_56", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_57 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_57", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_58 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_58", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_59 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_59", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_6 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_6", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_60 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_60", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_61 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_61", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_62 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_62", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_63 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_63", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_64 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_64", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_7 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_7", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_8 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_8", resourceCulture);
            }
        }
        
        public static string LogAdjusterCFGDATA_TM0_9 {
            get {
                return ResourceManager.GetString("LogAdjusterCFGDATA_TM0_9", resourceCulture);
            }
        }
        
        public static string LogAdjusterGUIDATA_IO0_1 {
            get {
                return ResourceManager.GetString("LogAdjusterGUIDATA_IO0_1", resourceCulture);
            }
        }
        
        public static string LogAdjusterGUIDATA_TM0_1 {
            get {
                return ResourceManager.GetString("LogAdjusterGUIDATA_TM0_1", resourceCulture);
            }
        }
        
        public static string LogAdjusterGUIDATA_TM0_2 {
            get {
                return ResourceManager.GetString("LogAdjusterGUIDATA_TM0_2", resourceCulture);
            }
        }
        
        public static string LogAdjusterGUIDATA_TM0_3 {
            get {
                return ResourceManager.GetString("LogAdjusterGUIDATA_TM0_3", resourceCulture);
            }
        }
        
        public static string LogAdjusterGUIDATA_TM0_4 {
            get {
                return ResourceManager.GetString("LogAdjusterGUIDATA_TM0_4", resourceCulture);
            }
        }
        
        public static string LogAdjusterGUIDATA_TM0_5 {
            get {
                return ResourceManager.GetString("LogAdjusterGUIDATA_TM0_5", resourceCulture);
            }
        }
        
        public static string LogAdjusterGUIDATA_TM0_6 {
            get {
                return ResourceManager.GetString("LogAdjusterGUIDATA_TM0_6", resourceCulture);
            }
        }
        
        public static string LogAdjusterGUIDATA_TM0_7 {
            get {
                return ResourceManager.GetString("LogAdjusterGUIDATA_TM0_7", resourceCulture);
            }
        }
        
        public static string LogAdjusterGUIDATA_TM0_8 {
            get {
                return ResourceManager.GetString("LogAdjusterGUIDATA_TM0_8", resourceCulture);
            }
        }
        
        public static string LogAdjusterGUIDATA_TM0_9 {
            get {
                return ResourceManager.GetString("LogAdjusterGUIDATA_TM0_9", resourceCulture);
            }
        }
        
        public static string LogLevel_alert {
            get {
                return ResourceManager.GetString("LogLevel_alert", resourceCulture);
            }
        }
        
        public static string LogLevel_all {
            get {
                return ResourceManager.GetString("LogLevel_all", resourceCulture);
            }
        }
        
        public static string LogLevel_critical {
            get {
                return ResourceManager.GetString("LogLevel_critical", resourceCulture);
            }
        }
        
        public static string LogLevel_debug {
            get {
                return ResourceManager.GetString("LogLevel_debug", resourceCulture);
            }
        }
        
        public static string LogLevel_emergency {
            get {
                return ResourceManager.GetString("LogLevel_emergency", resourceCulture);
            }
        }
        
        public static string LogLevel_error {
            get {
                return ResourceManager.GetString("LogLevel_error", resourceCulture);
            }
        }
        
        public static string LogLevel_fatal {
            get {
                return ResourceManager.GetString("LogLevel_fatal", resourceCulture);
            }
        }
        
        public static string LogLevel_fine {
            get {
                return ResourceManager.GetString("LogLevel_fine", resourceCulture);
            }
        }
        
        public static string LogLevel_finer {
            get {
                return ResourceManager.GetString("LogLevel_finer", resourceCulture);
            }
        }
        
        public static string LogLevel_finest {
            get {
                return ResourceManager.GetString("LogLevel_finest", resourceCulture);
            }
        }
        
        public static string LogLevel_info {
            get {
                return ResourceManager.GetString("LogLevel_info", resourceCulture);
            }
        }
        
        public static string LogLevel_notice {
            get {
                return ResourceManager.GetString("LogLevel_notice", resourceCulture);
            }
        }
        
        public static string LogLevel_off {
            get {
                return ResourceManager.GetString("LogLevel_off", resourceCulture);
            }
        }
        
        public static string LogLevel_severe {
            get {
                return ResourceManager.GetString("LogLevel_severe", resourceCulture);
            }
        }
        
        public static string LogLevel_trace {
            get {
                return ResourceManager.GetString("LogLevel_trace", resourceCulture);
            }
        }
        
        public static string LogLevel_verbose {
            get {
                return ResourceManager.GetString("LogLevel_verbose", resourceCulture);
            }
        }
        
        public static string LogLevel_warn {
            get {
                return ResourceManager.GetString("LogLevel_warn", resourceCulture);
            }
        }
        
        public static string MachineDescriptionAdditionalPoller {
            get {
                return ResourceManager.GetString("MachineDescriptionAdditionalPoller", resourceCulture);
            }
        }
        
        public static string MachineDescriptionAdditionalWebsite {
            get {
                return ResourceManager.GetString("MachineDescriptionAdditionalWebsite", resourceCulture);
            }
        }
        
        public static string MachineDescriptionPrimary {
            get {
                return ResourceManager.GetString("MachineDescriptionPrimary", resourceCulture);
            }
        }
        
        public static string MACROPARSERCODE_IBO_1 {
            get {
                return ResourceManager.GetString("MACROPARSERCODE_IBO_1", resourceCulture);
            }
        }
        
        public static string MACROPARSERCODE_IBO_2 {
            get {
                return ResourceManager.GetString("MACROPARSERCODE_IBO_2", resourceCulture);
            }
        }
        
        public static string MACROPARSERCODE_IBO_3 {
            get {
                return ResourceManager.GetString("MACROPARSERCODE_IBO_3", resourceCulture);
            }
        }
        
        public static string MACROPARSERCODE_IBO_4 {
            get {
                return ResourceManager.GetString("MACROPARSERCODE_IBO_4", resourceCulture);
            }
        }
    }
}
