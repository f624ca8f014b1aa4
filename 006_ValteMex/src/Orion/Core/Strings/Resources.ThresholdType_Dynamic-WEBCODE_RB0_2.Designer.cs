namespace ValteMex.Orion.Core.Strings {
    public partial class Resources {

        public static string ThresholdType_Dynamic {
            get {
                return ResourceManager.GetString("ThresholdType_Dynamic", resourceCulture);
            }
        }

        public static string ThresholdType_Global {
            get {
                return ResourceManager.GetString("ThresholdType_Global", resourceCulture);
            }
        }

        public static string ThresholdType_Static {
            get {
                return ResourceManager.GetString("ThresholdType_Static", resourceCulture);
            }
        }

        public static string Tilestack_Category_Applications {
            get {
                return ResourceManager.GetString("Tilestack_Category_Applications", resourceCulture);
            }
        }

        public static string Tilestack_Category_DatabaseInstances {
            get {
                return ResourceManager.GetString("Tilestack_Category_DatabaseInstances", resourceCulture);
            }
        }

        public static string Tilestack_Category_NetworkDevices {
            get {
                return ResourceManager.GetString("Tilestack_Category_NetworkDevices", resourceCulture);
            }
        }

        public static string Tilestack_Category_Servers {
            get {
                return ResourceManager.GetString("Tilestack_Category_Servers", resourceCulture);
            }
        }

        public static string Tilestack_Category_Storage {
            get {
                return ResourceManager.GetString("Tilestack_Category_Storage", resourceCulture);
            }
        }

        public static string Tilestack_Category_VirtualHosts {
            get {
                return ResourceManager.GetString("Tilestack_Category_VirtualHosts", resourceCulture);
            }
        }

        public static string Tilestack_Category_Websites {
            get {
                return ResourceManager.GetString("Tilestack_Category_Websites", resourceCulture);
            }
        }
        
        public static string TimeFormat_Ms {
            get {
                return ResourceManager.GetString("TimeFormat_Ms", resourceCulture);
            }
        }
        
        public static string TimeFormat_NoResponse {
            get {
                return ResourceManager.GetString("TimeFormat_NoResponse", resourceCulture);
            }
        }
        
        public static string TimePeriod_Every10Minutes {
            get {
                return ResourceManager.GetString("TimePeriod_Every10Minutes", resourceCulture);
            }
        }
        
        public static string TimePeriod_Every12Hours {
            get {
                return ResourceManager.GetString("TimePeriod_Every12Hours", resourceCulture);
            }
        }
        
        public static string TimePeriod_Every15Minutes {
            get {
                return ResourceManager.GetString("TimePeriod_Every15Minutes", resourceCulture);
            }
        }
        
        public static string TimePeriod_Every2Hours {
            get {
                return ResourceManager.GetString("TimePeriod_Every2Hours", resourceCulture);
            }
        }
        
        public static string TimePeriod_Every30Minutes {
            get {
                return ResourceManager.GetString("TimePeriod_Every30Minutes", resourceCulture);
            }
        }
        
        public static string TimePeriod_Every5Minutes {
            get {
                return ResourceManager.GetString("TimePeriod_Every5Minutes", resourceCulture);
            }
        }
        
        public static string TimePeriod_Every6Hours {
            get {
                return ResourceManager.GetString("TimePeriod_Every6Hours", resourceCulture);
            }
        }
        
        public static string TimePeriod_Every7Days {
            get {
                return ResourceManager.GetString("TimePeriod_Every7Days", resourceCulture);
            }
        }
        
        public static string TimePeriod_EveryHour {
            get {
                return ResourceManager.GetString("TimePeriod_EveryHour", resourceCulture);
            }
        }
        
        public static string TimePeriod_EveryMinute {
            get {
                return ResourceManager.GetString("TimePeriod_EveryMinute", resourceCulture);
            }
        }
        
        public static string TimePeriod_OneDay {
            get {
                return ResourceManager.GetString("TimePeriod_OneDay", resourceCulture);
            }
        }
        
        public static string TLD {
            get {
                return ResourceManager.GetString("TLD", resourceCulture);
            }
        }

        public static string TokenSubstException_ResourceFileNotFound_HelpfulHints {
            get {
                return ResourceManager.GetString("TokenSubstException_ResourceFileNotFound_HelpfulHints", resourceCulture);
            }
        }

        public static string TokenSubstException_ResourceFileNotFound_KbArticle {
            get {
                return ResourceManager.GetString("TokenSubstException_ResourceFileNotFound_KbArticle", resourceCulture);
            }
        }

        public static string TokenSubstException_ResourceFileNotFound_UserMessage {
            get {
                return ResourceManager.GetString("TokenSubstException_ResourceFileNotFound_UserMessage", resourceCulture);
            }
        }

        public static string TopologyConnections_AddNew {
            get {
                return ResourceManager.GetString("TopologyConnections_AddNew", resourceCulture);
            }
        }

        public static string TopologyConnections_DestinationHeader {
            get {
                return ResourceManager.GetString("TopologyConnections_DestinationHeader", resourceCulture);
            }
        }

        public static string TopologyConnections_NoConnections {
            get {
                return ResourceManager.GetString("TopologyConnections_NoConnections", resourceCulture);
            }
        }

        public static string TopologyConnections_SourceHeader {
            get {
                return ResourceManager.GetString("TopologyConnections_SourceHeader", resourceCulture);
            }
        }

        public static string TotalDiskIOPS_Axis_Label {
            get {
                return ResourceManager.GetString("TotalDiskIOPS_Axis_Label", resourceCulture);
            }
        }

        public static string Translated_Footer_String {
            get {
                return ResourceManager.GetString("Translated_Footer_String", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO_1 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO_1", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO_10 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO_10", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO_11 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO_11", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO_12 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO_12", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO_13 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO_13", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO_14 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO_14", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO_15 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO_15", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO_16 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO_16", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO_17 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO_17", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO_18 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO_18", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO_19 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO_19", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO_2 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO_2", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO_20 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO_20", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO_21 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO_21", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO_22 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO_22", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO_23 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO_23", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO_24 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO_24", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO_25 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO_25", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO_26 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO_26", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO_27 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO_27", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO_28 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO_28", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO_29 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO_29", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO_3 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO_3", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO_30 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO_30", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO_31 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO_31", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO_32 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO_32", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO_4 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO_4", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO_5 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO_5", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO_6 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO_6", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO_7 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO_7", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO_8 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO_8", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO_9 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO_9", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO0_0 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO0_0", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO0_1 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO0_1", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO0_2 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO0_2", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO0_3 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO0_3", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO0_4 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO0_4", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO0_5 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO0_5", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO0_6 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO0_6", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_SO0_7 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_SO0_7", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_YK0_1 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_YK0_1", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_YK0_10 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_YK0_10", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_YK0_11 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_YK0_11", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_YK0_12 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_YK0_12", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_YK0_13 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_YK0_13", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_YK0_14 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_YK0_14", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_YK0_15 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_YK0_15", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_YK0_16 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_YK0_16", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_YK0_2 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_YK0_2", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_YK0_3 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_YK0_3", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_YK0_4 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_YK0_4", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_YK0_5 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_YK0_5", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_YK0_6 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_YK0_6", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_YK0_7 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_YK0_7", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_YK0_8 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_YK0_8", resourceCulture);
            }
        }

        public static string TRAPSERVICECODE_YK0_9 {
            get {
                return ResourceManager.GetString("TRAPSERVICECODE_YK0_9", resourceCulture);
            }
        }

        public static string TriggeringObjectOnNode {
            get {
                return ResourceManager.GetString("TriggeringObjectOnNode", resourceCulture);
            }
        }

        public static string UIDATA_TM0_1 {
            get {
                return ResourceManager.GetString("UIDATA_TM0_1", resourceCulture);
            }
        }

        public static string UIDATA_TM0_10 {
            get {
                return ResourceManager.GetString("UIDATA_TM0_10", resourceCulture);
            }
        }

        public static string UIDATA_TM0_11 {
            get {
                return ResourceManager.GetString("UIDATA_TM0_11", resourceCulture);
            }
        }

        public static string UIDATA_TM0_12 {
            get {
                return ResourceManager.GetString("UIDATA_TM0_12", resourceCulture);
            }
        }

        public static string UIDATA_TM0_13 {
            get {
                return ResourceManager.GetString("UIDATA_TM0_13", resourceCulture);
            }
        }

        public static string UIDATA_TM0_14 {
            get {
                return ResourceManager.GetString("UIDATA_TM0_14", resourceCulture);
            }
        }

        public static string UIDATA_TM0_15 {
            get {
                return ResourceManager.GetString("UIDATA_TM0_15", resourceCulture);
            }
        }

        public static string UIDATA_TM0_16 {
            get {
                return ResourceManager.GetString("UIDATA_TM0_16", resourceCulture);
            }
        }

        public static string UIDATA_TM0_17 {
            get {
                return ResourceManager.GetString("UIDATA_TM0_17", resourceCulture);
            }
        }

        public static string UIDATA_TM0_18 {
            get {
                return ResourceManager.GetString("UIDATA_TM0_18", resourceCulture);
            }
        }

        public static string UIDATA_TM0_19 {
            get {
                return ResourceManager.GetString("UIDATA_TM0_19", resourceCulture);
            }
        }

        public static string UIDATA_TM0_2 {
            get {
                return ResourceManager.GetString("UIDATA_TM0_2", resourceCulture);
            }
        }

        public static string UIDATA_TM0_20 {
            get {
                return ResourceManager.GetString("UIDATA_TM0_20", resourceCulture);
            }
        }

        public static string UIDATA_TM0_21 {
            get {
                return ResourceManager.GetString("UIDATA_TM0_21", resourceCulture);
            }
        }

        public static string UIDATA_TM0_22 {
            get {
                return ResourceManager.GetString("UIDATA_TM0_22", resourceCulture);
            }
        }

        public static string UIDATA_TM0_23 {
            get {
                return ResourceManager.GetString("UIDATA_TM0_23", resourceCulture);
            }
        }

        public static string UIDATA_TM0_24 {
            get {
                return ResourceManager.GetString("UIDATA_TM0_24", resourceCulture);
            }
        }

        public static string UIDATA_TM0_25 {
            get {
                return ResourceManager.GetString("UIDATA_TM0_25", resourceCulture);
            }
        }

        public static string UIDATA_TM0_26 {
            get {
                return ResourceManager.GetString("UIDATA_TM0_26", resourceCulture);
            }
        }

        public static string UIDATA_TM0_27 {
            get {
                return ResourceManager.GetString("UIDATA_TM0_27", resourceCulture);
            }
        }

        public static string UIDATA_TM0_28 {
            get {
                return ResourceManager.GetString("UIDATA_TM0_28", resourceCulture);
            }
        }

        public static string UIDATA_TM0_29 {
            get {
                return ResourceManager.GetString("UIDATA_TM0_29", resourceCulture);
            }
        }

        public static string UIDATA_TM0_3 {
            get {
                return ResourceManager.GetString("UIDATA_TM0_3", resourceCulture);
            }
        }

        public static string UIDATA_TM0_30 {
            get {
                return ResourceManager.GetString("UIDATA_TM0_30", resourceCulture);
            }
        }

        public static string UIDATA_TM0_31 {
            get {
                return ResourceManager.GetString("UIDATA_TM0_31", resourceCulture);
            }
        }

        public static string UIDATA_TM0_32 {
            get {
                return ResourceManager.GetString("UIDATA_TM0_32", resourceCulture);
            }
        }

        public static string UIDATA_TM0_33 {
            get {
                return ResourceManager.GetString("UIDATA_TM0_33", resourceCulture);
            }
        }

        public static string UIDATA_TM0_4 {
            get {
                return ResourceManager.GetString("UIDATA_TM0_4", resourceCulture);
            }
        }

        public static string UIDATA_TM0_5 {
            get {
                return ResourceManager.GetString("UIDATA_TM0_5", resourceCulture);
            }
        }

        public static string UIDATA_TM0_6 {
            get {
                return ResourceManager.GetString("UIDATA_TM0_6", resourceCulture);
            }
        }

        public static string UIDATA_TM0_7 {
            get {
                return ResourceManager.GetString("UIDATA_TM0_7", resourceCulture);
            }
        }

        public static string UIDATA_TM0_8 {
            get {
                return ResourceManager.GetString("UIDATA_TM0_8", resourceCulture);
            }
        }

        public static string UIDATA_TM0_9 {
            get {
                return ResourceManager.GetString("UIDATA_TM0_9", resourceCulture);
            }
        }

        public static string UnresponsiveValteMexSitesSelectedMessage_Body {
            get {
                return ResourceManager.GetString("UnresponsiveValteMexSitesSelectedMessage_Body", resourceCulture);
            }
        }

        public static string UnresponsiveValteMexSitesSelectedMessage_Title {
            get {
                return ResourceManager.GetString("UnresponsiveValteMexSitesSelectedMessage_Title", resourceCulture);
            }
        }

        public static string VB_APP_ERR_MSG_CW_PCE_01 {
            get {
                return ResourceManager.GetString("VB_APP_ERR_MSG_CW_PCE_01", resourceCulture);
            }
        }

        public static string VB_APP_ERR_TITLE_CW_PCE_02 {
            get {
                return ResourceManager.GetString("VB_APP_ERR_TITLE_CW_PCE_02", resourceCulture);
            }
        }

        public static string ViewGroupName_node_details {
            get {
                return ResourceManager.GetString("ViewGroupName_node_details", resourceCulture);
            }
        }

        public static string ViewTitle_ActiveAlert_details {
            get {
                return ResourceManager.GetString("ViewTitle_ActiveAlert_details", resourceCulture);
            }
        }

        public static string ViewTitle_current_top_10_lists {
            get {
                return ResourceManager.GetString("ViewTitle_current_top_10_lists", resourceCulture);
            }
        }

        public static string ViewTitle_custom_summary {
            get {
                return ResourceManager.GetString("ViewTitle_custom_summary", resourceCulture);
            }
        }

        public static string ViewTitle_group_details {
            get {
                return ResourceManager.GetString("ViewTitle_group_details", resourceCulture);
            }
        }

        public static string ViewTitle_groups_summary {
            get {
                return ResourceManager.GetString("ViewTitle_groups_summary", resourceCulture);
            }
        }

        public static string ViewTitle_network_trends {
            get {
                return ResourceManager.GetString("ViewTitle_network_trends", resourceCulture);
            }
        }

        public static string ViewTitle_node_details {
            get {
                return ResourceManager.GetString("ViewTitle_node_details", resourceCulture);
            }
        }

        public static string ViewTitle_orion_summary_home {
            get {
                return ResourceManager.GetString("ViewTitle_orion_summary_home", resourceCulture);
            }
        }

        public static string ViewTitle_problem_areas {
            get {
                return ResourceManager.GetString("ViewTitle_problem_areas", resourceCulture);
            }
        }

        public static string ViewTitle_vital_stats {
            get {
                return ResourceManager.GetString("ViewTitle_vital_stats", resourceCulture);
            }
        }

        public static string ViewTitle_volume_details {
            get {
                return ResourceManager.GetString("ViewTitle_volume_details", resourceCulture);
            }
        }

        public static string Volume_Not_Found_Message {
            get {
                return ResourceManager.GetString("Volume_Not_Found_Message", resourceCulture);
            }
        }

        public static string VolumeChartsV2_Title_1 {
            get {
                return ResourceManager.GetString("VolumeChartsV2_Title_1", resourceCulture);
            }
        }

        public static string VolumeChartsV2_Title_2 {
            get {
                return ResourceManager.GetString("VolumeChartsV2_Title_2", resourceCulture);
            }
        }

        public static string VolumeChartsV2_Title_3 {
            get {
                return ResourceManager.GetString("VolumeChartsV2_Title_3", resourceCulture);
            }
        }

        public static string VolumeChartsV2_Title_4 {
            get {
                return ResourceManager.GetString("VolumeChartsV2_Title_4", resourceCulture);
            }
        }

        public static string VolumeType_CompactDisk {
            get {
                return ResourceManager.GetString("VolumeType_CompactDisk", resourceCulture);
            }
        }

        public static string VolumeType_FixedDisk {
            get {
                return ResourceManager.GetString("VolumeType_FixedDisk", resourceCulture);
            }
        }

        public static string VolumeType_FlashMemory {
            get {
                return ResourceManager.GetString("VolumeType_FlashMemory", resourceCulture);
            }
        }

        public static string VolumeType_FloppyDisk {
            get {
                return ResourceManager.GetString("VolumeType_FloppyDisk", resourceCulture);
            }
        }

        public static string VolumeType_MountPoint {
            get {
                return ResourceManager.GetString("VolumeType_MountPoint", resourceCulture);
            }
        }

        public static string VolumeType_NetworkDisk {
            get {
                return ResourceManager.GetString("VolumeType_NetworkDisk", resourceCulture);
            }
        }

        public static string VolumeType_Other {
            get {
                return ResourceManager.GetString("VolumeType_Other", resourceCulture);
            }
        }

        public static string VolumeType_RAM {
            get {
                return ResourceManager.GetString("VolumeType_RAM", resourceCulture);
            }
        }

        public static string VolumeType_RAMDisk {
            get {
                return ResourceManager.GetString("VolumeType_RAMDisk", resourceCulture);
            }
        }

        public static string VolumeType_RemovableDisk {
            get {
                return ResourceManager.GetString("VolumeType_RemovableDisk", resourceCulture);
            }
        }

        public static string VolumeType_Unknown {
            get {
                return ResourceManager.GetString("VolumeType_Unknown", resourceCulture);
            }
        }

        public static string VolumeType_VirtualMemory {
            get {
                return ResourceManager.GetString("VolumeType_VirtualMemory", resourceCulture);
            }
        }

        public static string WEB_DatabaseDetails_ManagedInstance {
            get {
                return ResourceManager.GetString("WEB_DatabaseDetails_ManagedInstance", resourceCulture);
            }
        }

        public static string Web_Resource_HistoryOfAlertOnObject_Title {
            get {
                return ResourceManager.GetString("Web_Resource_HistoryOfAlertOnObject_Title", resourceCulture);
            }
        }

        public static string Web_Resource_NodeNotesHistory_Title {
            get {
                return ResourceManager.GetString("Web_Resource_NodeNotesHistory_Title", resourceCulture);
            }
        }

        public static string WEB_SQL_ERR_1 {
            get {
                return ResourceManager.GetString("WEB_SQL_ERR_1", resourceCulture);
            }
        }

        public static string WEB_UnknownAzureInstance {
            get {
                return ResourceManager.GetString("WEB_UnknownAzureInstance", resourceCulture);
            }
        }

        public static string WEBCODE_AY0_48 {
            get {
                return ResourceManager.GetString("WEBCODE_AY0_48", resourceCulture);
            }
        }

        public static string WEBCODE_ET_01 {
            get {
                return ResourceManager.GetString("WEBCODE_ET_01", resourceCulture);
            }
        }

        public static string WEBCODE_ET_02 {
            get {
                return ResourceManager.GetString("WEBCODE_ET_02", resourceCulture);
            }
        }

        public static string WEBCODE_ET_03 {
            get {
                return ResourceManager.GetString("WEBCODE_ET_03", resourceCulture);
            }
        }

        public static string WEBCODE_ET_04 {
            get {
                return ResourceManager.GetString("WEBCODE_ET_04", resourceCulture);
            }
        }

        public static string WEBCODE_OM0_01 {
            get {
                return ResourceManager.GetString("WEBCODE_OM0_01", resourceCulture);
            }
        }

        public static string WEBCODE_OM0_02 {
            get {
                return ResourceManager.GetString("WEBCODE_OM0_02", resourceCulture);
            }
        }

        public static string WEBCODE_OM0_03 {
            get {
                return ResourceManager.GetString("WEBCODE_OM0_03", resourceCulture);
            }
        }

        public static string WEBCODE_OM0_04 {
            get {
                return ResourceManager.GetString("WEBCODE_OM0_04", resourceCulture);
            }
        }

        public static string WEBCODE_OM0_05 {
            get {
                return ResourceManager.GetString("WEBCODE_OM0_05", resourceCulture);
            }
        }

        public static string WEBCODE_OM0_06 {
            get {
                return ResourceManager.GetString("WEBCODE_OM0_06", resourceCulture);
            }
        }

        public static string WEBCODE_OM0_07 {
            get {
                return ResourceManager.GetString("WEBCODE_OM0_07", resourceCulture);
            }
        }

        public static string WEBCODE_PC0_1 {
            get {
                return ResourceManager.GetString("WEBCODE_PC0_1", resourceCulture);
            }
        }

        public static string WEBCODE_PC0_2 {
            get {
                return ResourceManager.GetString("WEBCODE_PC0_2", resourceCulture);
            }
        }

        public static string WEBCODE_PC0_3 {
            get {
                return ResourceManager.GetString("WEBCODE_PC0_3", resourceCulture);
            }
        }

        public static string WEBCODE_PC0_4 {
            get {
                return ResourceManager.GetString("WEBCODE_PC0_4", resourceCulture);
            }
        }

        public static string WEBCODE_PS_01 {
            get {
                return ResourceManager.GetString("WEBCODE_PS_01", resourceCulture);
            }
        }

        public static string WEBCODE_PS0_1 {
            get {
                return ResourceManager.GetString("WEBCODE_PS0_1", resourceCulture);
            }
        }

        public static string WEBCODE_PS0_2 {
            get {
                return ResourceManager.GetString("WEBCODE_PS0_2", resourceCulture);
            }
        }

        public static string WEBCODE_PS0_28 {
            get {
                return ResourceManager.GetString("WEBCODE_PS0_28", resourceCulture);
            }
        }

        public static string WEBCODE_PS0_29 {
            get {
                return ResourceManager.GetString("WEBCODE_PS0_29", resourceCulture);
            }
        }

        public static string WEBCODE_PS0_3 {
            get {
                return ResourceManager.GetString("WEBCODE_PS0_3", resourceCulture);
            }
        }

        public static string WEBCODE_PS0_30 {
            get {
                return ResourceManager.GetString("WEBCODE_PS0_30", resourceCulture);
            }
        }

        public static string WEBCODE_PS0_31 {
            get {
                return ResourceManager.GetString("WEBCODE_PS0_31", resourceCulture);
            }
        }

        public static string WEBCODE_PS0_32 {
            get {
                return ResourceManager.GetString("WEBCODE_PS0_32", resourceCulture);
            }
        }

        public static string WEBCODE_PS0_34 {
            get {
                return ResourceManager.GetString("WEBCODE_PS0_34", resourceCulture);
            }
        }

        public static string WEBCODE_PS0_35 {
            get {
                return ResourceManager.GetString("WEBCODE_PS0_35", resourceCulture);
            }
        }

        public static string WEBCODE_PS0_36 {
            get {
                return ResourceManager.GetString("WEBCODE_PS0_36", resourceCulture);
            }
        }

        public static string WEBCODE_PS0_37 {
            get {
                return ResourceManager.GetString("WEBCODE_PS0_37", resourceCulture);
            }
        }

        public static string WEBCODE_PS0_38 {
            get {
                return ResourceManager.GetString("WEBCODE_PS0_38", resourceCulture);
            }
        }

        public static string WEBCODE_PS0_39 {
            get {
                return ResourceManager.GetString("WEBCODE_PS0_39", resourceCulture);
            }
        }

        public static string WEBCODE_PS0_40 {
            get {
                return ResourceManager.GetString("WEBCODE_PS0_40", resourceCulture);
            }
        }

        public static string WEBCODE_PS0_41 {
            get {
                return ResourceManager.GetString("WEBCODE_PS0_41", resourceCulture);
            }
        }

        public static string WEBCODE_PS0_42 {
            get {
                return ResourceManager.GetString("WEBCODE_PS0_42", resourceCulture);
            }
        }

        public static string WEBCODE_PS0_43 {
            get {
                return ResourceManager.GetString("WEBCODE_PS0_43", resourceCulture);
            }
        }

        public static string WEBCODE_RB0_1 {
            get {
                return ResourceManager.GetString("WEBCODE_RB0_1", resourceCulture);
            }
        }

        public static string WEBCODE_RB0_2 {
            get {
                return ResourceManager.GetString("WEBCODE_RB0_2", resourceCulture);
            }
        }
    }
}
