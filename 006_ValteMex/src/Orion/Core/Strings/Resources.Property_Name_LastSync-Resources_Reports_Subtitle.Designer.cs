namespace ValteMex.Orion.Core.Strings {
    public partial class Resources {

        public static string Property_Name_LastSync {
            get {
                return ResourceManager.GetString("Property_Name_LastSync", resourceCulture);
            }
        }
        
        public static string Property_Name_LoadAverage1 {
            get {
                return ResourceManager.GetString("Property_Name_LoadAverage1", resourceCulture);
            }
        }
        
        public static string Property_Name_LoadAverage15 {
            get {
                return ResourceManager.GetString("Property_Name_LoadAverage15", resourceCulture);
            }
        }
        
        public static string Property_Name_LoadAverage5 {
            get {
                return ResourceManager.GetString("Property_Name_LoadAverage5", resourceCulture);
            }
        }
        
        public static string Property_Name_Location {
            get {
                return ResourceManager.GetString("Property_Name_Location", resourceCulture);
            }
        }
        
        public static string Property_Name_MachineType {
            get {
                return ResourceManager.GetString("Property_Name_MachineType", resourceCulture);
            }
        }
        
        public static string Property_Name_MaxResponseTime {
            get {
                return ResourceManager.GetString("Property_Name_MaxResponseTime", resourceCulture);
            }
        }
        
        public static string Property_Name_MemoryUsed {
            get {
                return ResourceManager.GetString("Property_Name_MemoryUsed", resourceCulture);
            }
        }
        
        public static string Property_Name_MinResponseTime {
            get {
                return ResourceManager.GetString("Property_Name_MinResponseTime", resourceCulture);
            }
        }
        
        public static string Property_Name_Name {
            get {
                return ResourceManager.GetString("Property_Name_Name", resourceCulture);
            }
        }
        
        public static string Property_Name_NextPoll {
            get {
                return ResourceManager.GetString("Property_Name_NextPoll", resourceCulture);
            }
        }
        
        public static string Property_Name_NextRediscovery {
            get {
                return ResourceManager.GetString("Property_Name_NextRediscovery", resourceCulture);
            }
        }
        
        public static string Property_Name_NodeID {
            get {
                return ResourceManager.GetString("Property_Name_NodeID", resourceCulture);
            }
        }
        
        public static string Property_Name_NodeName {
            get {
                return ResourceManager.GetString("Property_Name_NodeName", resourceCulture);
            }
        }
        
        public static string Property_Name_NodesData_Category {
            get {
                return ResourceManager.GetString("Property_Name_NodesData_Category", resourceCulture);
            }
        }
        
        public static string Property_Name_NodesData_CustomCategory {
            get {
                return ResourceManager.GetString("Property_Name_NodesData_CustomCategory", resourceCulture);
            }
        }
        
        public static string Property_Name_ObjectSubType {
            get {
                return ResourceManager.GetString("Property_Name_ObjectSubType", resourceCulture);
            }
        }
        
        public static string Property_Name_PercentLoss {
            get {
                return ResourceManager.GetString("Property_Name_PercentLoss", resourceCulture);
            }
        }
        
        public static string Property_Name_PercentMemoryUsed {
            get {
                return ResourceManager.GetString("Property_Name_PercentMemoryUsed", resourceCulture);
            }
        }
        
        public static string Property_Name_PolledStatus {
            get {
                return ResourceManager.GetString("Property_Name_PolledStatus", resourceCulture);
            }
        }
        
        public static string Property_Name_PollInterval {
            get {
                return ResourceManager.GetString("Property_Name_PollInterval", resourceCulture);
            }
        }
        
        public static string Property_Name_RediscoveryInterval {
            get {
                return ResourceManager.GetString("Property_Name_RediscoveryInterval", resourceCulture);
            }
        }
        
        public static string Property_Name_ResponseTime {
            get {
                return ResourceManager.GetString("Property_Name_ResponseTime", resourceCulture);
            }
        }
        
        public static string Property_Name_RWCommunity {
            get {
                return ResourceManager.GetString("Property_Name_RWCommunity", resourceCulture);
            }
        }
        
        public static string Property_Name_RWSNMPv3AuthKey {
            get {
                return ResourceManager.GetString("Property_Name_RWSNMPv3AuthKey", resourceCulture);
            }
        }
        
        public static string Property_Name_RWSNMPv3AuthKeyIsPwd {
            get {
                return ResourceManager.GetString("Property_Name_RWSNMPv3AuthKeyIsPwd", resourceCulture);
            }
        }
        
        public static string Property_Name_RWSNMPv3AuthMethod {
            get {
                return ResourceManager.GetString("Property_Name_RWSNMPv3AuthMethod", resourceCulture);
            }
        }
        
        public static string Property_Name_RWSNMPv3AuthType {
            get {
                return ResourceManager.GetString("Property_Name_RWSNMPv3AuthType", resourceCulture);
            }
        }
        
        public static string Property_Name_RWSNMPv3Context {
            get {
                return ResourceManager.GetString("Property_Name_RWSNMPv3Context", resourceCulture);
            }
        }
        
        public static string Property_Name_RWSNMPV3CredId {
            get {
                return ResourceManager.GetString("Property_Name_RWSNMPV3CredId", resourceCulture);
            }
        }
        
        public static string Property_Name_RWSNMPv3PrivacyType {
            get {
                return ResourceManager.GetString("Property_Name_RWSNMPv3PrivacyType", resourceCulture);
            }
        }
        
        public static string Property_Name_RWSNMPv3PrivKey {
            get {
                return ResourceManager.GetString("Property_Name_RWSNMPv3PrivKey", resourceCulture);
            }
        }
        
        public static string Property_Name_RWSNMPv3PrivKeyIsPwd {
            get {
                return ResourceManager.GetString("Property_Name_RWSNMPv3PrivKeyIsPwd", resourceCulture);
            }
        }
        
        public static string Property_Name_RWSNMPv3PrivMethod {
            get {
                return ResourceManager.GetString("Property_Name_RWSNMPv3PrivMethod", resourceCulture);
            }
        }
        
        public static string Property_Name_RWSNMPv3Username {
            get {
                return ResourceManager.GetString("Property_Name_RWSNMPv3Username", resourceCulture);
            }
        }
        
        public static string Property_Name_Severity {
            get {
                return ResourceManager.GetString("Property_Name_Severity", resourceCulture);
            }
        }
        
        public static string Property_Name_SNMPV2Only {
            get {
                return ResourceManager.GetString("Property_Name_SNMPV2Only", resourceCulture);
            }
        }
        
        public static string Property_Name_SNMPv3AuthKey {
            get {
                return ResourceManager.GetString("Property_Name_SNMPv3AuthKey", resourceCulture);
            }
        }
        
        public static string Property_Name_SNMPv3AuthKeyIsPwd {
            get {
                return ResourceManager.GetString("Property_Name_SNMPv3AuthKeyIsPwd", resourceCulture);
            }
        }
        
        public static string Property_Name_SNMPv3AuthMethod {
            get {
                return ResourceManager.GetString("Property_Name_SNMPv3AuthMethod", resourceCulture);
            }
        }
        
        public static string Property_Name_SNMPv3AuthType {
            get {
                return ResourceManager.GetString("Property_Name_SNMPv3AuthType", resourceCulture);
            }
        }
        
        public static string Property_Name_SNMPv3Context {
            get {
                return ResourceManager.GetString("Property_Name_SNMPv3Context", resourceCulture);
            }
        }
        
        public static string Property_Name_SNMPV3CredId {
            get {
                return ResourceManager.GetString("Property_Name_SNMPV3CredId", resourceCulture);
            }
        }
        
        public static string Property_Name_SNMPv3PrivacyType {
            get {
                return ResourceManager.GetString("Property_Name_SNMPv3PrivacyType", resourceCulture);
            }
        }
        
        public static string Property_Name_SNMPv3PrivKey {
            get {
                return ResourceManager.GetString("Property_Name_SNMPv3PrivKey", resourceCulture);
            }
        }
        
        public static string Property_Name_SNMPv3PrivKeyIsPwd {
            get {
                return ResourceManager.GetString("Property_Name_SNMPv3PrivKeyIsPwd", resourceCulture);
            }
        }
        
        public static string Property_Name_SNMPv3PrivMethod {
            get {
                return ResourceManager.GetString("Property_Name_SNMPv3PrivMethod", resourceCulture);
            }
        }
        
        public static string Property_Name_SNMPv3Username {
            get {
                return ResourceManager.GetString("Property_Name_SNMPv3Username", resourceCulture);
            }
        }
        
        public static string Property_Name_SNMPVersion {
            get {
                return ResourceManager.GetString("Property_Name_SNMPVersion", resourceCulture);
            }
        }
        
        public static string Property_Name_StatCollection {
            get {
                return ResourceManager.GetString("Property_Name_StatCollection", resourceCulture);
            }
        }
        
        public static string Property_Name_Status {
            get {
                return ResourceManager.GetString("Property_Name_Status", resourceCulture);
            }
        }
        
        public static string Property_Name_StatusDescription {
            get {
                return ResourceManager.GetString("Property_Name_StatusDescription", resourceCulture);
            }
        }
        
        public static string Property_Name_StatusLED {
            get {
                return ResourceManager.GetString("Property_Name_StatusLED", resourceCulture);
            }
        }
        
        public static string Property_Name_SysName {
            get {
                return ResourceManager.GetString("Property_Name_SysName", resourceCulture);
            }
        }
        
        public static string Property_Name_SysObjectID {
            get {
                return ResourceManager.GetString("Property_Name_SysObjectID", resourceCulture);
            }
        }
        
        public static string Property_Name_SystemUpTime {
            get {
                return ResourceManager.GetString("Property_Name_SystemUpTime", resourceCulture);
            }
        }
        
        public static string Property_Name_TotalMemory {
            get {
                return ResourceManager.GetString("Property_Name_TotalMemory", resourceCulture);
            }
        }
        
        public static string Property_Name_Unmanaged {
            get {
                return ResourceManager.GetString("Property_Name_Unmanaged", resourceCulture);
            }
        }
        
        public static string Property_Name_UnManageFrom {
            get {
                return ResourceManager.GetString("Property_Name_UnManageFrom", resourceCulture);
            }
        }
        
        public static string Property_Name_UnManageUntil {
            get {
                return ResourceManager.GetString("Property_Name_UnManageUntil", resourceCulture);
            }
        }
        
        public static string Property_Name_Vendor {
            get {
                return ResourceManager.GetString("Property_Name_Vendor", resourceCulture);
            }
        }
        
        public static string Property_Name_VendorIcon {
            get {
                return ResourceManager.GetString("Property_Name_VendorIcon", resourceCulture);
            }
        }
        
        public static string RCBanner_Title {
            get {
                return ResourceManager.GetString("RCBanner_Title", resourceCulture);
            }
        }
        
        public static string RegistrationOfTypesForManagedEntities_Exception {
            get {
                return ResourceManager.GetString("RegistrationOfTypesForManagedEntities_Exception", resourceCulture);
            }
        }
        
        public static string RegistrationOfTypesForManagedEntities_Progress {
            get {
                return ResourceManager.GetString("RegistrationOfTypesForManagedEntities_Progress", resourceCulture);
            }
        }
        
        public static string RemoteReportsImport_ErrorSelectingReports_Description {
            get {
                return ResourceManager.GetString("RemoteReportsImport_ErrorSelectingReports_Description", resourceCulture);
            }
        }
        
        public static string RemoteReportsImport_ErrorSelectingReports_Title {
            get {
                return ResourceManager.GetString("RemoteReportsImport_ErrorSelectingReports_Title", resourceCulture);
            }
        }
        
        public static string RemoteReportsImport_ImportingReports_Progress {
            get {
                return ResourceManager.GetString("RemoteReportsImport_ImportingReports_Progress", resourceCulture);
            }
        }
        
        public static string RemoteReportsImport_MenuItem {
            get {
                return ResourceManager.GetString("RemoteReportsImport_MenuItem", resourceCulture);
            }
        }
        
        public static string RemoteReportsImport_ResolveDuplicates_Both {
            get {
                return ResourceManager.GetString("RemoteReportsImport_ResolveDuplicates_Both", resourceCulture);
            }
        }
        
        public static string RemoteReportsImport_ResolveDuplicates_New {
            get {
                return ResourceManager.GetString("RemoteReportsImport_ResolveDuplicates_New", resourceCulture);
            }
        }
        
        public static string RemoteReportsImport_ResolveDuplicates_Original {
            get {
                return ResourceManager.GetString("RemoteReportsImport_ResolveDuplicates_Original", resourceCulture);
            }
        }
        
        public static string RemoteReportsImport_ResolveDuplicates_OriginalImported {
            get {
                return ResourceManager.GetString("RemoteReportsImport_ResolveDuplicates_OriginalImported", resourceCulture);
            }
        }
        
        public static string RemoteReportsImport_ResolveDuplicates_ReportTitle {
            get {
                return ResourceManager.GetString("RemoteReportsImport_ResolveDuplicates_ReportTitle", resourceCulture);
            }
        }
        
        public static string RemoteReportsImport_SelectedReports {
            get {
                return ResourceManager.GetString("RemoteReportsImport_SelectedReports", resourceCulture);
            }
        }
        
        public static string RemoteReportsImport_ValteMexServers {
            get {
                return ResourceManager.GetString("RemoteReportsImport_ValteMexServers", resourceCulture);
            }
        }
        
        public static string RemoteReportsImport_UnableToContactServer {
            get {
                return ResourceManager.GetString("RemoteReportsImport_UnableToContactServer", resourceCulture);
            }
        }
        
        public static string Report_Triggered_Alerts__All_Alert_Triggered_Events {
            get {
                return ResourceManager.GetString("Report_Triggered_Alerts__All_Alert_Triggered_Events", resourceCulture);
            }
        }
        
        public static string Report_Triggered_Alerts__Last_30_Days {
            get {
                return ResourceManager.GetString("Report_Triggered_Alerts__Last_30_Days", resourceCulture);
            }
        }
        
        public static string Report_Triggered_and_Reset_Alerts__Last_30_Days {
            get {
                return ResourceManager.GetString("Report_Triggered_and_Reset_Alerts__Last_30_Days", resourceCulture);
            }
        }
        
        public static string Report_UCS_entities {
            get {
                return ResourceManager.GetString("Report_UCS_entities", resourceCulture);
            }
        }
        
        public static string REPORTING_CATEGORY_DATE {
            get {
                return ResourceManager.GetString("REPORTING_CATEGORY_DATE", resourceCulture);
            }
        }
        
        public static string REPORTING_CATEGORY_ICON {
            get {
                return ResourceManager.GetString("REPORTING_CATEGORY_ICON", resourceCulture);
            }
        }
        
        public static string REPORTING_ET0_01 {
            get {
                return ResourceManager.GetString("REPORTING_ET0_01", resourceCulture);
            }
        }
        
        public static string REPORTING_ET0_02 {
            get {
                return ResourceManager.GetString("REPORTING_ET0_02", resourceCulture);
            }
        }
        
        public static string REPORTING_ET0_03 {
            get {
                return ResourceManager.GetString("REPORTING_ET0_03", resourceCulture);
            }
        }
        
        public static string REPORTING_ET0_04 {
            get {
                return ResourceManager.GetString("REPORTING_ET0_04", resourceCulture);
            }
        }
        
        public static string REPORTING_ET0_05 {
            get {
                return ResourceManager.GetString("REPORTING_ET0_05", resourceCulture);
            }
        }
        
        public static string REPORTING_ET0_06 {
            get {
                return ResourceManager.GetString("REPORTING_ET0_06", resourceCulture);
            }
        }
        
        public static string REPORTING_ET0_07 {
            get {
                return ResourceManager.GetString("REPORTING_ET0_07", resourceCulture);
            }
        }
        
        public static string REPORTING_ET0_08 {
            get {
                return ResourceManager.GetString("REPORTING_ET0_08", resourceCulture);
            }
        }
        
        public static string REPORTING_ET0_09 {
            get {
                return ResourceManager.GetString("REPORTING_ET0_09", resourceCulture);
            }
        }
        
        public static string REPORTING_ET0_10 {
            get {
                return ResourceManager.GetString("REPORTING_ET0_10", resourceCulture);
            }
        }
        
        public static string REPORTING_ET0_11 {
            get {
                return ResourceManager.GetString("REPORTING_ET0_11", resourceCulture);
            }
        }
        
        public static string REPORTING_ET0_12 {
            get {
                return ResourceManager.GetString("REPORTING_ET0_12", resourceCulture);
            }
        }
        
        public static string REPORTING_PD0_01 {
            get {
                return ResourceManager.GetString("REPORTING_PD0_01", resourceCulture);
            }
        }
        
        public static string REPORTING_PD0_02 {
            get {
                return ResourceManager.GetString("REPORTING_PD0_02", resourceCulture);
            }
        }
        
        public static string ReportingOperatorType_And {
            get {
                return ResourceManager.GetString("ReportingOperatorType_And", resourceCulture);
            }
        }
        
        public static string ReportingOperatorType_Contains {
            get {
                return ResourceManager.GetString("ReportingOperatorType_Contains", resourceCulture);
            }
        }
        
        public static string ReportingOperatorType_DayOfWeekIs {
            get {
                return ResourceManager.GetString("ReportingOperatorType_DayOfWeekIs", resourceCulture);
            }
        }
        
        public static string ReportingOperatorType_EndWith {
            get {
                return ResourceManager.GetString("ReportingOperatorType_EndWith", resourceCulture);
            }
        }
        
        public static string ReportingOperatorType_Greater {
            get {
                return ResourceManager.GetString("ReportingOperatorType_Greater", resourceCulture);
            }
        }
        
        public static string ReportingOperatorType_GreaterOrEqual {
            get {
                return ResourceManager.GetString("ReportingOperatorType_GreaterOrEqual", resourceCulture);
            }
        }
        
        public static string ReportingOperatorType_HasChanged {
            get {
                return ResourceManager.GetString("ReportingOperatorType_HasChanged", resourceCulture);
            }
        }
        
        public static string ReportingOperatorType_Is {
            get {
                return ResourceManager.GetString("ReportingOperatorType_Is", resourceCulture);
            }
        }
        
        public static string ReportingOperatorType_IsEmpty {
            get {
                return ResourceManager.GetString("ReportingOperatorType_IsEmpty", resourceCulture);
            }
        }
        
        public static string ReportingOperatorType_IsInstanceOf {
            get {
                return ResourceManager.GetString("ReportingOperatorType_IsInstanceOf", resourceCulture);
            }
        }
        
        public static string ReportingOperatorType_IsMemberOf {
            get {
                return ResourceManager.GetString("ReportingOperatorType_IsMemberOf", resourceCulture);
            }
        }
        
        public static string ReportingOperatorType_IsNot {
            get {
                return ResourceManager.GetString("ReportingOperatorType_IsNot", resourceCulture);
            }
        }
        
        public static string ReportingOperatorType_IsNotEmpty {
            get {
                return ResourceManager.GetString("ReportingOperatorType_IsNotEmpty", resourceCulture);
            }
        }
        
        public static string ReportingOperatorType_IsNotInstanceOf {
            get {
                return ResourceManager.GetString("ReportingOperatorType_IsNotInstanceOf", resourceCulture);
            }
        }
        
        public static string ReportingOperatorType_IsNotMemberOf {
            get {
                return ResourceManager.GetString("ReportingOperatorType_IsNotMemberOf", resourceCulture);
            }
        }
        
        public static string ReportingOperatorType_Less {
            get {
                return ResourceManager.GetString("ReportingOperatorType_Less", resourceCulture);
            }
        }
        
        public static string ReportingOperatorType_LessOrEqual {
            get {
                return ResourceManager.GetString("ReportingOperatorType_LessOrEqual", resourceCulture);
            }
        }
        
        public static string ReportingOperatorType_None {
            get {
                return ResourceManager.GetString("ReportingOperatorType_None", resourceCulture);
            }
        }
        
        public static string ReportingOperatorType_NotAll {
            get {
                return ResourceManager.GetString("ReportingOperatorType_NotAll", resourceCulture);
            }
        }
        
        public static string ReportingOperatorType_NotContains {
            get {
                return ResourceManager.GetString("ReportingOperatorType_NotContains", resourceCulture);
            }
        }
        
        public static string ReportingOperatorType_NotEndWith {
            get {
                return ResourceManager.GetString("ReportingOperatorType_NotEndWith", resourceCulture);
            }
        }
        
        public static string ReportingOperatorType_NotStartWith {
            get {
                return ResourceManager.GetString("ReportingOperatorType_NotStartWith", resourceCulture);
            }
        }
        
        public static string ReportingOperatorType_Or {
            get {
                return ResourceManager.GetString("ReportingOperatorType_Or", resourceCulture);
            }
        }
        
        public static string ReportingOperatorType_StartWith {
            get {
                return ResourceManager.GetString("ReportingOperatorType_StartWith", resourceCulture);
            }
        }
        
        public static string ReportingOperatorType_TimeOfDayIsAfter {
            get {
                return ResourceManager.GetString("ReportingOperatorType_TimeOfDayIsAfter", resourceCulture);
            }
        }
        
        public static string ReportingOperatorType_TimeOfDayIsBefore {
            get {
                return ResourceManager.GetString("ReportingOperatorType_TimeOfDayIsBefore", resourceCulture);
            }
        }
        
        public static string ReportManager_RemoteServerUnreachable {
            get {
                return ResourceManager.GetString("ReportManager_RemoteServerUnreachable", resourceCulture);
            }
        }
        
        public static string REPORTPARSER_YK0_1 {
            get {
                return ResourceManager.GetString("REPORTPARSER_YK0_1", resourceCulture);
            }
        }
        
        public static string REPORTPARSER_YK0_10 {
            get {
                return ResourceManager.GetString("REPORTPARSER_YK0_10", resourceCulture);
            }
        }
        
        public static string REPORTPARSER_YK0_11 {
            get {
                return ResourceManager.GetString("REPORTPARSER_YK0_11", resourceCulture);
            }
        }
        
        public static string REPORTPARSER_YK0_12 {
            get {
                return ResourceManager.GetString("REPORTPARSER_YK0_12", resourceCulture);
            }
        }
        
        public static string REPORTPARSER_YK0_13 {
            get {
                return ResourceManager.GetString("REPORTPARSER_YK0_13", resourceCulture);
            }
        }
        
        public static string REPORTPARSER_YK0_14 {
            get {
                return ResourceManager.GetString("REPORTPARSER_YK0_14", resourceCulture);
            }
        }
        
        public static string REPORTPARSER_YK0_15 {
            get {
                return ResourceManager.GetString("REPORTPARSER_YK0_15", resourceCulture);
            }
        }
        
        public static string REPORTPARSER_YK0_16 {
            get {
                return ResourceManager.GetString("REPORTPARSER_YK0_16", resourceCulture);
            }
        }
        
        public static string REPORTPARSER_YK0_17 {
            get {
                return ResourceManager.GetString("REPORTPARSER_YK0_17", resourceCulture);
            }
        }
        
        public static string REPORTPARSER_YK0_18 {
            get {
                return ResourceManager.GetString("REPORTPARSER_YK0_18", resourceCulture);
            }
        }
        
        public static string REPORTPARSER_YK0_19 {
            get {
                return ResourceManager.GetString("REPORTPARSER_YK0_19", resourceCulture);
            }
        }
        
        public static string REPORTPARSER_YK0_2 {
            get {
                return ResourceManager.GetString("REPORTPARSER_YK0_2", resourceCulture);
            }
        }
        
        public static string REPORTPARSER_YK0_3 {
            get {
                return ResourceManager.GetString("REPORTPARSER_YK0_3", resourceCulture);
            }
        }
        
        public static string REPORTPARSER_YK0_4 {
            get {
                return ResourceManager.GetString("REPORTPARSER_YK0_4", resourceCulture);
            }
        }
        
        public static string REPORTPARSER_YK0_5 {
            get {
                return ResourceManager.GetString("REPORTPARSER_YK0_5", resourceCulture);
            }
        }
        
        public static string REPORTPARSER_YK0_6 {
            get {
                return ResourceManager.GetString("REPORTPARSER_YK0_6", resourceCulture);
            }
        }
        
        public static string REPORTPARSER_YK0_7 {
            get {
                return ResourceManager.GetString("REPORTPARSER_YK0_7", resourceCulture);
            }
        }
        
        public static string REPORTPARSER_YK0_8 {
            get {
                return ResourceManager.GetString("REPORTPARSER_YK0_8", resourceCulture);
            }
        }
        
        public static string REPORTPARSER_YK0_9 {
            get {
                return ResourceManager.GetString("REPORTPARSER_YK0_9", resourceCulture);
            }
        }
        
        public static string Reports_CustomDataSourcePicker_JSOption_SWQL {
            get {
                return ResourceManager.GetString("Reports_CustomDataSourcePicker_JSOption_SWQL", resourceCulture);
            }
        }
        
        public static string Reports_IB0_1 {
            get {
                return ResourceManager.GetString("Reports_IB0_1", resourceCulture);
            }
        }
        
        public static string Reports_YK0_1 {
            get {
                return ResourceManager.GetString("Reports_YK0_1", resourceCulture);
            }
        }
        
        public static string Reports_YK0_10 {
            get {
                return ResourceManager.GetString("Reports_YK0_10", resourceCulture);
            }
        }
        
        public static string Reports_YK0_11 {
            get {
                return ResourceManager.GetString("Reports_YK0_11", resourceCulture);
            }
        }
        
        public static string Reports_YK0_12 {
            get {
                return ResourceManager.GetString("Reports_YK0_12", resourceCulture);
            }
        }
        
        public static string Reports_YK0_13 {
            get {
                return ResourceManager.GetString("Reports_YK0_13", resourceCulture);
            }
        }
        
        public static string Reports_YK0_14 {
            get {
                return ResourceManager.GetString("Reports_YK0_14", resourceCulture);
            }
        }
        
        public static string Reports_YK0_15 {
            get {
                return ResourceManager.GetString("Reports_YK0_15", resourceCulture);
            }
        }
        
        public static string Reports_YK0_16 {
            get {
                return ResourceManager.GetString("Reports_YK0_16", resourceCulture);
            }
        }
        
        public static string Reports_YK0_2 {
            get {
                return ResourceManager.GetString("Reports_YK0_2", resourceCulture);
            }
        }
        
        public static string Reports_YK0_3 {
            get {
                return ResourceManager.GetString("Reports_YK0_3", resourceCulture);
            }
        }
        
        public static string Reports_YK0_4 {
            get {
                return ResourceManager.GetString("Reports_YK0_4", resourceCulture);
            }
        }
        
        public static string Reports_YK0_5 {
            get {
                return ResourceManager.GetString("Reports_YK0_5", resourceCulture);
            }
        }
        
        public static string Reports_YK0_6 {
            get {
                return ResourceManager.GetString("Reports_YK0_6", resourceCulture);
            }
        }
        
        public static string Reports_YK0_7 {
            get {
                return ResourceManager.GetString("Reports_YK0_7", resourceCulture);
            }
        }
        
        public static string Reports_YK0_8 {
            get {
                return ResourceManager.GetString("Reports_YK0_8", resourceCulture);
            }
        }
        
        public static string Reports_YK0_9 {
            get {
                return ResourceManager.GetString("Reports_YK0_9", resourceCulture);
            }
        }
        
        public static string ReportType_availability {
            get {
                return ResourceManager.GetString("ReportType_availability", resourceCulture);
            }
        }
        
        public static string ReportType_cpu_and_memory {
            get {
                return ResourceManager.GetString("ReportType_cpu_and_memory", resourceCulture);
            }
        }
        
        public static string ReportType_current {
            get {
                return ResourceManager.GetString("ReportType_current", resourceCulture);
            }
        }
        
        public static string ReportType_events {
            get {
                return ResourceManager.GetString("ReportType_events", resourceCulture);
            }
        }
        
        public static string ReportType_historical_traffic_reports {
            get {
                return ResourceManager.GetString("ReportType_historical_traffic_reports", resourceCulture);
            }
        }
        
        public static string ReportType_history {
            get {
                return ResourceManager.GetString("ReportType_history", resourceCulture);
            }
        }
        
        public static string ReportType_inventory {
            get {
                return ResourceManager.GetString("ReportType_inventory", resourceCulture);
            }
        }
        
        public static string ReportType_response_time {
            get {
                return ResourceManager.GetString("ReportType_response_time", resourceCulture);
            }
        }
        
        public static string ReportType_sql {
            get {
                return ResourceManager.GetString("ReportType_sql", resourceCulture);
            }
        }
        
        public static string ReportType_volume_usage {
            get {
                return ResourceManager.GetString("ReportType_volume_usage", resourceCulture);
            }
        }
        
        public static string RequestFilteringInitializationFailed {
            get {
                return ResourceManager.GetString("RequestFilteringInitializationFailed", resourceCulture);
            }
        }
        
        public static string Resource_EventSummary_Last7Days_TitleGlobal {
            get {
                return ResourceManager.GetString("Resource_EventSummary_Last7Days_TitleGlobal", resourceCulture);
            }
        }
        
        public static string Resource_EventSummary_LastHour_TitleGlobal {
            get {
                return ResourceManager.GetString("Resource_EventSummary_LastHour_TitleGlobal", resourceCulture);
            }
        }
        
        public static string Resource_EventSummary_TitleGlobal {
            get {
                return ResourceManager.GetString("Resource_EventSummary_TitleGlobal", resourceCulture);
            }
        }
        
        public static string Resource_EventSummary_Today_TitleGlobal {
            get {
                return ResourceManager.GetString("Resource_EventSummary_Today_TitleGlobal", resourceCulture);
            }
        }
        
        public static string Resource_EventSummary_Yesterday_TitleGlobal {
            get {
                return ResourceManager.GetString("Resource_EventSummary_Yesterday_TitleGlobal", resourceCulture);
            }
        }
        
        public static string Resource_LastXXEvents_GlobalLast25EventsTemplate_Title {
            get {
                return ResourceManager.GetString("Resource_LastXXEvents_GlobalLast25EventsTemplate_Title", resourceCulture);
            }
        }
        
        public static string Resource_LastXXEvents_GlobalLast50EventsTemplate_Title {
            get {
                return ResourceManager.GetString("Resource_LastXXEvents_GlobalLast50EventsTemplate_Title", resourceCulture);
            }
        }
        
        public static string ResourceMetadata_Property_Type_Chart {
            get {
                return ResourceManager.GetString("ResourceMetadata_Property_Type_Chart", resourceCulture);
            }
        }
        
        public static string ResourceMetadata_Property_Type_Favorites {
            get {
                return ResourceManager.GetString("ResourceMetadata_Property_Type_Favorites", resourceCulture);
            }
        }
        
        public static string ResourceMetadata_Property_Type_Graphs {
            get {
                return ResourceManager.GetString("ResourceMetadata_Property_Type_Graphs", resourceCulture);
            }
        }
        
        public static string ResourceMetadata_Property_Type_TopXXList {
            get {
                return ResourceManager.GetString("ResourceMetadata_Property_Type_TopXXList", resourceCulture);
            }
        }
        
        public static string Resources_AvgDiscUsed30days_Title {
            get {
                return ResourceManager.GetString("Resources_AvgDiscUsed30days_Title", resourceCulture);
            }
        }
        
        public static string Resources_AvgDiscUsedToday_Title {
            get {
                return ResourceManager.GetString("Resources_AvgDiscUsedToday_Title", resourceCulture);
            }
        }
        
        public static string Resources_Last25AuditEvents_Title {
            get {
                return ResourceManager.GetString("Resources_Last25AuditEvents_Title", resourceCulture);
            }
        }
        
        public static string Resources_LastXXAuditEvents_Title {
            get {
                return ResourceManager.GetString("Resources_LastXXAuditEvents_Title", resourceCulture);
            }
        }
        
        public static string Resources_NodeChartsV2_Forecasting_Subtitle {
            get {
                return ResourceManager.GetString("Resources_NodeChartsV2_Forecasting_Subtitle", resourceCulture);
            }
        }
        
        public static string Resources_NodeChartsV2_Subtitle {
            get {
                return ResourceManager.GetString("Resources_NodeChartsV2_Subtitle", resourceCulture);
            }
        }
        
        public static string Resources_NodeChartsV2_Title {
            get {
                return ResourceManager.GetString("Resources_NodeChartsV2_Title", resourceCulture);
            }
        }
        
        public static string Resources_PercentDiscSpaceLast30_Title {
            get {
                return ResourceManager.GetString("Resources_PercentDiscSpaceLast30_Title", resourceCulture);
            }
        }
        
        public static string Resources_PercentDiscSpaceToday_Title {
            get {
                return ResourceManager.GetString("Resources_PercentDiscSpaceToday_Title", resourceCulture);
            }
        }
        
        public static string Resources_Period_EachMinute {
            get {
                return ResourceManager.GetString("Resources_Period_EachMinute", resourceCulture);
            }
        }
        
        public static string Resources_Reports_Subtitle {
            get {
                return ResourceManager.GetString("Resources_Reports_Subtitle", resourceCulture);
            }
        }
    }
}
