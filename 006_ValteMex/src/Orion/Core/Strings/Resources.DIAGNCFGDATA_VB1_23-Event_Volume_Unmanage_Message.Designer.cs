namespace ValteMex.Orion.Core.Strings {
    public partial class Resources {
        
        public static string DIAGNCFGDATA_VB1_23 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_23", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_24 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_24", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_25 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_25", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_26 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_26", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_27 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_27", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_28 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_28", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_29 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_29", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_3 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_3", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_30 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_30", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_31 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_31", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_32 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_32", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_33 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_33", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_34 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_34", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_35 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_35", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_36 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_36", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_37 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_37", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_38 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_38", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_39 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_39", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_4 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_4", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_40 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_40", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_41 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_41", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_42 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_42", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_43 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_43", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_44 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_44", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_45 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_45", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_46 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_46", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_47 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_47", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_48 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_48", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_49 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_49", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_5 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_5", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_50 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_50", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_51 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_51", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_52 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_52", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_53 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_53", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_54 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_54", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_55 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_55", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_56 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_56", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_57 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_57", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_58 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_58", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_59 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_59", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_6 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_6", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_60 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_60", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_61 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_61", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_62 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_62", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_63 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_63", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_64 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_64", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_65 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_65", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_66 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_66", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_67 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_67", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_68 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_68", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_69 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_69", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_7 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_7", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_70 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_70", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_71 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_71", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_72 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_72", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_73 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_73", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_74 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_74", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_75 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_75", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_76 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_76", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_77 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_77", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_78 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_78", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_79 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_79", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_8 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_8", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_80 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_80", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_81 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_81", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_82 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_82", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_83 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_83", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_84 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_84", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_85 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_85", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_86 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_86", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_87 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_87", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_88 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_88", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_89 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_89", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_9 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_9", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_90 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_90", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_91 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_91", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_92 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_92", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_93 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_93", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_94 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_94", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_95 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_95", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_96 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_96", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_97 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_97", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_98 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_98", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB1_99 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB1_99", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB2_1 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB2_1", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB2_2 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB2_2", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB2_3 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB2_3", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB2_4 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB2_4", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB2_5 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB2_5", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB2_6 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB2_6", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VB2_7 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VB2_7", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VS0_1 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VS0_1", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VS0_2 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VS0_2", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VS0_3 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VS0_3", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VS0_4 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VS0_4", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VS0_5 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VS0_5", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_VT0_1 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_VT0_1", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_YP0_1 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_YP0_1", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_YP0_2 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_YP0_2", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_YP0_3 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_YP0_3", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_YP0_4 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_YP0_4", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_YP0_5 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_YP0_5", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_YP0_6 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_YP0_6", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_YP0_7 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_YP0_7", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_YP0_8 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_YP0_8", resourceCulture);
            }
        }
        
        public static string DIAGNCFGDATA_YP0_9 {
            get {
                return ResourceManager.GetString("DIAGNCFGDATA_YP0_9", resourceCulture);
            }
        }
        
        public static string DIAGNCODE_IO1_1 {
            get {
                return ResourceManager.GetString("DIAGNCODE_IO1_1", resourceCulture);
            }
        }
        
        public static string DIAGNCODE_VB1_1 {
            get {
                return ResourceManager.GetString("DIAGNCODE_VB1_1", resourceCulture);
            }
        }
        
        public static string DIAGNCODE_VB1_10 {
            get {
                return ResourceManager.GetString("DIAGNCODE_VB1_10", resourceCulture);
            }
        }
        
        public static string DIAGNCODE_VB1_11 {
            get {
                return ResourceManager.GetString("DIAGNCODE_VB1_11", resourceCulture);
            }
        }
        
        public static string DIAGNCODE_VB1_12 {
            get {
                return ResourceManager.GetString("DIAGNCODE_VB1_12", resourceCulture);
            }
        }
        
        public static string DIAGNCODE_VB1_13 {
            get {
                return ResourceManager.GetString("DIAGNCODE_VB1_13", resourceCulture);
            }
        }
        
        public static string DIAGNCODE_VB1_14 {
            get {
                return ResourceManager.GetString("DIAGNCODE_VB1_14", resourceCulture);
            }
        }
        
        public static string DIAGNCODE_VB1_15 {
            get {
                return ResourceManager.GetString("DIAGNCODE_VB1_15", resourceCulture);
            }
        }
        
        public static string DIAGNCODE_VB1_3 {
            get {
                return ResourceManager.GetString("DIAGNCODE_VB1_3", resourceCulture);
            }
        }
        
        public static string DIAGNCODE_VB1_4 {
            get {
                return ResourceManager.GetString("DIAGNCODE_VB1_4", resourceCulture);
            }
        }
        
        public static string DIAGNCODE_VB1_5 {
            get {
                return ResourceManager.GetString("DIAGNCODE_VB1_5", resourceCulture);
            }
        }
        
        public static string DIAGNCODE_VB1_6 {
            get {
                return ResourceManager.GetString("DIAGNCODE_VB1_6", resourceCulture);
            }
        }
        
        public static string DIAGNCODE_VB1_7 {
            get {
                return ResourceManager.GetString("DIAGNCODE_VB1_7", resourceCulture);
            }
        }
        
        public static string DIAGNCODE_VB1_8 {
            get {
                return ResourceManager.GetString("DIAGNCODE_VB1_8", resourceCulture);
            }
        }
        
        public static string Diagnostics_Advise_Message {
            get {
                return ResourceManager.GetString("Diagnostics_Advise_Message", resourceCulture);
            }
        }
        
        public static string Diagnostics_Carsh_Dumps_Category_Title {
            get {
                return ResourceManager.GetString("Diagnostics_Carsh_Dumps_Category_Title", resourceCulture);
            }
        }
        
        public static string Diagnostics_Configuration_Files_Category_Title {
            get {
                return ResourceManager.GetString("Diagnostics_Configuration_Files_Category_Title", resourceCulture);
            }
        }
        
        public static string Diagnostics_ContentsOf_Sites {
            get {
                return ResourceManager.GetString("Diagnostics_ContentsOf_Sites", resourceCulture);
            }
        }
        
        public static string Diagnostics_Database_Configuration_and_Statistics_Category_Title {
            get {
                return ResourceManager.GetString("Diagnostics_Database_Configuration_and_Statistics_Category_Title", resourceCulture);
            }
        }
        
        public static string Diagnostics_Database_Credential_Title {
            get {
                return ResourceManager.GetString("Diagnostics_Database_Credential_Title", resourceCulture);
            }
        }
        
        public static string Diagnostics_Database_Data_Category_Title {
            get {
                return ResourceManager.GetString("Diagnostics_Database_Data_Category_Title", resourceCulture);
            }
        }
        
        public static string Diagnostics_Log_Files_Category_Title {
            get {
                return ResourceManager.GetString("Diagnostics_Log_Files_Category_Title", resourceCulture);
            }
        }
        
        public static string Diagnostics_PollingDbFiles_Category_Title {
            get {
                return ResourceManager.GetString("Diagnostics_PollingDbFiles_Category_Title", resourceCulture);
            }
        }
        
        public static string Diagnostics_System_Information_Category_Title {
            get {
                return ResourceManager.GetString("Diagnostics_System_Information_Category_Title", resourceCulture);
            }
        }
        
        public static string Discovery_Failed {
            get {
                return ResourceManager.GetString("Discovery_Failed", resourceCulture);
            }
        }
        
        public static string Discovery_Failed_Text_Import {
            get {
                return ResourceManager.GetString("Discovery_Failed_Text_Import", resourceCulture);
            }
        }
        
        public static string Discovery_Failed_Text_Import_License {
            get {
                return ResourceManager.GetString("Discovery_Failed_Text_Import_License", resourceCulture);
            }
        }
        
        public static string Discovery_Failed_Text_Import_License_Detailed {
            get {
                return ResourceManager.GetString("Discovery_Failed_Text_Import_License_Detailed", resourceCulture);
            }
        }
        
        public static string Discovery_Failed_Text_Import_Plugin_Detailed {
            get {
                return ResourceManager.GetString("Discovery_Failed_Text_Import_Plugin_Detailed", resourceCulture);
            }
        }
        
        public static string Discovery_Failed_Text_Run {
            get {
                return ResourceManager.GetString("Discovery_Failed_Text_Run", resourceCulture);
            }
        }
        
        public static string Discovery_NetworkSonarWizard_DiscoveryScheduling {
            get {
                return ResourceManager.GetString("Discovery_NetworkSonarWizard_DiscoveryScheduling", resourceCulture);
            }
        }
        
        public static string Discovery_NetworkSonarWizard_DiscoverySettings {
            get {
                return ResourceManager.GetString("Discovery_NetworkSonarWizard_DiscoverySettings", resourceCulture);
            }
        }
        
        public static string Discovery_NetworkSonarWizard_MonitoringSettings {
            get {
                return ResourceManager.GetString("Discovery_NetworkSonarWizard_MonitoringSettings", resourceCulture);
            }
        }
        
        public static string Discovery_NetworkSonarWizard_Network {
            get {
                return ResourceManager.GetString("Discovery_NetworkSonarWizard_Network", resourceCulture);
            }
        }
        
        public static string Discovery_NetworkSonarWizard_SNMP {
            get {
                return ResourceManager.GetString("Discovery_NetworkSonarWizard_SNMP", resourceCulture);
            }
        }
        
        public static string Discovery_NetworkSonarWizard_Welcome {
            get {
                return ResourceManager.GetString("Discovery_NetworkSonarWizard_Welcome", resourceCulture);
            }
        }
        
        public static string Discovery_Succeeded {
            get {
                return ResourceManager.GetString("Discovery_Succeeded", resourceCulture);
            }
        }
        
        public static string Discovery_Succeeded_Text_Run {
            get {
                return ResourceManager.GetString("Discovery_Succeeded_Text_Run", resourceCulture);
            }
        }
        
        public static string Discovery_Succeeded_Text_Run_Import {
            get {
                return ResourceManager.GetString("Discovery_Succeeded_Text_Run_Import", resourceCulture);
            }
        }
        
        public static string DiscoveryBL_DicoveryDeletingJobError {
            get {
                return ResourceManager.GetString("DiscoveryBL_DicoveryDeletingJobError", resourceCulture);
            }
        }
        
        public static string DiscoveryBL_DiscoveryDeletingIgnoredInterfaceError {
            get {
                return ResourceManager.GetString("DiscoveryBL_DiscoveryDeletingIgnoredInterfaceError", resourceCulture);
            }
        }
        
        public static string DiscoveryBL_DiscoveryDeletingIgnoredNodeError {
            get {
                return ResourceManager.GetString("DiscoveryBL_DiscoveryDeletingIgnoredNodeError", resourceCulture);
            }
        }
        
        public static string DiscoveryBL_DiscoveryDeletingIgnoredNodeError_Engine {
            get {
                return ResourceManager.GetString("DiscoveryBL_DiscoveryDeletingIgnoredNodeError_Engine", resourceCulture);
            }
        }
        
        public static string DiscoveryBL_DiscoveryDeletingIgnoredVolumeError {
            get {
                return ResourceManager.GetString("DiscoveryBL_DiscoveryDeletingIgnoredVolumeError", resourceCulture);
            }
        }
        
        public static string DiscoveryBL_DiscoveryHostAddressMissingError {
            get {
                return ResourceManager.GetString("DiscoveryBL_DiscoveryHostAddressMissingError", resourceCulture);
            }
        }
        
        public static string DiscoveryBL_DiscoveryInsertingIgnoredInterfaceError {
            get {
                return ResourceManager.GetString("DiscoveryBL_DiscoveryInsertingIgnoredInterfaceError", resourceCulture);
            }
        }
        
        public static string DiscoveryBL_DiscoveryInsertingIgnoredNodeError {
            get {
                return ResourceManager.GetString("DiscoveryBL_DiscoveryInsertingIgnoredNodeError", resourceCulture);
            }
        }
        
        public static string DiscoveryBL_DiscoveryInsertingIgnoredVolumeError {
            get {
                return ResourceManager.GetString("DiscoveryBL_DiscoveryInsertingIgnoredVolumeError", resourceCulture);
            }
        }
        
        public static string DiscoveryBL_DiscoveryJobCancellationError {
            get {
                return ResourceManager.GetString("DiscoveryBL_DiscoveryJobCancellationError", resourceCulture);
            }
        }
        
        public static string DISCOVERYPLUGIN_TMR001_Unknown_Vendor {
            get {
                return ResourceManager.GetString("DISCOVERYPLUGIN_TMR001_Unknown_Vendor", resourceCulture);
            }
        }
        
        public static string DISCOVERYPLUGIN_TMR002_Unknown_MachineType {
            get {
                return ResourceManager.GetString("DISCOVERYPLUGIN_TMR002_Unknown_MachineType", resourceCulture);
            }
        }
        
        public static string DISCOVERYPLUGIN_TMR003_SNMPv3_Credentials_Name {
            get {
                return ResourceManager.GetString("DISCOVERYPLUGIN_TMR003_SNMPv3_Credentials_Name", resourceCulture);
            }
        }
        
        public static string DiscoveryWizardResultsStep_1 {
            get {
                return ResourceManager.GetString("DiscoveryWizardResultsStep_1", resourceCulture);
            }
        }
        
        public static string DiscoveryWizardResultsStep_2 {
            get {
                return ResourceManager.GetString("DiscoveryWizardResultsStep_2", resourceCulture);
            }
        }
        
        public static string DiscoveryWizardResultsStep_3 {
            get {
                return ResourceManager.GetString("DiscoveryWizardResultsStep_3", resourceCulture);
            }
        }
        
        public static string DiscoveryWizardResultsStep_4 {
            get {
                return ResourceManager.GetString("DiscoveryWizardResultsStep_4", resourceCulture);
            }
        }
        
        public static string DiscoveryWizardResultsStep_5 {
            get {
                return ResourceManager.GetString("DiscoveryWizardResultsStep_5", resourceCulture);
            }
        }
        
        public static string DiscoveryWizardResultsStep_6 {
            get {
                return ResourceManager.GetString("DiscoveryWizardResultsStep_6", resourceCulture);
            }
        }
        
        public static string Drag_And_Drop_Resize_Handle_Tooltip_ColWidth {
            get {
                return ResourceManager.GetString("Drag_And_Drop_Resize_Handle_Tooltip_ColWidth", resourceCulture);
            }
        }
        
        public static string Drag_And_Drop_Resize_Handle_Tooltip_XSize {
            get {
                return ResourceManager.GetString("Drag_And_Drop_Resize_Handle_Tooltip_XSize", resourceCulture);
            }
        }
        
        public static string EmptyPasswordDialog_Button_ChangePassword {
            get {
                return ResourceManager.GetString("EmptyPasswordDialog_Button_ChangePassword", resourceCulture);
            }
        }
        
        public static string Entity_interfaces {
            get {
                return ResourceManager.GetString("Entity_interfaces", resourceCulture);
            }
        }
        
        public static string Entity_nodes {
            get {
                return ResourceManager.GetString("Entity_nodes", resourceCulture);
            }
        }
        
        public static string Entity_volumes {
            get {
                return ResourceManager.GetString("Entity_volumes", resourceCulture);
            }
        }
        
        public static string EvaluationMethod_Best {
            get {
                return ResourceManager.GetString("EvaluationMethod_Best", resourceCulture);
            }
        }
        
        public static string EvaluationMethod_Mixed {
            get {
                return ResourceManager.GetString("EvaluationMethod_Mixed", resourceCulture);
            }
        }
        
        public static string EvaluationMethod_Worst {
            get {
                return ResourceManager.GetString("EvaluationMethod_Worst", resourceCulture);
            }
        }
        
        public static string EvaluatonBanner_Title {
            get {
                return ResourceManager.GetString("EvaluatonBanner_Title", resourceCulture);
            }
        }
        
        public static string Event_Volume_Remanage {
            get {
                return ResourceManager.GetString("Event_Volume_Remanage", resourceCulture);
            }
        }
        
        public static string Event_Volume_Remanage_Message {
            get {
                return ResourceManager.GetString("Event_Volume_Remanage_Message", resourceCulture);
            }
        }
        
        public static string Event_Volume_Unmanage {
            get {
                return ResourceManager.GetString("Event_Volume_Unmanage", resourceCulture);
            }
        }
        
        public static string Event_Volume_Unmanage_Message {
            get {
                return ResourceManager.GetString("Event_Volume_Unmanage_Message", resourceCulture);
            }
        }
    }
}
