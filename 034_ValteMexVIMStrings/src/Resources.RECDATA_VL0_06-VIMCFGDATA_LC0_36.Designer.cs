namespace ValteMex.VIM.Strings {
    internal partial class Resources {

        internal static string RECDATA_VL0_06 {
            get {
                return ResourceManager.GetString("RECDATA_VL0_06", resourceCulture);
            }
        }
        
        internal static string RECDATA_VL0_07 {
            get {
                return ResourceManager.GetString("RECDATA_VL0_07", resourceCulture);
            }
        }
        
        internal static string RECDATA_VL0_08 {
            get {
                return ResourceManager.GetString("RECDATA_VL0_08", resourceCulture);
            }
        }
        
        internal static string RECDATA_VL0_09 {
            get {
                return ResourceManager.GetString("RECDATA_VL0_09", resourceCulture);
            }
        }
        
        internal static string RECDATA_VL0_10 {
            get {
                return ResourceManager.GetString("RECDATA_VL0_10", resourceCulture);
            }
        }

        internal static string RECDATA_VL0_11 {
            get {
                return ResourceManager.GetString("RECDATA_VL0_11", resourceCulture);
            }
        }
        
        internal static string RECDATA_VL0_12 {
            get {
                return ResourceManager.GetString("RECDATA_VL0_12", resourceCulture);
            }
        }

        internal static string RECDATA_VL0_13 {
            get {
                return ResourceManager.GetString("RECDATA_VL0_13", resourceCulture);
            }
        }

        internal static string RECDATA_VL0_14 {
            get {
                return ResourceManager.GetString("RECDATA_VL0_14", resourceCulture);
            }
        }
        
        internal static string RECDATA_VL0_15 {
            get {
                return ResourceManager.GetString("RECDATA_VL0_15", resourceCulture);
            }
        }
        
        internal static string RECDATA_VL0_16 {
            get {
                return ResourceManager.GetString("RECDATA_VL0_16", resourceCulture);
            }
        }
        
        internal static string Recommendations_Justifications_CpuHasReachedCritical {
            get {
                return ResourceManager.GetString("Recommendations_Justifications_CpuHasReachedCritical", resourceCulture);
            }
        }
        
        internal static string Recommendations_Justifications_CpuHasReachedUsageFull {
            get {
                return ResourceManager.GetString("Recommendations_Justifications_CpuHasReachedUsageFull", resourceCulture);
            }
        }
        
        internal static string Recommendations_Justifications_CpuHasReachedWarning {
            get {
                return ResourceManager.GetString("Recommendations_Justifications_CpuHasReachedWarning", resourceCulture);
            }
        }
        
        internal static string Recommendations_Justifications_CpuWillReachCritical {
            get {
                return ResourceManager.GetString("Recommendations_Justifications_CpuWillReachCritical", resourceCulture);
            }
        }
        
        internal static string Recommendations_Justifications_CpuWillReachUsageFull {
            get {
                return ResourceManager.GetString("Recommendations_Justifications_CpuWillReachUsageFull", resourceCulture);
            }
        }
        
        internal static string Recommendations_Justifications_CpuWillReachWarning {
            get {
                return ResourceManager.GetString("Recommendations_Justifications_CpuWillReachWarning", resourceCulture);
            }
        }
        
        internal static string Recommendations_Justifications_MemoryHasReachedCritical {
            get {
                return ResourceManager.GetString("Recommendations_Justifications_MemoryHasReachedCritical", resourceCulture);
            }
        }
        
        internal static string Recommendations_Justifications_MemoryHasReachedUsageFull {
            get {
                return ResourceManager.GetString("Recommendations_Justifications_MemoryHasReachedUsageFull", resourceCulture);
            }
        }
        
        internal static string Recommendations_Justifications_MemoryHasReachedWarning {
            get {
                return ResourceManager.GetString("Recommendations_Justifications_MemoryHasReachedWarning", resourceCulture);
            }
        }
        
        internal static string Recommendations_Justifications_MemoryWillReachCritical {
            get {
                return ResourceManager.GetString("Recommendations_Justifications_MemoryWillReachCritical", resourceCulture);
            }
        }
        
        internal static string Recommendations_Justifications_MemoryWillReachUsageFull {
            get {
                return ResourceManager.GetString("Recommendations_Justifications_MemoryWillReachUsageFull", resourceCulture);
            }
        }
        
        internal static string Recommendations_Justifications_MemoryWillReachWarning {
            get {
                return ResourceManager.GetString("Recommendations_Justifications_MemoryWillReachWarning", resourceCulture);
            }
        }

        internal static string Recommendations_Justifications_Resolution_CpuLoadDecrease {
            get {
                return ResourceManager.GetString("Recommendations_Justifications_Resolution_CpuLoadDecrease", resourceCulture);
            }
        }
        
        internal static string Recommendations_Justifications_Resolution_CpuLoadIncrease {
            get {
                return ResourceManager.GetString("Recommendations_Justifications_Resolution_CpuLoadIncrease", resourceCulture);
            }
        }

        internal static string Recommendations_Justifications_Resolution_DsLoadDecrease {
            get {
                return ResourceManager.GetString("Recommendations_Justifications_Resolution_DsLoadDecrease", resourceCulture);
            }
        }
        
        internal static string Recommendations_Justifications_Resolution_DsLoadIncrease {
            get {
                return ResourceManager.GetString("Recommendations_Justifications_Resolution_DsLoadIncrease", resourceCulture);
            }
        }
        
        internal static string Recommendations_Justifications_Resolution_MemoryLoadDecrease {
            get {
                return ResourceManager.GetString("Recommendations_Justifications_Resolution_MemoryLoadDecrease", resourceCulture);
            }
        }
        
        internal static string Recommendations_Justifications_Resolution_MemoryLoadIncrease {
            get {
                return ResourceManager.GetString("Recommendations_Justifications_Resolution_MemoryLoadIncrease", resourceCulture);
            }
        }
        
        internal static string Recommendations_Justifications_Resolution_VmIsMigrated {
            get {
                return ResourceManager.GetString("Recommendations_Justifications_Resolution_VmIsMigrated", resourceCulture);
            }
        }
        
        internal static string Recommendations_Justifications_Resolution_VmIsRelocated {
            get {
                return ResourceManager.GetString("Recommendations_Justifications_Resolution_VmIsRelocated", resourceCulture);
            }
        }
        
        internal static string Recommendations_Justifications_Resolution_VmsAreMigrated {
            get {
                return ResourceManager.GetString("Recommendations_Justifications_Resolution_VmsAreMigrated", resourceCulture);
            }
        }
        
        internal static string Recommendations_Justifications_Resolution_VmsAreRelocated {
            get {
                return ResourceManager.GetString("Recommendations_Justifications_Resolution_VmsAreRelocated", resourceCulture);
            }
        }
        
        internal static string Recommendations_Justifications_Resolution_VMSizeNotDetermined {
            get {
                return ResourceManager.GetString("Recommendations_Justifications_Resolution_VMSizeNotDetermined", resourceCulture);
            }
        }

        internal static string Recommendations_Justifications_Resolution_VmsSeparator {
            get {
                return ResourceManager.GetString("Recommendations_Justifications_Resolution_VmsSeparator", resourceCulture);
            }
        }

        internal static string Recommendations_Justifications_SpaceHasReachedCritical {
            get {
                return ResourceManager.GetString("Recommendations_Justifications_SpaceHasReachedCritical", resourceCulture);
            }
        }
        
        internal static string Recommendations_Justifications_SpaceHasReachedCriticalFull {
            get {
                return ResourceManager.GetString("Recommendations_Justifications_SpaceHasReachedCriticalFull", resourceCulture);
            }
        }
        
        internal static string Recommendations_Justifications_SpaceHasReachedWarning {
            get {
                return ResourceManager.GetString("Recommendations_Justifications_SpaceHasReachedWarning", resourceCulture);
            }
        }
        
        internal static string Recommendations_Justifications_SpaceHasReachedWarningFull {
            get {
                return ResourceManager.GetString("Recommendations_Justifications_SpaceHasReachedWarningFull", resourceCulture);
            }
        }
        
        internal static string Recommendations_Justifications_SpaceWillReachCritical {
            get {
                return ResourceManager.GetString("Recommendations_Justifications_SpaceWillReachCritical", resourceCulture);
            }
        }
        
        internal static string Recommendations_Justifications_SpaceWillReachCriticalFull {
            get {
                return ResourceManager.GetString("Recommendations_Justifications_SpaceWillReachCriticalFull", resourceCulture);
            }
        }
        
        internal static string Recommendations_Justifications_SpaceWillReachWarning {
            get {
                return ResourceManager.GetString("Recommendations_Justifications_SpaceWillReachWarning", resourceCulture);
            }
        }
        
        internal static string Recommendations_Justifications_SpaceWillReachWarningFull {
            get {
                return ResourceManager.GetString("Recommendations_Justifications_SpaceWillReachWarningFull", resourceCulture);
            }
        }

        internal static string Report_Category_Virtualization_Reports {
            get {
                return ResourceManager.GetString("Report_Category_Virtualization_Reports", resourceCulture);
            }
        }
        
        internal static string ReportType_virtualization_report {
            get {
                return ResourceManager.GetString("ReportType_virtualization_report", resourceCulture);
            }
        }
        
        internal static string ReportType_vmware_esx_report {
            get {
                return ResourceManager.GetString("ReportType_vmware_esx_report", resourceCulture);
            }
        }

        internal static string ResourceType_Memory {
            get {
                return ResourceManager.GetString("ResourceType_Memory", resourceCulture);
            }
        }
        
        internal static string ResourceType_Processor {
            get {
                return ResourceManager.GetString("ResourceType_Processor", resourceCulture);
            }
        }

        internal static string ViewTitle_cluster_details {
            get {
                return ResourceManager.GetString("ViewTitle_cluster_details", resourceCulture);
            }
        }
        
        internal static string ViewTitle_datacenter_details {
            get {
                return ResourceManager.GetString("ViewTitle_datacenter_details", resourceCulture);
            }
        }
        
        internal static string ViewTitle_datastore_details {
            get {
                return ResourceManager.GetString("ViewTitle_datastore_details", resourceCulture);
            }
        }
        
        internal static string ViewTitle_esx_host_details {
            get {
                return ResourceManager.GetString("ViewTitle_esx_host_details", resourceCulture);
            }
        }
        
        internal static string ViewTitle_host_details {
            get {
                return ResourceManager.GetString("ViewTitle_host_details", resourceCulture);
            }
        }
        
        internal static string ViewTitle_hyper_v_host_details {
            get {
                return ResourceManager.GetString("ViewTitle_hyper_v_host_details", resourceCulture);
            }
        }
        
        internal static string ViewTitle_integrated_virtualization_hyperv_summary {
            get {
                return ResourceManager.GetString("ViewTitle_integrated_virtualization_hyperv_summary", resourceCulture);
            }
        }
        
        internal static string ViewTitle_integrated_virtualization_summary {
            get {
                return ResourceManager.GetString("ViewTitle_integrated_virtualization_summary", resourceCulture);
            }
        }
        
        internal static string ViewTitle_integrated_virtualization_wmware_summary {
            get {
                return ResourceManager.GetString("ViewTitle_integrated_virtualization_wmware_summary", resourceCulture);
            }
        }
        
        internal static string ViewTitle_storage_subview {
            get {
                return ResourceManager.GetString("ViewTitle_storage_subview", resourceCulture);
            }
        }
        
        internal static string ViewTitle_virtual_center_details {
            get {
                return ResourceManager.GetString("ViewTitle_virtual_center_details", resourceCulture);
            }
        }
        
        internal static string ViewTitle_virtualization_hyperv_summary {
            get {
                return ResourceManager.GetString("ViewTitle_virtualization_hyperv_summary", resourceCulture);
            }
        }
        
        internal static string ViewTitle_virtualization_sprawl {
            get {
                return ResourceManager.GetString("ViewTitle_virtualization_sprawl", resourceCulture);
            }
        }
        
        internal static string ViewTitle_virtualization_storage_summary {
            get {
                return ResourceManager.GetString("ViewTitle_virtualization_storage_summary", resourceCulture);
            }
        }
        
        internal static string ViewTitle_virtualization_summary {
            get {
                return ResourceManager.GetString("ViewTitle_virtualization_summary", resourceCulture);
            }
        }
        
        internal static string ViewTitle_virtualization_vmware_summary {
            get {
                return ResourceManager.GetString("ViewTitle_virtualization_vmware_summary", resourceCulture);
            }
        }
        
        internal static string ViewTitle_vm_details {
            get {
                return ResourceManager.GetString("ViewTitle_vm_details", resourceCulture);
            }
        }
        
        internal static string VIM_CFGDATA_CloudInstanceIpAddresses {
            get {
                return ResourceManager.GetString("VIM_CFGDATA_CloudInstanceIpAddresses", resourceCulture);
            }
        }

        internal static string VIM_WEB_CloudInstanceIpAddresses_IpAddress {
            get {
                return ResourceManager.GetString("VIM_WEB_CloudInstanceIpAddresses_IpAddress", resourceCulture);
            }
        }
        
        internal static string VIM_WEB_CloudInstanceIpAddresses_IpVersion {
            get {
                return ResourceManager.GetString("VIM_WEB_CloudInstanceIpAddresses_IpVersion", resourceCulture);
            }
        }
        
        internal static string VIM_WEB_CloudInstanceIpAddresses_Type {
            get {
                return ResourceManager.GetString("VIM_WEB_CloudInstanceIpAddresses_Type", resourceCulture);
            }
        }
        
        internal static string VIM_WEB_CloudInstanceIpAddressType_Elastic {
            get {
                return ResourceManager.GetString("VIM_WEB_CloudInstanceIpAddressType_Elastic", resourceCulture);
            }
        }
        
        internal static string VIM_WEB_CloudInstanceIpAddressType_PrivatePrimary {
            get {
                return ResourceManager.GetString("VIM_WEB_CloudInstanceIpAddressType_PrivatePrimary", resourceCulture);
            }
        }
        
        internal static string VIM_WEB_CloudInstanceIpAddressType_PrivateSecondary {
            get {
                return ResourceManager.GetString("VIM_WEB_CloudInstanceIpAddressType_PrivateSecondary", resourceCulture);
            }
        }
        
        internal static string VIM_WEB_CloudInstanceIpAddressType_Public {
            get {
                return ResourceManager.GetString("VIM_WEB_CloudInstanceIpAddressType_Public", resourceCulture);
            }
        }
        
        internal static string VIM_WEB_IPv4 {
            get {
                return ResourceManager.GetString("VIM_WEB_IPv4", resourceCulture);
            }
        }
        
        internal static string VIM_WEB_IPv6 {
            get {
                return ResourceManager.GetString("VIM_WEB_IPv6", resourceCulture);
            }
        }

        internal static string VIM_XMLDATA_VirtualMachineIpAddressesDescription {
            get {
                return ResourceManager.GetString("VIM_XMLDATA_VirtualMachineIpAddressesDescription", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_AK0_1 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_AK0_1", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_AK0_10 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_AK0_10", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_AK0_11 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_AK0_11", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_AK0_12 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_AK0_12", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_AK0_13 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_AK0_13", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_AK0_14 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_AK0_14", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_AK0_15 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_AK0_15", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_AK0_16 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_AK0_16", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_AK0_17 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_AK0_17", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_AK0_18 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_AK0_18", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_AK0_19 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_AK0_19", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_AK0_2 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_AK0_2", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_AK0_20 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_AK0_20", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_AK0_21 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_AK0_21", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_AK0_22 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_AK0_22", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_AK0_23 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_AK0_23", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_AK0_24 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_AK0_24", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_AK0_25 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_AK0_25", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_AK0_26 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_AK0_26", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_AK0_3 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_AK0_3", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_AK0_4 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_AK0_4", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_AK0_5 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_AK0_5", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_AK0_6 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_AK0_6", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_AK0_7 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_AK0_7", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_AK0_8 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_AK0_8", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_AK0_9 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_AK0_9", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_AK1_1 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_AK1_1", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_AK1_2 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_AK1_2", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_AK1_3 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_AK1_3", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_AK1_4 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_AK1_4", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_AK1_5 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_AK1_5", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_AK1_6 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_AK1_6", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_AK1_7 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_AK1_7", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_CLM_1 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_CLM_1", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_CLM_2 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_CLM_2", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_CLM_3 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_CLM_3", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_CLM_4 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_CLM_4", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_CLM_5 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_CLM_5", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_DF0_1 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_DF0_1", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_DF0_10 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_DF0_10", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_DF0_11 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_DF0_11", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_DF0_12 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_DF0_12", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_DF0_2 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_DF0_2", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_DF0_3 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_DF0_3", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_DF0_4 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_DF0_4", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_DF0_5 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_DF0_5", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_DF0_6 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_DF0_6", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_DF0_7 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_DF0_7", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_DF0_8 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_DF0_8", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_DF0_9 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_DF0_9", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_IY0_01 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_IY0_01", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_JS0_1 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_JS0_1", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_JS0_2 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_JS0_2", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_JS0_3 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_JS0_3", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_JS0_4 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_JS0_4", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_JS0_5 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_JS0_5", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_JS0_6 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_JS0_6", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LB0_1 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LB0_1", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LB0_10 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LB0_10", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LB0_11 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LB0_11", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LB0_12 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LB0_12", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LB0_13 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LB0_13", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LB0_14 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LB0_14", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LB0_15 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LB0_15", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LB0_16 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LB0_16", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LB0_2 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LB0_2", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LB0_3 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LB0_3", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LB0_4 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LB0_4", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LB0_5 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LB0_5", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LB0_6 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LB0_6", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LB0_7 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LB0_7", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LB0_8 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LB0_8", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LB0_9 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LB0_9", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LC0_1 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LC0_1", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LC0_10 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LC0_10", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LC0_11 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LC0_11", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LC0_12 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LC0_12", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LC0_13 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LC0_13", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LC0_14 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LC0_14", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LC0_15 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LC0_15", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LC0_16 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LC0_16", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LC0_17 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LC0_17", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LC0_18 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LC0_18", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LC0_19 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LC0_19", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LC0_2 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LC0_2", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LC0_20 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LC0_20", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LC0_21 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LC0_21", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LC0_22 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LC0_22", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LC0_23 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LC0_23", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LC0_24 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LC0_24", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LC0_25 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LC0_25", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LC0_26 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LC0_26", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LC0_27 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LC0_27", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LC0_28 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LC0_28", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LC0_29 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LC0_29", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LC0_3 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LC0_3", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LC0_30 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LC0_30", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LC0_31 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LC0_31", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LC0_32 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LC0_32", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LC0_33 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LC0_33", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LC0_34 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LC0_34", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LC0_35 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LC0_35", resourceCulture);
            }
        }
        
        internal static string VIMCFGDATA_LC0_36 {
            get {
                return ResourceManager.GetString("VIMCFGDATA_LC0_36", resourceCulture);
            }
        }
    }
}
