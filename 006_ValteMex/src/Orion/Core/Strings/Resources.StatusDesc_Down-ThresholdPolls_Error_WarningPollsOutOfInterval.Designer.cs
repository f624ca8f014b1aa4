namespace ValteMex.Orion.Core.Strings {
    public partial class Resources {
        
        public static string StatusDesc_Down {
            get {
                return ResourceManager.GetString("StatusDesc_Down", resourceCulture);
            }
        }
        
        public static string StatusDesc_Expired {
            get {
                return ResourceManager.GetString("StatusDesc_Expired", resourceCulture);
            }
        }
        
        public static string StatusDesc_External {
            get {
                return ResourceManager.GetString("StatusDesc_External", resourceCulture);
            }
        }
        
        public static string StatusDesc_Inactive {
            get {
                return ResourceManager.GetString("StatusDesc_Inactive", resourceCulture);
            }
        }
        
        public static string StatusDesc_LowerLayerDown {
            get {
                return ResourceManager.GetString("StatusDesc_LowerLayerDown", resourceCulture);
            }
        }
        
        public static string StatusDesc_Misconfigured {
            get {
                return ResourceManager.GetString("StatusDesc_Misconfigured", resourceCulture);
            }
        }
        
        public static string StatusDesc_MonitoringDisabled {
            get {
                return ResourceManager.GetString("StatusDesc_MonitoringDisabled", resourceCulture);
            }
        }
        
        public static string StatusDesc_NotEvaluated {
            get {
                return ResourceManager.GetString("StatusDesc_NotEvaluated", resourceCulture);
            }
        }
        
        public static string StatusDesc_NotLicensed {
            get {
                return ResourceManager.GetString("StatusDesc_NotLicensed", resourceCulture);
            }
        }
        
        public static string StatusDesc_NotPresent {
            get {
                return ResourceManager.GetString("StatusDesc_NotPresent", resourceCulture);
            }
        }
        
        public static string StatusDesc_NotRunning {
            get {
                return ResourceManager.GetString("StatusDesc_NotRunning", resourceCulture);
            }
        }
        
        public static string StatusDesc_Other {
            get {
                return ResourceManager.GetString("StatusDesc_Other", resourceCulture);
            }
        }
        
        public static string StatusDesc_PartlyAvailable {
            get {
                return ResourceManager.GetString("StatusDesc_PartlyAvailable", resourceCulture);
            }
        }
        
        public static string StatusDesc_Shutdown {
            get {
                return ResourceManager.GetString("StatusDesc_Shutdown", resourceCulture);
            }
        }
        
        public static string StatusDesc_Testing {
            get {
                return ResourceManager.GetString("StatusDesc_Testing", resourceCulture);
            }
        }
        
        public static string StatusDesc_Unconfirmed {
            get {
                return ResourceManager.GetString("StatusDesc_Unconfirmed", resourceCulture);
            }
        }
        
        public static string StatusDesc_Undefined {
            get {
                return ResourceManager.GetString("StatusDesc_Undefined", resourceCulture);
            }
        }
        
        public static string StatusDesc_Unknown {
            get {
                return ResourceManager.GetString("StatusDesc_Unknown", resourceCulture);
            }
        }
        
        public static string StatusDesc_Unmanaged {
            get {
                return ResourceManager.GetString("StatusDesc_Unmanaged", resourceCulture);
            }
        }
        
        public static string StatusDesc_Unplugged {
            get {
                return ResourceManager.GetString("StatusDesc_Unplugged", resourceCulture);
            }
        }
        
        public static string StatusDesc_Unreachable {
            get {
                return ResourceManager.GetString("StatusDesc_Unreachable", resourceCulture);
            }
        }
        
        public static string StatusDesc_Up {
            get {
                return ResourceManager.GetString("StatusDesc_Up", resourceCulture);
            }
        }
        
        public static string StatusDesc_Warning {
            get {
                return ResourceManager.GetString("StatusDesc_Warning", resourceCulture);
            }
        }
        
        public static string SubscriptionExpires_ExpiresIn {
            get {
                return ResourceManager.GetString("SubscriptionExpires_ExpiresIn", resourceCulture);
            }
        }
        
        public static string SubscriptionExpires_WarningNotification {
            get {
                return ResourceManager.GetString("SubscriptionExpires_WarningNotification", resourceCulture);
            }
        }
        
        public static string Subtitle_Availability {
            get {
                return ResourceManager.GetString("Subtitle_Availability", resourceCulture);
            }
        }
        
        public static string Subtitle_Current_Interface_Status {
            get {
                return ResourceManager.GetString("Subtitle_Current_Interface_Status", resourceCulture);
            }
        }
        
        public static string Subtitle_Current_Node_Status {
            get {
                return ResourceManager.GetString("Subtitle_Current_Node_Status", resourceCulture);
            }
        }
        
        public static string Subtitle_Current_Volume_Status {
            get {
                return ResourceManager.GetString("Subtitle_Current_Volume_Status", resourceCulture);
            }
        }
        
        public static string Subtitle_Daily_Node_Availability {
            get {
                return ResourceManager.GetString("Subtitle_Daily_Node_Availability", resourceCulture);
            }
        }
        
        public static string Subtitle_EnergyWise_Reports {
            get {
                return ResourceManager.GetString("Subtitle_EnergyWise_Reports", resourceCulture);
            }
        }
        
        public static string Subtitle_Events {
            get {
                return ResourceManager.GetString("Subtitle_Events", resourceCulture);
            }
        }
        
        public static string Subtitle_Fiber_Channel_Reports {
            get {
                return ResourceManager.GetString("Subtitle_Fiber_Channel_Reports", resourceCulture);
            }
        }
        
        public static string Subtitle_Groups_Current_Groups_and_Group_Members_Status {
            get {
                return ResourceManager.GetString("Subtitle_Groups_Current_Groups_and_Group_Members_Status", resourceCulture);
            }
        }
        
        public static string Subtitle_Groups_Daily_Group_Availability {
            get {
                return ResourceManager.GetString("Subtitle_Groups_Daily_Group_Availability", resourceCulture);
            }
        }
        
        public static string Subtitle_Groups_Group_Availability_with_members {
            get {
                return ResourceManager.GetString("Subtitle_Groups_Group_Availability_with_members", resourceCulture);
            }
        }
        
        public static string Subtitle_Groups_Historical_Groups_Status {
            get {
                return ResourceManager.GetString("Subtitle_Groups_Historical_Groups_Status", resourceCulture);
            }
        }
        
        public static string Subtitle_Historical_Cisco_Buffer_Miss_Reports {
            get {
                return ResourceManager.GetString("Subtitle_Historical_Cisco_Buffer_Miss_Reports", resourceCulture);
            }
        }
        
        public static string Subtitle_Historical_CPU_and_Memory_Reports {
            get {
                return ResourceManager.GetString("Subtitle_Historical_CPU_and_Memory_Reports", resourceCulture);
            }
        }
        
        public static string Subtitle_Historical_Response_Time_Reports {
            get {
                return ResourceManager.GetString("Subtitle_Historical_Response_Time_Reports", resourceCulture);
            }
        }
        
        public static string Subtitle_Historical_Traffic_Reports {
            get {
                return ResourceManager.GetString("Subtitle_Historical_Traffic_Reports", resourceCulture);
            }
        }
        
        public static string Subtitle_Historical_VMware_ESX_Reports {
            get {
                return ResourceManager.GetString("Subtitle_Historical_VMware_ESX_Reports", resourceCulture);
            }
        }
        
        public static string Subtitle_Historical_Volume_Usage_Reports {
            get {
                return ResourceManager.GetString("Subtitle_Historical_Volume_Usage_Reports", resourceCulture);
            }
        }
        
        public static string Subtitle_Inventory {
            get {
                return ResourceManager.GetString("Subtitle_Inventory", resourceCulture);
            }
        }
        
        public static string Subtitle_UCS_Reports {
            get {
                return ResourceManager.GetString("Subtitle_UCS_Reports", resourceCulture);
            }
        }
        
        public static string Subtitle_Wireless_Reports {
            get {
                return ResourceManager.GetString("Subtitle_Wireless_Reports", resourceCulture);
            }
        }
        
        public static string Summary_SubTitle {
            get {
                return ResourceManager.GetString("Summary_SubTitle", resourceCulture);
            }
        }
        
        public static string Summary_Title {
            get {
                return ResourceManager.GetString("Summary_Title", resourceCulture);
            }
        }
        
        public static string SummaryCharts_SubTitle {
            get {
                return ResourceManager.GetString("SummaryCharts_SubTitle", resourceCulture);
            }
        }
        
        public static string SummaryCharts_Title {
            get {
                return ResourceManager.GetString("SummaryCharts_Title", resourceCulture);
            }
        }
        
        public static string SWIS_Accounts_AlertCategory_DisplayName {
            get {
                return ResourceManager.GetString("SWIS_Accounts_AlertCategory_DisplayName", resourceCulture);
            }
        }
        
        public static string Swis_Accounts_PasswordExpirationDate {
            get {
                return ResourceManager.GetString("Swis_Accounts_PasswordExpirationDate", resourceCulture);
            }
        }
        
        public static string SWIS_AlertActive_AcknowledgedNote_DisplayName {
            get {
                return ResourceManager.GetString("SWIS_AlertActive_AcknowledgedNote_DisplayName", resourceCulture);
            }
        }
        
        public static string SWIS_AlertObjects_RelatedNodeId_DisplayName {
            get {
                return ResourceManager.GetString("SWIS_AlertObjects_RelatedNodeId_DisplayName", resourceCulture);
            }
        }
        
        public static string SWIS_Entity_Field_CPUCount {
            get {
                return ResourceManager.GetString("SWIS_Entity_Field_CPUCount", resourceCulture);
            }
        }
        
        public static string SWIS_Entity_Field_LoadAverage15Avg {
            get {
                return ResourceManager.GetString("SWIS_Entity_Field_LoadAverage15Avg", resourceCulture);
            }
        }
        
        public static string SWIS_Entity_Field_LoadAverage15Current {
            get {
                return ResourceManager.GetString("SWIS_Entity_Field_LoadAverage15Current", resourceCulture);
            }
        }
        
        public static string SWIS_Entity_Field_LoadAverage15Max {
            get {
                return ResourceManager.GetString("SWIS_Entity_Field_LoadAverage15Max", resourceCulture);
            }
        }
        
        public static string SWIS_Entity_Field_LoadAverage15Min {
            get {
                return ResourceManager.GetString("SWIS_Entity_Field_LoadAverage15Min", resourceCulture);
            }
        }
        
        public static string SWIS_Entity_Field_LoadAverage1Avg {
            get {
                return ResourceManager.GetString("SWIS_Entity_Field_LoadAverage1Avg", resourceCulture);
            }
        }
        
        public static string SWIS_Entity_Field_LoadAverage1Current {
            get {
                return ResourceManager.GetString("SWIS_Entity_Field_LoadAverage1Current", resourceCulture);
            }
        }
        
        public static string SWIS_Entity_Field_LoadAverage1Max {
            get {
                return ResourceManager.GetString("SWIS_Entity_Field_LoadAverage1Max", resourceCulture);
            }
        }
        
        public static string SWIS_Entity_Field_LoadAverage1Min {
            get {
                return ResourceManager.GetString("SWIS_Entity_Field_LoadAverage1Min", resourceCulture);
            }
        }
        
        public static string SWIS_Entity_Field_LoadAverage5Avg {
            get {
                return ResourceManager.GetString("SWIS_Entity_Field_LoadAverage5Avg", resourceCulture);
            }
        }
        
        public static string SWIS_Entity_Field_LoadAverage5Current {
            get {
                return ResourceManager.GetString("SWIS_Entity_Field_LoadAverage5Current", resourceCulture);
            }
        }
        
        public static string SWIS_Entity_Field_LoadAverage5Max {
            get {
                return ResourceManager.GetString("SWIS_Entity_Field_LoadAverage5Max", resourceCulture);
            }
        }
        
        public static string SWIS_Entity_Field_LoadAverage5Min {
            get {
                return ResourceManager.GetString("SWIS_Entity_Field_LoadAverage5Min", resourceCulture);
            }
        }
        
        public static string SWIS_Entity_Title_LoadAverage {
            get {
                return ResourceManager.GetString("SWIS_Entity_Title_LoadAverage", resourceCulture);
            }
        }
        
        public static string SwisEntityMacros_PreviousValuesCategory {
            get {
                return ResourceManager.GetString("SwisEntityMacros_PreviousValuesCategory", resourceCulture);
            }
        }
        
        public static string SwisEntityMacros_PreviousValueTitle {
            get {
                return ResourceManager.GetString("SwisEntityMacros_PreviousValueTitle", resourceCulture);
            }
        }
        
        public static string Syslog_SubTitle {
            get {
                return ResourceManager.GetString("Syslog_SubTitle", resourceCulture);
            }
        }
        
        public static string Syslog_Title {
            get {
                return ResourceManager.GetString("Syslog_Title", resourceCulture);
            }
        }
        
        public static string SyslogFacility_clock {
            get {
                return ResourceManager.GetString("SyslogFacility_clock", resourceCulture);
            }
        }
        
        public static string SyslogFacility_clock_daemon_1 {
            get {
                return ResourceManager.GetString("SyslogFacility_clock_daemon_1", resourceCulture);
            }
        }
        
        public static string SyslogFacility_clock_daemon_2 {
            get {
                return ResourceManager.GetString("SyslogFacility_clock_daemon_2", resourceCulture);
            }
        }
        
        public static string SyslogFacility_ftp {
            get {
                return ResourceManager.GetString("SyslogFacility_ftp", resourceCulture);
            }
        }
        
        public static string SyslogFacility_ftp_server {
            get {
                return ResourceManager.GetString("SyslogFacility_ftp_server", resourceCulture);
            }
        }
        
        public static string SyslogFacility_kernel {
            get {
                return ResourceManager.GetString("SyslogFacility_kernel", resourceCulture);
            }
        }
        
        public static string SyslogFacility_kernel_message {
            get {
                return ResourceManager.GetString("SyslogFacility_kernel_message", resourceCulture);
            }
        }
        
        public static string SyslogFacility_line_printer {
            get {
                return ResourceManager.GetString("SyslogFacility_line_printer", resourceCulture);
            }
        }
        
        public static string SyslogFacility_local_use_0 {
            get {
                return ResourceManager.GetString("SyslogFacility_local_use_0", resourceCulture);
            }
        }
        
        public static string SyslogFacility_local_use_1 {
            get {
                return ResourceManager.GetString("SyslogFacility_local_use_1", resourceCulture);
            }
        }
        
        public static string SyslogFacility_local_use_2 {
            get {
                return ResourceManager.GetString("SyslogFacility_local_use_2", resourceCulture);
            }
        }
        
        public static string SyslogFacility_local_use_3 {
            get {
                return ResourceManager.GetString("SyslogFacility_local_use_3", resourceCulture);
            }
        }
        
        public static string SyslogFacility_local_use_4 {
            get {
                return ResourceManager.GetString("SyslogFacility_local_use_4", resourceCulture);
            }
        }
        
        public static string SyslogFacility_local_use_5 {
            get {
                return ResourceManager.GetString("SyslogFacility_local_use_5", resourceCulture);
            }
        }
        
        public static string SyslogFacility_local_use_6 {
            get {
                return ResourceManager.GetString("SyslogFacility_local_use_6", resourceCulture);
            }
        }
        
        public static string SyslogFacility_local_use_7 {
            get {
                return ResourceManager.GetString("SyslogFacility_local_use_7", resourceCulture);
            }
        }
        
        public static string SyslogFacility_local_use_level_0 {
            get {
                return ResourceManager.GetString("SyslogFacility_local_use_level_0", resourceCulture);
            }
        }
        
        public static string SyslogFacility_local_use_level_1 {
            get {
                return ResourceManager.GetString("SyslogFacility_local_use_level_1", resourceCulture);
            }
        }
        
        public static string SyslogFacility_local_use_level_2 {
            get {
                return ResourceManager.GetString("SyslogFacility_local_use_level_2", resourceCulture);
            }
        }
        
        public static string SyslogFacility_local_use_level_3 {
            get {
                return ResourceManager.GetString("SyslogFacility_local_use_level_3", resourceCulture);
            }
        }
        
        public static string SyslogFacility_local_use_level_4 {
            get {
                return ResourceManager.GetString("SyslogFacility_local_use_level_4", resourceCulture);
            }
        }
        
        public static string SyslogFacility_local_use_level_5 {
            get {
                return ResourceManager.GetString("SyslogFacility_local_use_level_5", resourceCulture);
            }
        }
        
        public static string SyslogFacility_local_use_level_6 {
            get {
                return ResourceManager.GetString("SyslogFacility_local_use_level_6", resourceCulture);
            }
        }
        
        public static string SyslogFacility_local_use_level_7 {
            get {
                return ResourceManager.GetString("SyslogFacility_local_use_level_7", resourceCulture);
            }
        }
        
        public static string SyslogFacility_log_alert {
            get {
                return ResourceManager.GetString("SyslogFacility_log_alert", resourceCulture);
            }
        }
        
        public static string SyslogFacility_log_audit {
            get {
                return ResourceManager.GetString("SyslogFacility_log_audit", resourceCulture);
            }
        }
        
        public static string SyslogFacility_mail {
            get {
                return ResourceManager.GetString("SyslogFacility_mail", resourceCulture);
            }
        }
        
        public static string SyslogFacility_mail_system {
            get {
                return ResourceManager.GetString("SyslogFacility_mail_system", resourceCulture);
            }
        }
        
        public static string SyslogFacility_network_news {
            get {
                return ResourceManager.GetString("SyslogFacility_network_news", resourceCulture);
            }
        }
        
        public static string SyslogFacility_network_news_subsystem {
            get {
                return ResourceManager.GetString("SyslogFacility_network_news_subsystem", resourceCulture);
            }
        }
        
        public static string SyslogFacility_ntp {
            get {
                return ResourceManager.GetString("SyslogFacility_ntp", resourceCulture);
            }
        }
        
        public static string SyslogFacility_ntp_subsystem {
            get {
                return ResourceManager.GetString("SyslogFacility_ntp_subsystem", resourceCulture);
            }
        }
        
        public static string SyslogFacility_printing_subsystem {
            get {
                return ResourceManager.GetString("SyslogFacility_printing_subsystem", resourceCulture);
            }
        }
        
        public static string SyslogFacility_security_authorization {
            get {
                return ResourceManager.GetString("SyslogFacility_security_authorization", resourceCulture);
            }
        }
        
        public static string SyslogFacility_security_authorization_message_1 {
            get {
                return ResourceManager.GetString("SyslogFacility_security_authorization_message_1", resourceCulture);
            }
        }
        
        public static string SyslogFacility_security_authorization_message_2 {
            get {
                return ResourceManager.GetString("SyslogFacility_security_authorization_message_2", resourceCulture);
            }
        }
        
        public static string SyslogFacility_syslog {
            get {
                return ResourceManager.GetString("SyslogFacility_syslog", resourceCulture);
            }
        }
        
        public static string SyslogFacility_syslog_message {
            get {
                return ResourceManager.GetString("SyslogFacility_syslog_message", resourceCulture);
            }
        }
        
        public static string SyslogFacility_system {
            get {
                return ResourceManager.GetString("SyslogFacility_system", resourceCulture);
            }
        }
        
        public static string SyslogFacility_system_daemon {
            get {
                return ResourceManager.GetString("SyslogFacility_system_daemon", resourceCulture);
            }
        }
        
        public static string SyslogFacility_unknown {
            get {
                return ResourceManager.GetString("SyslogFacility_unknown", resourceCulture);
            }
        }
        
        public static string SyslogFacility_user_level {
            get {
                return ResourceManager.GetString("SyslogFacility_user_level", resourceCulture);
            }
        }
        
        public static string SyslogFacility_user_level_message {
            get {
                return ResourceManager.GetString("SyslogFacility_user_level_message", resourceCulture);
            }
        }
        
        public static string SyslogFacility_uucp {
            get {
                return ResourceManager.GetString("SyslogFacility_uucp", resourceCulture);
            }
        }
        
        public static string SyslogFacility_uucp_subsystem {
            get {
                return ResourceManager.GetString("SyslogFacility_uucp_subsystem", resourceCulture);
            }
        }
        
        public static string SyslogSeverity_alert {
            get {
                return ResourceManager.GetString("SyslogSeverity_alert", resourceCulture);
            }
        }
        
        public static string SyslogSeverity_critical {
            get {
                return ResourceManager.GetString("SyslogSeverity_critical", resourceCulture);
            }
        }
        
        public static string SyslogSeverity_debug {
            get {
                return ResourceManager.GetString("SyslogSeverity_debug", resourceCulture);
            }
        }
        
        public static string SyslogSeverity_emergency {
            get {
                return ResourceManager.GetString("SyslogSeverity_emergency", resourceCulture);
            }
        }
        
        public static string SyslogSeverity_error {
            get {
                return ResourceManager.GetString("SyslogSeverity_error", resourceCulture);
            }
        }
        
        public static string SyslogSeverity_informational {
            get {
                return ResourceManager.GetString("SyslogSeverity_informational", resourceCulture);
            }
        }
        
        public static string SyslogSeverity_notice {
            get {
                return ResourceManager.GetString("SyslogSeverity_notice", resourceCulture);
            }
        }
        
        public static string SyslogSeverity_unknown {
            get {
                return ResourceManager.GetString("SyslogSeverity_unknown", resourceCulture);
            }
        }
        
        public static string SyslogSeverity_warning {
            get {
                return ResourceManager.GetString("SyslogSeverity_warning", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_1 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_1", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_10 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_10", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_11 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_11", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_12 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_12", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_13 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_13", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_14 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_14", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_15 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_15", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_16 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_16", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_17 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_17", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_18 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_18", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_19 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_19", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_2 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_2", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_20 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_20", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_21 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_21", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_22 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_22", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_23 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_23", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_24 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_24", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_25 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_25", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_26 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_26", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_27 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_27", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_28 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_28", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_29 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_29", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_3 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_3", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_30 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_30", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_31 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_31", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_32 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_32", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_33 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_33", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_34 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_34", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_35 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_35", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_36 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_36", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_37 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_37", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_38 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_38", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_39 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_39", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_4 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_4", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_40 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_40", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_41 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_41", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_42 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_42", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_43 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_43", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_44 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_44", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_45 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_45", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_46 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_46", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_47 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_47", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_48 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_48", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_49 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_49", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_5 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_5", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_50 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_50", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_51 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_51", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_6 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_6", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_7 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_7", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_8 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_8", resourceCulture);
            }
        }
        
        public static string Template_NodeCharts_9 {
            get {
                return ResourceManager.GetString("Template_NodeCharts_9", resourceCulture);
            }
        }
        
        public static string TestErrorAgentNotConnected {
            get {
                return ResourceManager.GetString("TestErrorAgentNotConnected", resourceCulture);
            }
        }
        
        public static string TestErrorInvalidResult {
            get {
                return ResourceManager.GetString("TestErrorInvalidResult", resourceCulture);
            }
        }
        
        public static string TestErrorJobFailed {
            get {
                return ResourceManager.GetString("TestErrorJobFailed", resourceCulture);
            }
        }
        
        public static string TestErrorTimeout {
            get {
                return ResourceManager.GetString("TestErrorTimeout", resourceCulture);
            }
        }
        
        public static string ThresholdOperatorEnum_Equal {
            get {
                return ResourceManager.GetString("ThresholdOperatorEnum_Equal", resourceCulture);
            }
        }
        
        public static string ThresholdOperatorEnum_Greater {
            get {
                return ResourceManager.GetString("ThresholdOperatorEnum_Greater", resourceCulture);
            }
        }
        
        public static string ThresholdOperatorEnum_GreaterOrEqual {
            get {
                return ResourceManager.GetString("ThresholdOperatorEnum_GreaterOrEqual", resourceCulture);
            }
        }
        
        public static string ThresholdOperatorEnum_Less {
            get {
                return ResourceManager.GetString("ThresholdOperatorEnum_Less", resourceCulture);
            }
        }
        
        public static string ThresholdOperatorEnum_LessOrEqual {
            get {
                return ResourceManager.GetString("ThresholdOperatorEnum_LessOrEqual", resourceCulture);
            }
        }
        
        public static string ThresholdOperatorEnum_NotEqual {
            get {
                return ResourceManager.GetString("ThresholdOperatorEnum_NotEqual", resourceCulture);
            }
        }
        
        public static string ThresholdPolls_Error_CriticalPolls {
            get {
                return ResourceManager.GetString("ThresholdPolls_Error_CriticalPolls", resourceCulture);
            }
        }
        
        public static string ThresholdPolls_Error_CriticalPollsAtLeastOne {
            get {
                return ResourceManager.GetString("ThresholdPolls_Error_CriticalPollsAtLeastOne", resourceCulture);
            }
        }
        
        public static string ThresholdPolls_Error_CriticalPollsInterval {
            get {
                return ResourceManager.GetString("ThresholdPolls_Error_CriticalPollsInterval", resourceCulture);
            }
        }
        
        public static string ThresholdPolls_Error_CriticalPollsIntervalOutOfLimit {
            get {
                return ResourceManager.GetString("ThresholdPolls_Error_CriticalPollsIntervalOutOfLimit", resourceCulture);
            }
        }
        
        public static string ThresholdPolls_Error_CriticalPollsOutOfInterval {
            get {
                return ResourceManager.GetString("ThresholdPolls_Error_CriticalPollsOutOfInterval", resourceCulture);
            }
        }
        
        public static string ThresholdPolls_Error_WarningPolls {
            get {
                return ResourceManager.GetString("ThresholdPolls_Error_WarningPolls", resourceCulture);
            }
        }
        
        public static string ThresholdPolls_Error_WarningPollsAtLeastOne {
            get {
                return ResourceManager.GetString("ThresholdPolls_Error_WarningPollsAtLeastOne", resourceCulture);
            }
        }
        
        public static string ThresholdPolls_Error_WarningPollsInterval {
            get {
                return ResourceManager.GetString("ThresholdPolls_Error_WarningPollsInterval", resourceCulture);
            }
        }
        
        public static string ThresholdPolls_Error_WarningPollsIntervalOutOfLimit {
            get {
                return ResourceManager.GetString("ThresholdPolls_Error_WarningPollsIntervalOutOfLimit", resourceCulture);
            }
        }
        
        public static string ThresholdPolls_Error_WarningPollsOutOfInterval {
            get {
                return ResourceManager.GetString("ThresholdPolls_Error_WarningPollsOutOfInterval", resourceCulture);
            }
        }
    }
}
