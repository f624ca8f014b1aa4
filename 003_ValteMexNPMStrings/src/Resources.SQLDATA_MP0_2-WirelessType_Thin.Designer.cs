namespace ValteMex.NPM.Strings {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class Resources {
        
        internal static string SQLDATA_MP0_2 {
            get {
                return ResourceManager.GetString("SQLDATA_MP0_2", resourceCulture);
            }
        }
        
        internal static string SQLDATA_PCC_1 {
            get {
                return ResourceManager.GetString("SQLDATA_PCC_1", resourceCulture);
            }
        }
        
        internal static string SQLDATA_PCC_10 {
            get {
                return ResourceManager.GetString("SQLDATA_PCC_10", resourceCulture);
            }
        }
        
        internal static string SQLDATA_PCC_11 {
            get {
                return ResourceManager.GetString("SQLDATA_PCC_11", resourceCulture);
            }
        }
        
        internal static string SQLDATA_PCC_12 {
            get {
                return ResourceManager.GetString("SQLDATA_PCC_12", resourceCulture);
            }
        }
        
        internal static string SQLDATA_PCC_2 {
            get {
                return ResourceManager.GetString("SQLDATA_PCC_2", resourceCulture);
            }
        }
        
        internal static string SQLDATA_PCC_3 {
            get {
                return ResourceManager.GetString("SQLDATA_PCC_3", resourceCulture);
            }
        }
        
        internal static string SQLDATA_PCC_4 {
            get {
                return ResourceManager.GetString("SQLDATA_PCC_4", resourceCulture);
            }
        }
        
        internal static string SQLDATA_PCC_5 {
            get {
                return ResourceManager.GetString("SQLDATA_PCC_5", resourceCulture);
            }
        }
        
        internal static string SQLDATA_PCC_6 {
            get {
                return ResourceManager.GetString("SQLDATA_PCC_6", resourceCulture);
            }
        }
        
        internal static string SQLDATA_PCC_7 {
            get {
                return ResourceManager.GetString("SQLDATA_PCC_7", resourceCulture);
            }
        }
        
        internal static string SQLDATA_PCC_8 {
            get {
                return ResourceManager.GetString("SQLDATA_PCC_8", resourceCulture);
            }
        }
        
        internal static string SQLDATA_PCC_9 {
            get {
                return ResourceManager.GetString("SQLDATA_PCC_9", resourceCulture);
            }
        }
        
        internal static string SQLDATA_ZB0_1 {
            get {
                return ResourceManager.GetString("SQLDATA_ZB0_1", resourceCulture);
            }
        }
        
        internal static string SQLDATA_ZB0_10 {
            get {
                return ResourceManager.GetString("SQLDATA_ZB0_10", resourceCulture);
            }
        }
        
        internal static string SQLDATA_ZB0_11 {
            get {
                return ResourceManager.GetString("SQLDATA_ZB0_11", resourceCulture);
            }
        }
        
        internal static string SQLDATA_ZB0_12 {
            get {
                return ResourceManager.GetString("SQLDATA_ZB0_12", resourceCulture);
            }
        }
        
        internal static string SQLDATA_ZB0_13 {
            get {
                return ResourceManager.GetString("SQLDATA_ZB0_13", resourceCulture);
            }
        }
        
        internal static string SQLDATA_ZB0_14 {
            get {
                return ResourceManager.GetString("SQLDATA_ZB0_14", resourceCulture);
            }
        }
        
        internal static string SQLDATA_ZB0_15 {
            get {
                return ResourceManager.GetString("SQLDATA_ZB0_15", resourceCulture);
            }
        }
        
        internal static string SQLDATA_ZB0_16 {
            get {
                return ResourceManager.GetString("SQLDATA_ZB0_16", resourceCulture);
            }
        }
        
        internal static string SQLDATA_ZB0_17 {
            get {
                return ResourceManager.GetString("SQLDATA_ZB0_17", resourceCulture);
            }
        }
        
        internal static string SQLDATA_ZB0_18 {
            get {
                return ResourceManager.GetString("SQLDATA_ZB0_18", resourceCulture);
            }
        }
        
        internal static string SQLDATA_ZB0_19 {
            get {
                return ResourceManager.GetString("SQLDATA_ZB0_19", resourceCulture);
            }
        }
        
        internal static string SQLDATA_ZB0_2 {
            get {
                return ResourceManager.GetString("SQLDATA_ZB0_2", resourceCulture);
            }
        }
        
        internal static string SQLDATA_ZB0_20 {
            get {
                return ResourceManager.GetString("SQLDATA_ZB0_20", resourceCulture);
            }
        }
        
        internal static string SQLDATA_ZB0_21 {
            get {
                return ResourceManager.GetString("SQLDATA_ZB0_21", resourceCulture);
            }
        }
        
        internal static string SQLDATA_ZB0_22 {
            get {
                return ResourceManager.GetString("SQLDATA_ZB0_22", resourceCulture);
            }
        }
        
        internal static string SQLDATA_ZB0_23 {
            get {
                return ResourceManager.GetString("SQLDATA_ZB0_23", resourceCulture);
            }
        }
        
        internal static string SQLDATA_ZB0_24 {
            get {
                return ResourceManager.GetString("SQLDATA_ZB0_24", resourceCulture);
            }
        }
        
        internal static string SQLDATA_ZB0_25 {
            get {
                return ResourceManager.GetString("SQLDATA_ZB0_25", resourceCulture);
            }
        }
        
        internal static string SQLDATA_ZB0_26 {
            get {
                return ResourceManager.GetString("SQLDATA_ZB0_26", resourceCulture);
            }
        }
        
        internal static string SQLDATA_ZB0_27 {
            get {
                return ResourceManager.GetString("SQLDATA_ZB0_27", resourceCulture);
            }
        }
        
        internal static string SQLDATA_ZB0_3 {
            get {
                return ResourceManager.GetString("SQLDATA_ZB0_3", resourceCulture);
            }
        }
        
        internal static string SQLDATA_ZB0_4 {
            get {
                return ResourceManager.GetString("SQLDATA_ZB0_4", resourceCulture);
            }
        }
        
        internal static string SQLDATA_ZB0_5 {
            get {
                return ResourceManager.GetString("SQLDATA_ZB0_5", resourceCulture);
            }
        }
        
        internal static string SQLDATA_ZB0_6 {
            get {
                return ResourceManager.GetString("SQLDATA_ZB0_6", resourceCulture);
            }
        }
        
        internal static string SQLDATA_ZB0_7 {
            get {
                return ResourceManager.GetString("SQLDATA_ZB0_7", resourceCulture);
            }
        }
        
        internal static string SQLDATA_ZB0_8 {
            get {
                return ResourceManager.GetString("SQLDATA_ZB0_8", resourceCulture);
            }
        }
        
        internal static string SQLDATA_ZB0_9 {
            get {
                return ResourceManager.GetString("SQLDATA_ZB0_9", resourceCulture);
            }
        }
        
        internal static string UCSPower_degraded {
            get {
                return ResourceManager.GetString("UCSPower_degraded", resourceCulture);
            }
        }
        
        internal static string UCSPower_error {
            get {
                return ResourceManager.GetString("UCSPower_error", resourceCulture);
            }
        }
        
        internal static string UCSPower_not_supported {
            get {
                return ResourceManager.GetString("UCSPower_not_supported", resourceCulture);
            }
        }
        
        internal static string UCSPower_off {
            get {
                return ResourceManager.GetString("UCSPower_off", resourceCulture);
            }
        }
        
        internal static string UCSPower_offduty {
            get {
                return ResourceManager.GetString("UCSPower_offduty", resourceCulture);
            }
        }
        
        internal static string UCSPower_offline {
            get {
                return ResourceManager.GetString("UCSPower_offline", resourceCulture);
            }
        }
        
        internal static string UCSPower_on {
            get {
                return ResourceManager.GetString("UCSPower_on", resourceCulture);
            }
        }
        
        internal static string UCSPower_online {
            get {
                return ResourceManager.GetString("UCSPower_online", resourceCulture);
            }
        }
        
        internal static string UCSPower_power_save {
            get {
                return ResourceManager.GetString("UCSPower_power_save", resourceCulture);
            }
        }
        
        internal static string UCSPower_test {
            get {
                return ResourceManager.GetString("UCSPower_test", resourceCulture);
            }
        }
        
        internal static string UCSPower_unknown {
            get {
                return ResourceManager.GetString("UCSPower_unknown", resourceCulture);
            }
        }
        
        internal static string UCSStatus_accessibility_problem {
            get {
                return ResourceManager.GetString("UCSStatus_accessibility_problem", resourceCulture);
            }
        }
        
        internal static string UCSStatus_auto_upgrade {
            get {
                return ResourceManager.GetString("UCSStatus_auto_upgrade", resourceCulture);
            }
        }
        
        internal static string UCSStatus_bios_post_timeout {
            get {
                return ResourceManager.GetString("UCSStatus_bios_post_timeout", resourceCulture);
            }
        }
        
        internal static string UCSStatus_chassis_limit_exceeded {
            get {
                return ResourceManager.GetString("UCSStatus_chassis_limit_exceeded", resourceCulture);
            }
        }
        
        internal static string UCSStatus_config {
            get {
                return ResourceManager.GetString("UCSStatus_config", resourceCulture);
            }
        }
        
        internal static string UCSStatus_decomissioning {
            get {
                return ResourceManager.GetString("UCSStatus_decomissioning", resourceCulture);
            }
        }
        
        internal static string UCSStatus_degraded {
            get {
                return ResourceManager.GetString("UCSStatus_degraded", resourceCulture);
            }
        }
        
        internal static string UCSStatus_disabled {
            get {
                return ResourceManager.GetString("UCSStatus_disabled", resourceCulture);
            }
        }
        
        internal static string UCSStatus_discovery {
            get {
                return ResourceManager.GetString("UCSStatus_discovery", resourceCulture);
            }
        }
        
        internal static string UCSStatus_discovery_failed {
            get {
                return ResourceManager.GetString("UCSStatus_discovery_failed", resourceCulture);
            }
        }
        
        internal static string UCSStatus_equipment_problem {
            get {
                return ResourceManager.GetString("UCSStatus_equipment_problem", resourceCulture);
            }
        }
        
        internal static string UCSStatus_fabric_conn_problem {
            get {
                return ResourceManager.GetString("UCSStatus_fabric_conn_problem", resourceCulture);
            }
        }
        
        internal static string UCSStatus_fabric_unsupported_conn {
            get {
                return ResourceManager.GetString("UCSStatus_fabric_unsupported_conn", resourceCulture);
            }
        }
        
        internal static string UCSStatus_identify {
            get {
                return ResourceManager.GetString("UCSStatus_identify", resourceCulture);
            }
        }
        
        internal static string UCSStatus_identity_unestablishable {
            get {
                return ResourceManager.GetString("UCSStatus_identity_unestablishable", resourceCulture);
            }
        }
        
        internal static string UCSStatus_inoperable {
            get {
                return ResourceManager.GetString("UCSStatus_inoperable", resourceCulture);
            }
        }
        
        internal static string UCSStatus_not_supported {
            get {
                return ResourceManager.GetString("UCSStatus_not_supported", resourceCulture);
            }
        }
        
        internal static string UCSStatus_operable {
            get {
                return ResourceManager.GetString("UCSStatus_operable", resourceCulture);
            }
        }
        
        internal static string UCSStatus_peer_comm_problem {
            get {
                return ResourceManager.GetString("UCSStatus_peer_comm_problem", resourceCulture);
            }
        }
        
        internal static string UCSStatus_performance_problem {
            get {
                return ResourceManager.GetString("UCSStatus_performance_problem", resourceCulture);
            }
        }
        
        internal static string UCSStatus_post_failure {
            get {
                return ResourceManager.GetString("UCSStatus_post_failure", resourceCulture);
            }
        }
        
        internal static string UCSStatus_power_problem {
            get {
                return ResourceManager.GetString("UCSStatus_power_problem", resourceCulture);
            }
        }
        
        internal static string UCSStatus_powered_off {
            get {
                return ResourceManager.GetString("UCSStatus_powered_off", resourceCulture);
            }
        }
        
        internal static string UCSStatus_removed {
            get {
                return ResourceManager.GetString("UCSStatus_removed", resourceCulture);
            }
        }
        
        internal static string UCSStatus_thermal_problem {
            get {
                return ResourceManager.GetString("UCSStatus_thermal_problem", resourceCulture);
            }
        }
        
        internal static string UCSStatus_unknown {
            get {
                return ResourceManager.GetString("UCSStatus_unknown", resourceCulture);
            }
        }
        
        internal static string UCSStatus_upgrade_problem {
            get {
                return ResourceManager.GetString("UCSStatus_upgrade_problem", resourceCulture);
            }
        }
        
        internal static string UCSStatus_voltage_problem {
            get {
                return ResourceManager.GetString("UCSStatus_voltage_problem", resourceCulture);
            }
        }
        
        internal static string UnDP_WizardFinishButton {
            get {
                return ResourceManager.GetString("UnDP_WizardFinishButton", resourceCulture);
            }
        }
        
        internal static string UnDP_WizardNextButton {
            get {
                return ResourceManager.GetString("UnDP_WizardNextButton", resourceCulture);
            }
        }
        
        internal static string ViewTitle_energywise_summary {
            get {
                return ResourceManager.GetString("ViewTitle_energywise_summary", resourceCulture);
            }
        }
        
        internal static string ViewTitle_interface_details {
            get {
                return ResourceManager.GetString("ViewTitle_interface_details", resourceCulture);
            }
        }
        
        internal static string ViewTitle_network_subview {
            get {
                return ResourceManager.GetString("ViewTitle_network_subview", resourceCulture);
            }
        }
        
        internal static string ViewTitle_network_top_10 {
            get {
                return ResourceManager.GetString("ViewTitle_network_top_10", resourceCulture);
            }
        }
        
        internal static string ViewTitle_network_trends {
            get {
                return ResourceManager.GetString("ViewTitle_network_trends", resourceCulture);
            }
        }
        
        internal static string ViewTitle_npm_summary {
            get {
                return ResourceManager.GetString("ViewTitle_npm_summary", resourceCulture);
            }
        }
        
        internal static string ViewTitle_ucs_chassis_details {
            get {
                return ResourceManager.GetString("ViewTitle_ucs_chassis_details", resourceCulture);
            }
        }
        
        internal static string ViewTitle_vsan_details {
            get {
                return ResourceManager.GetString("ViewTitle_vsan_details", resourceCulture);
            }
        }
        
        internal static string ViewTitle_vsan_summary {
            get {
                return ResourceManager.GetString("ViewTitle_vsan_summary", resourceCulture);
            }
        }
        
        internal static string ViewTitle_wireless_autonomous_ap {
            get {
                return ResourceManager.GetString("ViewTitle_wireless_autonomous_ap", resourceCulture);
            }
        }
        
        internal static string ViewTitle_wireless_controller {
            get {
                return ResourceManager.GetString("ViewTitle_wireless_controller", resourceCulture);
            }
        }
        
        internal static string ViewTitle_wireless_thin_ap {
            get {
                return ResourceManager.GetString("ViewTitle_wireless_thin_ap", resourceCulture);
            }
        }
        
        internal static string VsanAdminState_active {
            get {
                return ResourceManager.GetString("VsanAdminState_active", resourceCulture);
            }
        }
        
        internal static string VsanAdminState_suspend {
            get {
                return ResourceManager.GetString("VsanAdminState_suspend", resourceCulture);
            }
        }
        
        internal static string VsanAdminState_unknown {
            get {
                return ResourceManager.GetString("VsanAdminState_unknown", resourceCulture);
            }
        }
        
        internal static string VsanLoadBalancingType_srciddestid {
            get {
                return ResourceManager.GetString("VsanLoadBalancingType_srciddestid", resourceCulture);
            }
        }
        
        internal static string VsanLoadBalancingType_srciddestidoxid {
            get {
                return ResourceManager.GetString("VsanLoadBalancingType_srciddestidoxid", resourceCulture);
            }
        }
        
        internal static string VsanLoadBalancingType_unknown {
            get {
                return ResourceManager.GetString("VsanLoadBalancingType_unknown", resourceCulture);
            }
        }
        
        internal static string VsanMediaType_ethernet {
            get {
                return ResourceManager.GetString("VsanMediaType_ethernet", resourceCulture);
            }
        }
        
        internal static string VsanMediaType_fiberchannel {
            get {
                return ResourceManager.GetString("VsanMediaType_fiberchannel", resourceCulture);
            }
        }
        
        internal static string VsanMediaType_infinityband {
            get {
                return ResourceManager.GetString("VsanMediaType_infinityband", resourceCulture);
            }
        }
        
        internal static string VsanMediaType_other {
            get {
                return ResourceManager.GetString("VsanMediaType_other", resourceCulture);
            }
        }
        
        internal static string VsanMediaType_unknown {
            get {
                return ResourceManager.GetString("VsanMediaType_unknown", resourceCulture);
            }
        }
        
        internal static string WEBJS_ZB0_1 {
            get {
                return ResourceManager.GetString("WEBJS_ZB0_1", resourceCulture);
            }
        }
        
        internal static string WEBJS_ZB0_2 {
            get {
                return ResourceManager.GetString("WEBJS_ZB0_2", resourceCulture);
            }
        }
        
        internal static string WEBJS_ZB0_3 {
            get {
                return ResourceManager.GetString("WEBJS_ZB0_3", resourceCulture);
            }
        }
        
        internal static string WEBJS_ZB0_4 {
            get {
                return ResourceManager.GetString("WEBJS_ZB0_4", resourceCulture);
            }
        }
        
        internal static string Winforms_UI_Font {
            get {
                return ResourceManager.GetString("Winforms_UI_Font", resourceCulture);
            }
        }
        
        internal static string WirelessType_Autonomous {
            get {
                return ResourceManager.GetString("WirelessType_Autonomous", resourceCulture);
            }
        }
        
        internal static string WirelessType_Rogue {
            get {
                return ResourceManager.GetString("WirelessType_Rogue", resourceCulture);
            }
        }
        
        internal static string WirelessType_Thin {
            get {
                return ResourceManager.GetString("WirelessType_Thin", resourceCulture);
            }
        }
    }
}
