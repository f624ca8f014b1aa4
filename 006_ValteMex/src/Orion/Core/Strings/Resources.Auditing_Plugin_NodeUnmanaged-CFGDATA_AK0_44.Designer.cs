namespace ValteMex.Orion.Core.Strings {
    public partial class Resources {

        public static string Auditing_Plugin_NodeUnmanaged { get {
            return ResourceManager.GetString("Auditing_Plugin_NodeUnmanaged", resourceCulture);
        } }

        public static string Auditing_Plugin_NodeUnmanaged_4html { get {
            return ResourceManager.GetString("Auditing_Plugin_NodeUnmanaged_4html", resourceCulture);
        } }

        public static string Auditing_Plugin_PropertyAsFormat { get {
            return ResourceManager.GetString("Auditing_Plugin_PropertyAsFormat", resourceCulture);
        } }

        public static string Auditing_Plugin_PropertyChangeDelim { get {
            return ResourceManager.GetString("Auditing_Plugin_PropertyChangeDelim", resourceCulture);
        } }

        public static string Auditing_Plugin_PropertyChangeFormat { get {
            return ResourceManager.GetString("Auditing_Plugin_PropertyChangeFormat", resourceCulture);
        } }

        public static string Auditing_Plugin_PropertyChangeLabel { get {
            return ResourceManager.GetString("Auditing_Plugin_PropertyChangeLabel", resourceCulture);
        } }

        public static string Auditing_Plugin_PropertyFromToFormat { get {
            return ResourceManager.GetString("Auditing_Plugin_PropertyFromToFormat", resourceCulture);
        } }

        public static string Auditing_Plugin_PropertyHasChangedFormat { get {
            return ResourceManager.GetString("Auditing_Plugin_PropertyHasChangedFormat", resourceCulture);
        } }

        public static string Auditing_Plugin_PropertyMultiChangesFormat { get {
            return ResourceManager.GetString("Auditing_Plugin_PropertyMultiChangesFormat", resourceCulture);
        } }

        public static string Auditing_Plugin_PropertyUsagesAddedFormat { get {
            return ResourceManager.GetString("Auditing_Plugin_PropertyUsagesAddedFormat", resourceCulture);
        } }

        public static string Auditing_Plugin_PropertyUsagesRemovedFormat { get {
            return ResourceManager.GetString("Auditing_Plugin_PropertyUsagesRemovedFormat", resourceCulture);
        } }

        public static string Auditing_Plugin_PropertyValuesAddedFormat { get {
            return ResourceManager.GetString("Auditing_Plugin_PropertyValuesAddedFormat", resourceCulture);
        } }

        public static string Auditing_Plugin_PropertyValuesRemovedFormat { get {
            return ResourceManager.GetString("Auditing_Plugin_PropertyValuesRemovedFormat", resourceCulture);
        } }

        public static string Auditing_Plugin_ReportJobDisabled { get {
            return ResourceManager.GetString("Auditing_Plugin_ReportJobDisabled", resourceCulture);
        } }

        public static string Auditing_Plugin_ReportJobDisabled_4html { get {
            return ResourceManager.GetString("Auditing_Plugin_ReportJobDisabled_4html", resourceCulture);
        } }

        public static string Auditing_Plugin_ReportJobEnabled { get {
            return ResourceManager.GetString("Auditing_Plugin_ReportJobEnabled", resourceCulture);
        } }

        public static string Auditing_Plugin_ReportJobEnabled_4html { get {
            return ResourceManager.GetString("Auditing_Plugin_ReportJobEnabled_4html", resourceCulture);
        } }

        public static string Auditing_Plugin_SessionEnd { get {
            return ResourceManager.GetString("Auditing_Plugin_SessionEnd", resourceCulture);
        } }

        public static string Auditing_Plugin_SessionEnd_4html { get {
            return ResourceManager.GetString("Auditing_Plugin_SessionEnd_4html", resourceCulture);
        } }

        public static string Auditing_Plugin_SettingsChanged { get {
            return ResourceManager.GetString("Auditing_Plugin_SettingsChanged", resourceCulture);
        } }

        public static string Auditing_Plugin_SettingValueChanged_4html { get {
            return ResourceManager.GetString("Auditing_Plugin_SettingValueChanged_4html", resourceCulture);
        } }

        public static string Auditing_Plugin_SMTPServerAdded { get {
            return ResourceManager.GetString("Auditing_Plugin_SMTPServerAdded", resourceCulture);
        } }

        public static string Auditing_Plugin_SMTPServerAdded_4html { get {
            return ResourceManager.GetString("Auditing_Plugin_SMTPServerAdded_4html", resourceCulture);
        } }

        public static string Auditing_Plugin_SMTPServerChanged { get {
            return ResourceManager.GetString("Auditing_Plugin_SMTPServerChanged", resourceCulture);
        } }

        public static string Auditing_Plugin_SMTPServerChanged_4html { get {
            return ResourceManager.GetString("Auditing_Plugin_SMTPServerChanged_4html", resourceCulture);
        } }

        public static string Auditing_Plugin_SMTPServerDeleted { get {
            return ResourceManager.GetString("Auditing_Plugin_SMTPServerDeleted", resourceCulture);
        } }

        public static string Auditing_Plugin_SMTPServerDeleted_4html { get {
            return ResourceManager.GetString("Auditing_Plugin_SMTPServerDeleted_4html", resourceCulture);
        } }

        public static string Auditing_Plugin_TechnologyPollingAssignmentChanged { get {
            return ResourceManager.GetString("Auditing_Plugin_TechnologyPollingAssignmentChanged", resourceCulture);
        } }

        public static string Auditing_Plugin_Unknown { get {
            return ResourceManager.GetString("Auditing_Plugin_Unknown", resourceCulture);
        } }

        public static string Auditing_Plugin_UserChanged { get {
            return ResourceManager.GetString("Auditing_Plugin_UserChanged", resourceCulture);
        } }

        public static string Auditing_Plugin_UserChanged_4html { get {
            return ResourceManager.GetString("Auditing_Plugin_UserChanged_4html", resourceCulture);
        } }

        public static string Auditing_Plugin_UserCreated { get {
            return ResourceManager.GetString("Auditing_Plugin_UserCreated", resourceCulture);
        } }

        public static string Auditing_Plugin_UserCreated_4html { get {
            return ResourceManager.GetString("Auditing_Plugin_UserCreated_4html", resourceCulture);
        } }

        public static string Auditing_Plugin_UserDeleted { get {
            return ResourceManager.GetString("Auditing_Plugin_UserDeleted", resourceCulture);
        } }

        public static string Auditing_Plugin_UserDeleted_4html { get {
            return ResourceManager.GetString("Auditing_Plugin_UserDeleted_4html", resourceCulture);
        } }

        public static string Auditing_Plugin_UserDisabled { get {
            return ResourceManager.GetString("Auditing_Plugin_UserDisabled", resourceCulture);
        } }

        public static string Auditing_Plugin_UserDisabled_4html { get {
            return ResourceManager.GetString("Auditing_Plugin_UserDisabled_4html", resourceCulture);
        } }

        public static string Auditing_Plugin_UserEnabled { get {
            return ResourceManager.GetString("Auditing_Plugin_UserEnabled", resourceCulture);
        } }

        public static string Auditing_Plugin_UserEnabled_4html { get {
            return ResourceManager.GetString("Auditing_Plugin_UserEnabled_4html", resourceCulture);
        } }

        public static string Auditing_Plugin_UserLockedOut { get {
            return ResourceManager.GetString("Auditing_Plugin_UserLockedOut", resourceCulture);
        } }

        public static string Auditing_Plugin_UserLogin { get {
            return ResourceManager.GetString("Auditing_Plugin_UserLogin", resourceCulture);
        } }

        public static string Auditing_Plugin_UserLogin_4html { get {
            return ResourceManager.GetString("Auditing_Plugin_UserLogin_4html", resourceCulture);
        } }

        public static string Auditing_Plugin_UserLoginUnsucessful { get {
            return ResourceManager.GetString("Auditing_Plugin_UserLoginUnsucessful", resourceCulture);
        } }

        public static string Auditing_Plugin_UserLoginUnsucessful_4html { get {
            return ResourceManager.GetString("Auditing_Plugin_UserLoginUnsucessful_4html", resourceCulture);
        } }

        public static string Auditing_Plugin_UserLoginUnsucessful_UnknownUserNoPassId { get {
            return ResourceManager.GetString("Auditing_Plugin_UserLoginUnsucessful_UnknownUserNoPassId", resourceCulture);
        } }

        public static string Auditing_Plugin_UserLogout { get {
            return ResourceManager.GetString("Auditing_Plugin_UserLogout", resourceCulture);
        } }

        public static string Auditing_Plugin_UserLogout_4html { get {
            return ResourceManager.GetString("Auditing_Plugin_UserLogout_4html", resourceCulture);
        } }

        public static string Auditing_Plugin_UserPasswordChangeByAdminFailed { get {
            return ResourceManager.GetString("Auditing_Plugin_UserPasswordChangeByAdminFailed", resourceCulture);
        } }

        public static string Auditing_Plugin_UserPasswordChangeByAdminFailed_4html { get {
            return ResourceManager.GetString("Auditing_Plugin_UserPasswordChangeByAdminFailed_4html", resourceCulture);
        } }

        public static string Auditing_Plugin_UserPasswordChangeByAdminSucceeded { get {
            return ResourceManager.GetString("Auditing_Plugin_UserPasswordChangeByAdminSucceeded", resourceCulture);
        } }

        public static string Auditing_Plugin_UserPasswordChangeByAdminSucceeded_4html { get {
            return ResourceManager.GetString("Auditing_Plugin_UserPasswordChangeByAdminSucceeded_4html", resourceCulture);
        } }

        public static string Auditing_Plugin_UserPasswordChangeFailed { get {
            return ResourceManager.GetString("Auditing_Plugin_UserPasswordChangeFailed", resourceCulture);
        } }

        public static string Auditing_Plugin_UserPasswordChangeFailed_4html { get {
            return ResourceManager.GetString("Auditing_Plugin_UserPasswordChangeFailed_4html", resourceCulture);
        } }

        public static string Auditing_Plugin_UserPasswordChangeSucceeded { get {
            return ResourceManager.GetString("Auditing_Plugin_UserPasswordChangeSucceeded", resourceCulture);
        } }

        public static string Auditing_Plugin_UserPasswordChangeSucceeded_4html { get {
            return ResourceManager.GetString("Auditing_Plugin_UserPasswordChangeSucceeded_4html", resourceCulture);
        } }

        public static string Auditing_Plugin_UserUnlocked { get {
            return ResourceManager.GetString("Auditing_Plugin_UserUnlocked", resourceCulture);
        } }

        public static string Auditing_Plugin_UserUnlocked_4html { get {
            return ResourceManager.GetString("Auditing_Plugin_UserUnlocked_4html", resourceCulture);
        } }

        public static string Auditing_Plugin_ViewAdded { get {
            return ResourceManager.GetString("Auditing_Plugin_ViewAdded", resourceCulture);
        } }

        public static string Auditing_Plugin_ViewAdded_4html { get {
            return ResourceManager.GetString("Auditing_Plugin_ViewAdded_4html", resourceCulture);
        } }

        public static string Auditing_Plugin_ViewChanged { get {
            return ResourceManager.GetString("Auditing_Plugin_ViewChanged", resourceCulture);
        } }

        public static string Auditing_Plugin_ViewChanged_4html { get {
            return ResourceManager.GetString("Auditing_Plugin_ViewChanged_4html", resourceCulture);
        } }

        public static string Auditing_Plugin_ViewDeleted { get {
            return ResourceManager.GetString("Auditing_Plugin_ViewDeleted", resourceCulture);
        } }

        public static string Auditing_Plugin_ViewDeleted_4html { get {
            return ResourceManager.GetString("Auditing_Plugin_ViewDeleted_4html", resourceCulture);
        } }

        public static string Auditing_RV0_1 { get {
            return ResourceManager.GetString("Auditing_RV0_1", resourceCulture);
        } }

        public static string AUDITING_ThresholdLevel_Disabled { get {
            return ResourceManager.GetString("AUDITING_ThresholdLevel_Disabled", resourceCulture);
        } }

        public static string AUDITING_ThresholdLevel_ForSinglePoll { get {
            return ResourceManager.GetString("AUDITING_ThresholdLevel_ForSinglePoll", resourceCulture);
        } }

        public static string AUDITING_ThresholdLevel_ForXConsecutivePolls { get {
            return ResourceManager.GetString("AUDITING_ThresholdLevel_ForXConsecutivePolls", resourceCulture);
        } }

        public static string AUDITING_ThresholdLevel_ForXOutOfYPolls { get {
            return ResourceManager.GetString("AUDITING_ThresholdLevel_ForXOutOfYPolls", resourceCulture);
        } }

        public static string AUDITING_TK0_1 { get {
            return ResourceManager.GetString("AUDITING_TK0_1", resourceCulture);
        } }

        public static string AUDITING_TK0_1_4html { get {
            return ResourceManager.GetString("AUDITING_TK0_1_4html", resourceCulture);
        } }

        public static string AUDITING_TK0_2 { get {
            return ResourceManager.GetString("AUDITING_TK0_2", resourceCulture);
        } }

        public static string AUDITING_TK0_3 { get {
            return ResourceManager.GetString("AUDITING_TK0_3", resourceCulture);
        } }

        public static string AuditingType_SessionEnd { get {
            return ResourceManager.GetString("AuditingType_SessionEnd", resourceCulture);
        } }

        public static string AuditingType_UserDisabled { get {
            return ResourceManager.GetString("AuditingType_UserDisabled", resourceCulture);
        } }

        public static string AuditingType_UserEnabled { get {
            return ResourceManager.GetString("AuditingType_UserEnabled", resourceCulture);
        } }

        public static string AvailabilityService_Group_gained_member { get {
            return ResourceManager.GetString("AvailabilityService_Group_gained_member", resourceCulture);
        } }

        public static string AvailabilityService_Group_gained_multiple { get {
            return ResourceManager.GetString("AvailabilityService_Group_gained_multiple", resourceCulture);
        } }

        public static string AvailabilityService_Group_is_state { get {
            return ResourceManager.GetString("AvailabilityService_Group_is_state", resourceCulture);
        } }

        public static string AvailabilityService_Group_is_state_members { get {
            return ResourceManager.GetString("AvailabilityService_Group_is_state_members", resourceCulture);
        } }

        public static string AvailabilityService_Group_lost_and_gained_member { get {
            return ResourceManager.GetString("AvailabilityService_Group_lost_and_gained_member", resourceCulture);
        } }

        public static string AvailabilityService_Group_lost_and_gained_multiple { get {
            return ResourceManager.GetString("AvailabilityService_Group_lost_and_gained_multiple", resourceCulture);
        } }

        public static string AvailabilityService_Group_lost_member { get {
            return ResourceManager.GetString("AvailabilityService_Group_lost_member", resourceCulture);
        } }

        public static string AvailabilityService_Group_lost_member_gained_multiple { get {
            return ResourceManager.GetString("AvailabilityService_Group_lost_member_gained_multiple", resourceCulture);
        } }

        public static string AvailabilityService_Group_lost_multiple { get {
            return ResourceManager.GetString("AvailabilityService_Group_lost_multiple", resourceCulture);
        } }

        public static string AvailabilityService_Group_lost_multiple_gained_member { get {
            return ResourceManager.GetString("AvailabilityService_Group_lost_multiple_gained_member", resourceCulture);
        } }

        public static string AvailabilityService_Group_was_created { get {
            return ResourceManager.GetString("AvailabilityService_Group_was_created", resourceCulture);
        } }

        public static string AvailabilityService_Group_was_removed { get {
            return ResourceManager.GetString("AvailabilityService_Group_was_removed", resourceCulture);
        } }

        public static string AvailabilityService_Member_name_is_state { get {
            return ResourceManager.GetString("AvailabilityService_Member_name_is_state", resourceCulture);
        } }

        public static string AvailabilityService_Member_names_are_state { get {
            return ResourceManager.GetString("AvailabilityService_Member_names_are_state", resourceCulture);
        } }

        public static string AvailabilityService_Member_names_delimiter { get {
            return ResourceManager.GetString("AvailabilityService_Member_names_delimiter", resourceCulture);
        } }

        public static string AvailabilityService_Member_single_state { get {
            return ResourceManager.GetString("AvailabilityService_Member_single_state", resourceCulture);
        } }

        public static string AvailabilityService_Members_count_are_state { get {
            return ResourceManager.GetString("AvailabilityService_Members_count_are_state", resourceCulture);
        } }

        public static string AvailabilityService_Sentence_delim { get {
            return ResourceManager.GetString("AvailabilityService_Sentence_delim", resourceCulture);
        } }

        public static string AvailabilityService_Sentence_term { get {
            return ResourceManager.GetString("AvailabilityService_Sentence_term", resourceCulture);
        } }

        public static string Boolean_false { get {
            return ResourceManager.GetString("Boolean_false", resourceCulture);
        } }

        public static string Boolean_true { get {
            return ResourceManager.GetString("Boolean_true", resourceCulture);
        } }

        public static string CannedReport_Category_EOC { get {
            return ResourceManager.GetString("CannedReport_Category_EOC", resourceCulture);
        } }

        public static string CannedReport_Column_ChildStatusOrder { get {
            return ResourceManager.GetString("CannedReport_Column_ChildStatusOrder", resourceCulture);
        } }

        public static string CannedReport_Column_CPUUtilization { get {
            return ResourceManager.GetString("CannedReport_Column_CPUUtilization", resourceCulture);
        } }

        public static string CannedReport_Column_EventName { get {
            return ResourceManager.GetString("CannedReport_Column_EventName", resourceCulture);
        } }

        public static string CannedReport_Column_EventType { get {
            return ResourceManager.GetString("CannedReport_Column_EventType", resourceCulture);
        } }

        public static string CannedReport_Column_GroupName { get {
            return ResourceManager.GetString("CannedReport_Column_GroupName", resourceCulture);
        } }

        public static string CannedReport_Column_GroupStatus { get {
            return ResourceManager.GetString("CannedReport_Column_GroupStatus", resourceCulture);
        } }

        public static string CannedReport_Column_LastResponseTime { get {
            return ResourceManager.GetString("CannedReport_Column_LastResponseTime", resourceCulture);
        } }

        public static string CannedReport_Column_MemoryUtilization { get {
            return ResourceManager.GetString("CannedReport_Column_MemoryUtilization", resourceCulture);
        } }

        public static string CannedReport_Column_Message { get {
            return ResourceManager.GetString("CannedReport_Column_Message", resourceCulture);
        } }

        public static string CannedReport_Column_NodeName { get {
            return ResourceManager.GetString("CannedReport_Column_NodeName", resourceCulture);
        } }

        public static string CannedReport_Column_NodeStatus { get {
            return ResourceManager.GetString("CannedReport_Column_NodeStatus", resourceCulture);
        } }

        public static string CannedReport_Column_PercentLoss { get {
            return ResourceManager.GetString("CannedReport_Column_PercentLoss", resourceCulture);
        } }

        public static string CannedReport_Column_ValteMexServer { get {
            return ResourceManager.GetString("CannedReport_Column_ValteMexServer", resourceCulture);
        } }

        public static string CannedReport_Column_UiOrder { get {
            return ResourceManager.GetString("CannedReport_Column_UiOrder", resourceCulture);
        } }

        public static string CannedReport_Column_VolumeName { get {
            return ResourceManager.GetString("CannedReport_Column_VolumeName", resourceCulture);
        } }

        public static string CannedReport_Column_VolumeUtilization { get {
            return ResourceManager.GetString("CannedReport_Column_VolumeUtilization", resourceCulture);
        } }

        public static string CannedReport_GlobalGroupsWithProblems_Description { get {
            return ResourceManager.GetString("CannedReport_GlobalGroupsWithProblems_Description", resourceCulture);
        } }

        public static string CannedReport_GlobalGroupsWithProblems_Name { get {
            return ResourceManager.GetString("CannedReport_GlobalGroupsWithProblems_Name", resourceCulture);
        } }

        public static string CannedReport_GlobalNodesByDeviceType_DataSourceName { get {
            return ResourceManager.GetString("CannedReport_GlobalNodesByDeviceType_DataSourceName", resourceCulture);
        } }

        public static string CannedReport_GlobalNodesByDeviceType_Description { get {
            return ResourceManager.GetString("CannedReport_GlobalNodesByDeviceType_Description", resourceCulture);
        } }

        public static string CannedReport_GlobalNodesByDeviceType_DeviceType { get {
            return ResourceManager.GetString("CannedReport_GlobalNodesByDeviceType_DeviceType", resourceCulture);
        } }

        public static string CannedReport_GlobalNodesByDeviceType_Name { get {
            return ResourceManager.GetString("CannedReport_GlobalNodesByDeviceType_Name", resourceCulture);
        } }

        public static string CannedReport_GlobalNodesByDeviceType_NodeName { get {
            return ResourceManager.GetString("CannedReport_GlobalNodesByDeviceType_NodeName", resourceCulture);
        } }

        public static string CannedReport_GlobalNodesByDeviceType_NodesCountByDeviceType { get {
            return ResourceManager.GetString("CannedReport_GlobalNodesByDeviceType_NodesCountByDeviceType", resourceCulture);
        } }

        public static string CannedReport_GlobalNodesByDeviceType_NodeStatus { get {
            return ResourceManager.GetString("CannedReport_GlobalNodesByDeviceType_NodeStatus", resourceCulture);
        } }

        public static string CannedReport_GlobalNodesByDeviceType_PollingIPAddress { get {
            return ResourceManager.GetString("CannedReport_GlobalNodesByDeviceType_PollingIPAddress", resourceCulture);
        } }

        public static string CannedReport_GlobalNodesByDeviceType_ValteMexSite { get {
            return ResourceManager.GetString("CannedReport_GlobalNodesByDeviceType_ValteMexSite", resourceCulture);
        } }

        public static string CannedReport_GlobalNodesByDeviceType_VolumeUtilization { get {
            return ResourceManager.GetString("CannedReport_GlobalNodesByDeviceType_VolumeUtilization", resourceCulture);
        } }

        public static string CannedReport_GlobalTOP25NodesByCPUUtilization_Description { get {
            return ResourceManager.GetString("CannedReport_GlobalTOP25NodesByCPUUtilization_Description", resourceCulture);
        } }

        public static string CannedReport_GlobalTOP25NodesByCPUUtilization_Name { get {
            return ResourceManager.GetString("CannedReport_GlobalTOP25NodesByCPUUtilization_Name", resourceCulture);
        } }

        public static string CannedReport_GlobalTOP25NodesByLastResponseTime_Description { get {
            return ResourceManager.GetString("CannedReport_GlobalTOP25NodesByLastResponseTime_Description", resourceCulture);
        } }

        public static string CannedReport_GlobalTOP25NodesByLastResponseTime_Name { get {
            return ResourceManager.GetString("CannedReport_GlobalTOP25NodesByLastResponseTime_Name", resourceCulture);
        } }

        public static string CannedReport_GlobalTOP25NodesByMemoryUtilization_Description { get {
            return ResourceManager.GetString("CannedReport_GlobalTOP25NodesByMemoryUtilization_Description", resourceCulture);
        } }

        public static string CannedReport_GlobalTOP25NodesByMemoryUtilization_Name { get {
            return ResourceManager.GetString("CannedReport_GlobalTOP25NodesByMemoryUtilization_Name", resourceCulture);
        } }

        public static string CannedReport_GlobalTOP25NodesByPercentagePacketLoss_Description { get {
            return ResourceManager.GetString("CannedReport_GlobalTOP25NodesByPercentagePacketLoss_Description", resourceCulture);
        } }

        public static string CannedReport_GlobalTOP25NodesByPercentagePacketLoss_Name { get {
            return ResourceManager.GetString("CannedReport_GlobalTOP25NodesByPercentagePacketLoss_Name", resourceCulture);
        } }

        public static string CannedReport_GlobalTOP25VolumesByUtilization_Description { get {
            return ResourceManager.GetString("CannedReport_GlobalTOP25VolumesByUtilization_Description", resourceCulture);
        } }

        public static string CannedReport_GlobalTOP25VolumesByUtilization_Name { get {
            return ResourceManager.GetString("CannedReport_GlobalTOP25VolumesByUtilization_Name", resourceCulture);
        } }

        public static string CannedReport_Last50GlobalEvents_Description { get {
            return ResourceManager.GetString("CannedReport_Last50GlobalEvents_Description", resourceCulture);
        } }

        public static string CannedReport_Last50GlobalEvents_Name { get {
            return ResourceManager.GetString("CannedReport_Last50GlobalEvents_Name", resourceCulture);
        } }

        public static string CannedReport_Top25GlobalNodesWithProblems_Description { get {
            return ResourceManager.GetString("CannedReport_Top25GlobalNodesWithProblems_Description", resourceCulture);
        } }

        public static string CannedReport_Top25GlobalNodesWithProblems_Name { get {
            return ResourceManager.GetString("CannedReport_Top25GlobalNodesWithProblems_Name", resourceCulture);
        } }

        public static string CFGDATA_AK0_1 { get {
            return ResourceManager.GetString("CFGDATA_AK0_1", resourceCulture);
        } }

        public static string CFGDATA_AK0_10 { get {
            return ResourceManager.GetString("CFGDATA_AK0_10", resourceCulture);
        } }

        public static string CFGDATA_AK0_11 { get {
            return ResourceManager.GetString("CFGDATA_AK0_11", resourceCulture);
        } }

        public static string CFGDATA_AK0_12 { get {
            return ResourceManager.GetString("CFGDATA_AK0_12", resourceCulture);
        } }

        public static string CFGDATA_AK0_13 { get {
            return ResourceManager.GetString("CFGDATA_AK0_13", resourceCulture);
        } }

        public static string CFGDATA_AK0_14 { get {
            return ResourceManager.GetString("CFGDATA_AK0_14", resourceCulture);
        } }

        public static string CFGDATA_AK0_15 { get {
            return ResourceManager.GetString("CFGDATA_AK0_15", resourceCulture);
        } }

        public static string CFGDATA_AK0_16 { get {
            return ResourceManager.GetString("CFGDATA_AK0_16", resourceCulture);
        } }

        public static string CFGDATA_AK0_17 { get {
            return ResourceManager.GetString("CFGDATA_AK0_17", resourceCulture);
        } }

        public static string CFGDATA_AK0_18 { get {
            return ResourceManager.GetString("CFGDATA_AK0_18", resourceCulture);
        } }

        public static string CFGDATA_AK0_19 { get {
            return ResourceManager.GetString("CFGDATA_AK0_19", resourceCulture);
        } }

        public static string CFGDATA_AK0_2 { get {
            return ResourceManager.GetString("CFGDATA_AK0_2", resourceCulture);
        } }

        public static string CFGDATA_AK0_20 { get {
            return ResourceManager.GetString("CFGDATA_AK0_20", resourceCulture);
        } }

        public static string CFGDATA_AK0_21 { get {
            return ResourceManager.GetString("CFGDATA_AK0_21", resourceCulture);
        } }

        public static string CFGDATA_AK0_22 { get {
            return ResourceManager.GetString("CFGDATA_AK0_22", resourceCulture);
        } }

        public static string CFGDATA_AK0_23 { get {
            return ResourceManager.GetString("CFGDATA_AK0_23", resourceCulture);
        } }

        public static string CFGDATA_AK0_24 { get {
            return ResourceManager.GetString("CFGDATA_AK0_24", resourceCulture);
        } }

        public static string CFGDATA_AK0_25 { get {
            return ResourceManager.GetString("CFGDATA_AK0_25", resourceCulture);
        } }

        public static string CFGDATA_AK0_26 { get {
            return ResourceManager.GetString("CFGDATA_AK0_26", resourceCulture);
        } }

        public static string CFGDATA_AK0_27 { get {
            return ResourceManager.GetString("CFGDATA_AK0_27", resourceCulture);
        } }

        public static string CFGDATA_AK0_28 { get {
            return ResourceManager.GetString("CFGDATA_AK0_28", resourceCulture);
        } }

        public static string CFGDATA_AK0_29 { get {
            return ResourceManager.GetString("CFGDATA_AK0_29", resourceCulture);
        } }

        public static string CFGDATA_AK0_3 { get {
            return ResourceManager.GetString("CFGDATA_AK0_3", resourceCulture);
        } }

        public static string CFGDATA_AK0_30 { get {
            return ResourceManager.GetString("CFGDATA_AK0_30", resourceCulture);
        } }

        public static string CFGDATA_AK0_31 { get {
            return ResourceManager.GetString("CFGDATA_AK0_31", resourceCulture);
        } }

        public static string CFGDATA_AK0_32 { get {
            return ResourceManager.GetString("CFGDATA_AK0_32", resourceCulture);
        } }

        public static string CFGDATA_AK0_33 { get {
            return ResourceManager.GetString("CFGDATA_AK0_33", resourceCulture);
        } }

        public static string CFGDATA_AK0_34 { get {
            return ResourceManager.GetString("CFGDATA_AK0_34", resourceCulture);
        } }

        public static string CFGDATA_AK0_35 { get {
            return ResourceManager.GetString("CFGDATA_AK0_35", resourceCulture);
        } }

        public static string CFGDATA_AK0_36 { get {
            return ResourceManager.GetString("CFGDATA_AK0_36", resourceCulture);
        } }

        public static string CFGDATA_AK0_37 { get {
            return ResourceManager.GetString("CFGDATA_AK0_37", resourceCulture);
        } }

        public static string CFGDATA_AK0_38 { get {
            return ResourceManager.GetString("CFGDATA_AK0_38", resourceCulture);
        } }

        public static string CFGDATA_AK0_39 { get {
            return ResourceManager.GetString("CFGDATA_AK0_39", resourceCulture);
        } }

        public static string CFGDATA_AK0_40 { get {
            return ResourceManager.GetString("CFGDATA_AK0_40", resourceCulture);
        } }

        public static string CFGDATA_AK0_41 { get {
            return ResourceManager.GetString("CFGDATA_AK0_41", resourceCulture);
        } }

        public static string CFGDATA_AK0_42 { get {
            return ResourceManager.GetString("CFGDATA_AK0_42", resourceCulture);
        } }

        public static string CFGDATA_AK0_43 { get {
            return ResourceManager.GetString("CFGDATA_AK0_43", resourceCulture);
        } }

        public static string CFGDATA_AK0_44 { get {
            return ResourceManager.GetString("CFGDATA_AK0_44", resourceCulture);
        } }
    }
}
