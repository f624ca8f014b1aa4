namespace ValteMex.Orion.Core.Strings {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Resources {
        
        /// <summary>
        ///   Looks up a localized string similar to Reports.
        /// </summary>
        public static string Resources_Reports_Title {
            get {
                return ResourceManager.GetString("Resources_Reports_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top 10 Disk IO: Average Seconds per Transfer.
        /// </summary>
        public static string Resources_Top10_AvgDiskSecPerTransfer_Title {
            get {
                return ResourceManager.GetString("Resources_Top10_AvgDiskSecPerTransfer_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top 10 Most Responsive Nodes.
        /// </summary>
        public static string Resources_Top10_AvgRespTime_Title {
            get {
                return ResourceManager.GetString("Resources_Top10_AvgRespTime_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top 10 CPU Load.
        /// </summary>
        public static string Resources_Top10_CPULoad_Title {
            get {
                return ResourceManager.GetString("Resources_Top10_CPULoad_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top 10 Space Used Percent on Disk.
        /// </summary>
        public static string Resources_Top10_DiscSpace_Title {
            get {
                return ResourceManager.GetString("Resources_Top10_DiscSpace_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top 10 Disk Queue Length.
        /// </summary>
        public static string Resources_Top10_DiskQueueLength_Title {
            get {
                return ResourceManager.GetString("Resources_Top10_DiskQueueLength_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top 10 Memory Utilization.
        /// </summary>
        public static string Resources_Top10_MemoryUtil_Title {
            get {
                return ResourceManager.GetString("Resources_Top10_MemoryUtil_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top 10 Failed Ping Attempts.
        /// </summary>
        public static string Resources_Top10_PercentLoss_Title {
            get {
                return ResourceManager.GetString("Resources_Top10_PercentLoss_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top 10 Response Time.
        /// </summary>
        public static string Resources_Top10_RespTime_Title {
            get {
                return ResourceManager.GetString("Resources_Top10_RespTime_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top 10 Disk IO: Transfers per Second.
        /// </summary>
        public static string Resources_Top10_TotalIOPS_Title {
            get {
                return ResourceManager.GetString("Resources_Top10_TotalIOPS_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top 25 Disk IO: Average Seconds per Transfer.
        /// </summary>
        public static string Resources_Top25_AvgDiskSecPerTransfer_Title {
            get {
                return ResourceManager.GetString("Resources_Top25_AvgDiskSecPerTransfer_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top 25 Most Responsive Nodes.
        /// </summary>
        public static string Resources_Top25_AvgRespTime_Title {
            get {
                return ResourceManager.GetString("Resources_Top25_AvgRespTime_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top 25 CPU Load.
        /// </summary>
        public static string Resources_Top25_CPULoad_Title {
            get {
                return ResourceManager.GetString("Resources_Top25_CPULoad_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top 25 Space Used Percent on Disk.
        /// </summary>
        public static string Resources_Top25_DiscSpace_Title {
            get {
                return ResourceManager.GetString("Resources_Top25_DiscSpace_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top 25 Disk Queue Length.
        /// </summary>
        public static string Resources_Top25_DiskQueueLength_Title {
            get {
                return ResourceManager.GetString("Resources_Top25_DiskQueueLength_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top 25 Memory Utilization.
        /// </summary>
        public static string Resources_Top25_MemoryUtil_Title {
            get {
                return ResourceManager.GetString("Resources_Top25_MemoryUtil_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top 25 Failed Ping Attempts.
        /// </summary>
        public static string Resources_Top25_PercentLoss_Title {
            get {
                return ResourceManager.GetString("Resources_Top25_PercentLoss_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top 25 Response Time.
        /// </summary>
        public static string Resources_Top25_RespTime_Title {
            get {
                return ResourceManager.GetString("Resources_Top25_RespTime_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top 25 Disk IO: Transfers per Second.
        /// </summary>
        public static string Resources_Top25_TotalIOPS_Title {
            get {
                return ResourceManager.GetString("Resources_Top25_TotalIOPS_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} : {1}.
        /// </summary>
        public static string Resources_TopXX_Subtitle {
            get {
                return ResourceManager.GetString("Resources_TopXX_Subtitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top {0} Resources.
        /// </summary>
        public static string Resources_TopXX_Title {
            get {
                return ResourceManager.GetString("Resources_TopXX_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum number of Traps to display per Node, default value is 5.
        /// </summary>
        public static string Resources_Traps_SubTilte {
            get {
                return ResourceManager.GetString("Resources_Traps_SubTilte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SNMP Traps.
        /// </summary>
        public static string Resources_Traps_Title {
            get {
                return ResourceManager.GetString("Resources_Traps_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trend.
        /// </summary>
        public static string Resources_Trend {
            get {
                return ResourceManager.GetString("Resources_Trend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to One volume chart for each Node.
        /// </summary>
        public static string Resources_VolumeCharts_Subtitle {
            get {
                return ResourceManager.GetString("Resources_VolumeCharts_Subtitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Volume Charts.
        /// </summary>
        public static string Resources_VolumeCharts_Title {
            get {
                return ResourceManager.GetString("Resources_VolumeCharts_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to One volume chart for each Node.
        /// </summary>
        public static string Resources_VolumeChartsV2_Subtitle {
            get {
                return ResourceManager.GetString("Resources_VolumeChartsV2_Subtitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Volume Charts V2 with Editable Legends and Copy Title Support.
        /// </summary>
        public static string Resources_VolumeChartsV2_Title {
            get {
                return ResourceManager.GetString("Resources_VolumeChartsV2_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alerts in a vertical layout.
        /// </summary>
        public static string ResourcesConfig_Alerts_SubTitle {
            get {
                return ResourceManager.GetString("ResourcesConfig_Alerts_SubTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alert Escalation Level.
        /// </summary>
        public static string ResourcesConfig_Alerts_Title {
            get {
                return ResourceManager.GetString("ResourcesConfig_Alerts_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alerts in multiple layouts.
        /// </summary>
        public static string ResourcesConfig_All_Alerts_SubTitle {
            get {
                return ResourceManager.GetString("ResourcesConfig_All_Alerts_SubTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Application and NPM service availability, based on their states.
        /// </summary>
        public static string ResourcesConfig_AppStack_SubTitle {
            get {
                return ResourceManager.GetString("ResourcesConfig_AppStack_SubTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Application Stack.
        /// </summary>
        public static string ResourcesConfig_AppStack_Title {
            get {
                return ResourceManager.GetString("ResourcesConfig_AppStack_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Diagnostic information about a monitored cluster.
        /// </summary>
        public static string ResourcesConfig_ContainerDetails_SubTitle {
            get {
                return ResourceManager.GetString("ResourcesConfig_ContainerDetails_SubTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Container Details.
        /// </summary>
        public static string ResourcesConfig_ContainerDetails_Title {
            get {
                return ResourceManager.GetString("ResourcesConfig_ContainerDetails_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gauge, autoscales from max to min, absolute percentage or custom.
        /// </summary>
        public static string ResourcesConfig_Gauges_Title {
            get {
                return ResourceManager.GetString("ResourcesConfig_Gauges_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Displays the number of objects discovered.
        /// </summary>
        public static string ResourcesConfig_Inventory_SubTitle {
            get {
                return ResourceManager.GetString("ResourcesConfig_Inventory_SubTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inventory.
        /// </summary>
        public static string ResourcesConfig_Inventory_Title {
            get {
                return ResourceManager.GetString("ResourcesConfig_Inventory_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to One chart for each Node containing the specified subnodes.
        /// </summary>
        public static string ResourcesConfig_MultiSourceCharts_SubTitle {
            get {
                return ResourceManager.GetString("ResourcesConfig_MultiSourceCharts_SubTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Multi-Source Line Charts.
        /// </summary>
        public static string ResourcesConfig_MultiSourceCharts_Title {
            get {
                return ResourceManager.GetString("ResourcesConfig_MultiSourceCharts_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to One chart for each node containing the specified sub-nodes with Editable Legends support and save options.
        /// </summary>
        public static string ResourcesConfig_MultiSourceChartsV2_SubTitle {
            get {
                return ResourceManager.GetString("ResourcesConfig_MultiSourceChartsV2_SubTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Multi-Source Line Charts V2.
        /// </summary>
        public static string ResourcesConfig_MultiSourceChartsV2_Title {
            get {
                return ResourceManager.GetString("ResourcesConfig_MultiSourceChartsV2_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to One node chart for each Node.
        /// </summary>
        public static string ResourcesConfig_NodeCharts_SubTitle {
            get {
                return ResourceManager.GetString("ResourcesConfig_NodeCharts_SubTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Node Charts.
        /// </summary>
        public static string ResourcesConfig_NodeCharts_Title {
            get {
                return ResourceManager.GetString("ResourcesConfig_NodeCharts_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Simple Node Details view showing status and response time.
        /// </summary>
        public static string ResourcesConfig_NodeDetails_SubTitle {
            get {
                return ResourceManager.GetString("ResourcesConfig_NodeDetails_SubTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Simple Node Details.
        /// </summary>
        public static string ResourcesConfig_NodeDetails_Title {
            get {
                return ResourceManager.GetString("ResourcesConfig_NodeDetails_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shows nodes with full details and metadata.
        /// </summary>
        public static string ResourcesConfig_NodeSummary_SubTitle {
            get {
                return ResourceManager.GetString("ResourcesConfig_NodeSummary_SubTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Node Summary.
        /// </summary>
        public static string ResourcesConfig_NodeSummary_Title {
            get {
                return ResourceManager.GetString("ResourcesConfig_NodeSummary_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to the device itself.
        /// </summary>
        public static string ScheduleDiscoveryHelper_ListItem_1 {
            get {
                return ResourceManager.GetString("ScheduleDiscoveryHelper_ListItem_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to the local network to which the device is connected.
        /// </summary>
        public static string ScheduleDiscoveryHelper_ListItem_2 {
            get {
                return ResourceManager.GetString("ScheduleDiscoveryHelper_ListItem_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to remote neighbors which are available via Dynamic Routing protocols.
        /// </summary>
        public static string ScheduleDiscoveryHelper_ListItem_3 {
            get {
                return ResourceManager.GetString("ScheduleDiscoveryHelper_ListItem_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to the device&apos;s Routing Table.
        /// </summary>
        public static string ScheduleDiscoveryHelper_ListItem_4 {
            get {
                return ResourceManager.GetString("ScheduleDiscoveryHelper_ListItem_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to the device&apos;s Address Resolution Protocol (ARP) table.
        /// </summary>
        public static string ScheduleDiscoveryHelper_ListItem_5 {
            get {
                return ResourceManager.GetString("ScheduleDiscoveryHelper_ListItem_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to the remote device’s entry in the local device’s own ARP Table.
        /// </summary>
        public static string ScheduleDiscoveryHelper_ListItem_6 {
            get {
                return ResourceManager.GetString("ScheduleDiscoveryHelper_ListItem_6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to has been configured as an additional poller.
        /// </summary>
        public static string ServerType_additional {
            get {
                return ResourceManager.GetString("ServerType_additional", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to has been configured as the primary poller.
        /// </summary>
        public static string ServerType_primary {
            get {
                return ResourceManager.GetString("ServerType_primary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Network Performance Monitor.
        /// </summary>
        public static string ServiceManagerAppName_valtemex_netperfmon {
            get {
                return ResourceManager.GetString("ServiceManagerAppName_valtemex_netperfmon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Service Manager is unable to communicate with Borg Service.. Discover APM application Service Manger and select Borg Monitor service to allow Service Manager to communicate with Borg..
        /// </summary>
        public static string ServiceManagerCODE_JM0_0 {
            get {
                return ResourceManager.GetString("ServiceManagerCODE_JM0_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Self test.
        /// </summary>
        public static string ServiceManagerCODE_TM0_1 {
            get {
                return ResourceManager.GetString("ServiceManagerCODE_TM0_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Collecting drive metrics.
        /// </summary>
        public static string ServiceManagerCODE_TM0_10 {
            get {
                return ResourceManager.GetString("ServiceManagerCODE_TM0_10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Updating monitored containers.
        /// </summary>
        public static string ServiceManagerCODE_TM0_11 {
            get {
                return ResourceManager.GetString("ServiceManagerCODE_TM0_11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Collecting Orion Container Runtime configuration.
        /// </summary>
        public static string ServiceManagerCODE_TM0_12 {
            get {
                return ResourceManager.GetString("ServiceManagerCODE_TM0_12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Starting monitoring.
        /// </summary>
        public static string ServiceManagerCODE_TM0_2 {
            get {
                return ResourceManager.GetString("ServiceManagerCODE_TM0_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Monitoring.
        /// </summary>
        public static string ServiceManagerCODE_TM0_3 {
            get {
                return ResourceManager.GetString("ServiceManagerCODE_TM0_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stopping monitoring.
        /// </summary>
        public static string ServiceManagerCODE_TM0_4 {
            get {
                return ResourceManager.GetString("ServiceManagerCODE_TM0_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Requesting configuration.
        /// </summary>
        public static string ServiceManagerCODE_TM0_5 {
            get {
                return ResourceManager.GetString("ServiceManagerCODE_TM0_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Awaiting configuration.
        /// </summary>
        public static string ServiceManagerCODE_TM0_6 {
            get {
                return ResourceManager.GetString("ServiceManagerCODE_TM0_6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Collecting disk metrics.
        /// </summary>
        public static string ServiceManagerCODE_TM0_7 {
            get {
                return ResourceManager.GetString("ServiceManagerCODE_TM0_7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Collecting container metrics.
        /// </summary>
        public static string ServiceManagerCODE_TM0_8 {
            get {
                return ResourceManager.GetString("ServiceManagerCODE_TM0_8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Updating volume metrics.
        /// </summary>
        public static string ServiceManagerCODE_TM0_9 {
            get {
                return ResourceManager.GetString("ServiceManagerCODE_TM0_9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Continuing.
        /// </summary>
        public static string ServiceManagerStatus_continuing {
            get {
                return ResourceManager.GetString("ServiceManagerStatus_continuing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paused.
        /// </summary>
        public static string ServiceManagerStatus_paused {
            get {
                return ResourceManager.GetString("ServiceManagerStatus_paused", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pausing.
        /// </summary>
        public static string ServiceManagerStatus_pausing {
            get {
                return ResourceManager.GetString("ServiceManagerStatus_pausing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Running.
        /// </summary>
        public static string ServiceManagerStatus_running {
            get {
                return ResourceManager.GetString("ServiceManagerStatus_running", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Started.
        /// </summary>
        public static string ServiceManagerStatus_started {
            get {
                return ResourceManager.GetString("ServiceManagerStatus_started", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Starting.
        /// </summary>
        public static string ServiceManagerStatus_starting {
            get {
                return ResourceManager.GetString("ServiceManagerStatus_starting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stopped.
        /// </summary>
        public static string ServiceManagerStatus_stopped {
            get {
                return ResourceManager.GetString("ServiceManagerStatus_stopped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stopping.
        /// </summary>
        public static string ServiceManagerStatus_stopping {
            get {
                return ResourceManager.GetString("ServiceManagerStatus_stopping", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enables monitoring of environmental sensors, such as temperature and Humidity. Warning: Enabling this feature will impact the time of your discoveries and polling..
        /// </summary>
        public static string Setting_EOCEnabled_Description {
            get {
                return ResourceManager.GetString("Setting_EOCEnabled_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable Environmental Monitoring.
        /// </summary>
        public static string Setting_EOCEnabled_Name {
            get {
                return ResourceManager.GetString("Setting_EOCEnabled_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to asyncagent failed to start a thread.
        /// </summary>
        public static string SNMP_ERROR_31000 {
            get {
                return ResourceManager.GetString("SNMP_ERROR_31000", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to asyncagent failed because there was no memory to allocate.
        /// </summary>
        public static string SNMP_ERROR_31002 {
            get {
                return ResourceManager.GetString("SNMP_ERROR_31002", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to asyncagent failed to initialize.
        /// </summary>
        public static string SNMP_ERROR_31005 {
            get {
                return ResourceManager.GetString("SNMP_ERROR_31005", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The specified community is too long.  Its maximum length is 64 characters..
        /// </summary>
        public static string SNMP_ERROR_31017 {
            get {
                return ResourceManager.GetString("SNMP_ERROR_31017", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Something else that is not yet described.  Check for code updates if this problem reappears..
        /// </summary>
        public static string SNMP_ERROR_31040 {
            get {
                return ResourceManager.GetString("SNMP_ERROR_31040", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Too short password.  Try different SNMPv3 password..
        /// </summary>
        public static string SNMP_ERROR_31200 {
            get {
                return ResourceManager.GetString("SNMP_ERROR_31200", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Known ErrorsNo Access. Authentication error. Unspecified security name. Unsupported Security Level on this device. Check credentials. Restart SNMP agent.
        ///Timeout.  Check that port number is correct. Check that agent is responding to SNMP queries.
        ///Bad version. Unknown username. Unknown Engine ID. Invalid wire format (malformed query). Invalid wire format in header or tag (malformed query). Invalid variable type (malformed query). Generic error..
        /// </summary>
        public static string SNMP_ERROR_31204 {
            get {
                return ResourceManager.GetString("SNMP_ERROR_31204", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No readonly community access.  Does the community have MIB access?.
        /// </summary>
        public static string SNMP_ERROR_31206 {
            get {
                return ResourceManager.GetString("SNMP_ERROR_31206", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bad encode type.  The map usually indicates a bad OID.  Expand or Browse the device and validate you are using a valid OID for library calls..
        /// </summary>
        public static string SNMP_ERROR_31207 {
            get {
                return ResourceManager.GetString("SNMP_ERROR_31207", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error setting value.  Most likely indicates there is no read-write mib access..
        /// </summary>
        public static string SNMP_ERROR_31208 {
            get {
                return ResourceManager.GetString("SNMP_ERROR_31208", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No such variable name.  Can happen when a specific OID does not exist on the device. The OID cannot be tree walked further..
        /// </summary>
        public static string SNMP_ERROR_31209 {
            get {
                return ResourceManager.GetString("SNMP_ERROR_31209", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bad value.  Mostly occurs when trying to set the wrong value on a mib, or malformed packet..
        /// </summary>
        public static string SNMP_ERROR_31210 {
            get {
                return ResourceManager.GetString("SNMP_ERROR_31210", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Read only.  Means there is read only access and agent accepted set request..
        /// </summary>
        public static string SNMP_ERROR_31211 {
            get {
                return ResourceManager.GetString("SNMP_ERROR_31211", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generic error.  covers all other bad errors..
        /// </summary>
        public static string SNMP_ERROR_31212 {
            get {
                return ResourceManager.GetString("SNMP_ERROR_31212", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Timeout.  Check that port number is correct. Check that agent is responding to SNMP queries..
        /// </summary>
        public static string SNMP_ERROR_31214 {
            get {
                return ResourceManager.GetString("SNMP_ERROR_31214", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bad version.  Please verify device configuration of the right SNMP version..
        /// </summary>
        public static string SNMP_ERROR_31215 {
            get {
                return ResourceManager.GetString("SNMP_ERROR_31215", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown username or security name.  Problem with SNMPv3 security..
        /// </summary>
        public static string SNMP_ERROR_31216 {
            get {
                return ResourceManager.GetString("SNMP_ERROR_31216", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown engine id.  Check that the engine ID is authoritative for SNMPv3..
        /// </summary>
        public static string SNMP_ERROR_31217 {
            get {
                return ResourceManager.GetString("SNMP_ERROR_31217", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid wire format (malformed query).  Verify that wire format is correct on the device..
        /// </summary>
        public static string SNMP_ERROR_31218 {
            get {
                return ResourceManager.GetString("SNMP_ERROR_31218", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid wire format in header or tag (malformed query).  Check the header or tag in the packet..
        /// </summary>
        public static string SNMP_ERROR_31219 {
            get {
                return ResourceManager.GetString("SNMP_ERROR_31219", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid variable type (malformed query).  Check the variable type in a tuple set..
        /// </summary>
        public static string SNMP_ERROR_31221 {
            get {
                return ResourceManager.GetString("SNMP_ERROR_31221", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Authentication error.  Verify SNMPv3 authentication protocol..
        /// </summary>
        public static string SNMP_ERROR_31222 {
            get {
                return ResourceManager.GetString("SNMP_ERROR_31222", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot proceed with authentication (security level not supported).  Check SNMPv3 security level auth / no auth/ priv..
        /// </summary>
        public static string SNMP_ERROR_31224 {
            get {
                return ResourceManager.GetString("SNMP_ERROR_31224", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot proceed with authentication (security name is invalid) / no security name specified.  Please verify that one has been specified in the request..
        /// </summary>
        public static string SNMP_ERROR_31225 {
            get {
                return ResourceManager.GetString("SNMP_ERROR_31225", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up the localized address of the vendor's message page.
        /// </summary>
        public static string ValteMexComAddress {
            get {
                return ResourceManager.GetString("ValteMexComAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This is the Orion {0} server.
        /// </summary>
        public static string SQLDATA_AY0_23 {
            get {
                return ResourceManager.GetString("SQLDATA_AY0_23", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Orion server will be unavailable for user activity for {0} minutes or until {1} completes.
        ///.
        /// </summary>
        public static string SQLDATA_AY0_24 {
            get {
                return ResourceManager.GetString("SQLDATA_AY0_24", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to To stop database maintenance send a message to the Orion server consoles.
        /// </summary>
        public static string SQLDATA_AY0_25 {
            get {
                return ResourceManager.GetString("SQLDATA_AY0_25", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deleted {0} rows.
        /// </summary>
        public static string SQLDATA_dbm_AuditEvents_DeleteStale {
            get {
                return ResourceManager.GetString("SQLDATA_dbm_AuditEvents_DeleteStale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Removal of maintenance mode was unsuccessful. The Orion database maintenance job schedule must be disabled manually.
        ///To disable the job schedule:
        ///1. Open SQL Server Management Studio.
        ///2. In Object Explorer, connect to the instance of the Database Engine that contains the JobSchedule.
        ///3. Click the plus sign next to the server instance to expand the server tree.
        ///4. Select the JobSchedule to disable and right click to select Disable..
        /// </summary>
        public static string SQLDATA_dbm_EndMaintenance_Failed {
            get {
                return ResourceManager.GetString("SQLDATA_dbm_EndMaintenance_Failed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Due to Orion node state change.
        /// </summary>
        public static string SQLDATA_DP0_1 {
            get {
                return ResourceManager.GetString("SQLDATA_DP0_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Suppression of maintenance mode was unsuccessful. The ValteMex log files should be examined for more details..
        /// </summary>
        public static string SQLDATA_IB0_1 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Top 10/25 resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_10 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Top10: Percent Loss (Ping Time) resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_11 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Top10: Response Time (Average Response Time) resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_12 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Top10: % CPU Load (CPU Load) resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_13 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Top10: % Memory Utilization (Percent Memory Used) resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_14 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Top10: % Disk Space Usage (Percent Disk Used) resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_15 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Top10: Disk I/O (Total Transfer Rate) resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_16 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_16", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Top10: Disk Reads (Disk Reads Per Second) resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_17 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_17", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Top10: Disk Writes (Disk Writes Per Second) resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_18 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_18", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Volume Charts resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_19 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_19", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to * P O P U L A T E _ P A R A M E T E R S *.
        /// </summary>
        public static string SQLDATA_IB0_2 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Volume Charts V2 resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_20 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_20", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Multi-Source Line Charts resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_21 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_21", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Multi-Source Line Chart V2 resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_22 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_22", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Inventory resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_23 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_23", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Gauges resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_24 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_24", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Node Charts resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_25 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_25", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Node Summary resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_26 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_26", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Alert Escalation resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_27 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_27", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The All Node Alerts resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_28 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_28", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Simple Node Details resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_29 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_29", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Top10: Avg. Disk Queue Length resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_3 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Top10: Avg. Disk Queue Length resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_30 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_30", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Top10: Avg. Disk Queue Length resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_31 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_31", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Top10: Avg. Disk Queue Length resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_32 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_32", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Top25: Disk Reads (Disk Reds Per Second) resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_36 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_36", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Top25: Disk Writes (Disk Writes Per Secods) resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_38 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_38", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Volume Charts resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_39 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_39", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Top10: Avg. Disk Queue Length resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_4 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Volume Charts V2 resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_40 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_40", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Multi-Source Line Charts resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_41 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_41", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Multi-Source Line Chart V2 resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_42 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_42", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Inventory resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_43 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_43", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Gauges resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_44 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_44", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Simple Node Details resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_45 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_45", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Node Charts resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_46 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_46", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Node Summary resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_47 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_47", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Alerts resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_48 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_48", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The All Node Alerts resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_49 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_49", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Top 10/25 resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_5 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Node Details resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_50 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_50", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The All Node Custom Poll resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_51 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_51", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Top 10/25 resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_52 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_52", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Top 10/25 resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_53 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_53", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Volume Charts resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_54 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_54", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Volume Charts V2 resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_55 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_55", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Multi-Source Line Charts resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_56 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_56", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Multi-Source Line Chart V2 resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_57 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_57", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Inventory resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_58 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_58", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Gauges resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_59 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_59", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Top10: Avg. Disk Queue Length resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_6 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Node Charts resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_60 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_60", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Node Summary resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_61 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_61", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Alert Details resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_62 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_62", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Alert Escalation resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_63 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_63", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Top10: Avg. Disk Queue Length resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_7 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Top10: Avg. Disk Queue Length resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_8 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Top10: Avg. Disk Queue Length resource has been selected.
        /// </summary>
        public static string SQLDATA_IB0_9 {
            get {
                return ResourceManager.GetString("SQLDATA_IB0_9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}  The Orion server may experience reduced performance until {1} completes..
        /// </summary>
        public static string SQLDATA_JK0_01 {
            get {
                return ResourceManager.GetString("SQLDATA_JK0_01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Orion server maintenance has completed. All services are available for normal use.
        ///.
        /// </summary>
        public static string SQLDATA_JM0_0 {
            get {
                return ResourceManager.GetString("SQLDATA_JM0_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The states of the Nodes or Interfaces you specified must be changed to External..
        /// </summary>
        public static string SQLDATA_JM0_1 {
            get {
                return ResourceManager.GetString("SQLDATA_JM0_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enforce Strict ARP Table Comparison.
        /// </summary>
        public static string SQLDATA_JM0_2 {
            get {
                return ResourceManager.GetString("SQLDATA_JM0_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string SQLDATA_JM0_3 {
            get {
                return ResourceManager.GetString("SQLDATA_JM0_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string SQLDATA_JM0_4 {
            get {
                return ResourceManager.GetString("SQLDATA_JM0_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string SQLDATA_LC0_1 {
            get {
                return ResourceManager.GetString("SQLDATA_LC0_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        public static string SQLDATA_LC0_2 {
            get {
                return ResourceManager.GetString("SQLDATA_LC0_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ---------->&lt;table&gt;&lt;tr valign=top&gt;&lt;%lf%&gt;&lt;td&gt;&lt;img src=&quot;${URL}&quot;/&gt;&lt;br&gt;Last Six Hours&lt;br&gt;&lt;/td&gt;&lt;td&gt;&lt;img src=&quot;${URL24}&quot;/&gt;&lt;br&gt;Last Day&lt;br&gt;&lt;/td&gt;&lt;/tr&gt;&lt;/table&gt;&lt;%lf%&gt;.
        /// </summary>
        public static string SQLDATA_LF0_PercentLoad {
            get {
                return ResourceManager.GetString("SQLDATA_LF0_PercentLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average read queue is ${AvgDiskQueueLength}, which is greater than the threshold of ${DiskQueueLength} configured for this node..
        /// </summary>
        public static string SQLDATA_LH0_1 {
            get {
                return ResourceManager.GetString("SQLDATA_LH0_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View Details.
        /// </summary>
        public static string SQLDATA_LH0_2 {
            get {
                return ResourceManager.GetString("SQLDATA_LH0_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average read queue returned to ${AvgDiskQueueLength}, which is below the threshold of ${DiskQueueLength} configured for this node..
        /// </summary>
        public static string SQLDATA_LH0_3 {
            get {
                return ResourceManager.GetString("SQLDATA_LH0_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        public static string SQLDATA_LH0_4 {
            get {
                return ResourceManager.GetString("SQLDATA_LH0_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alert condition observed for ${SQL}.
        /// </summary>
        public static string SQLDATA_LL0_1 {
            get {
                return ResourceManager.GetString("SQLDATA_LL0_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alert condition observed for ${SQL} on relatedNode ${RelatedNodeID}.
        /// </summary>
        public static string SQLDATA_LL0_2 {
            get {
                return ResourceManager.GetString("SQLDATA_LL0_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alert condition no longer satisfied for ${SQL}.
        /// </summary>
        public static string SQLDATA_LL0_3 {
            get {
                return ResourceManager.GetString("SQLDATA_LL0_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Removal of maintenance mode was unsuccessful. The Orion database maintenance job schedule must be disabled manually.
        ///To disable the job schedule:
        ///1. Open SQL Server Management Studio.
        ///2. In Object Explorer, connect to the instance of the Database Engine that contains the JobSchedule.
        ///3. Click the plus sign next to the server instance to expand the server tree.
        ///4. Select the JobSchedule to disable and right click to select Disable..
        /// </summary>
        public static string SQLDATA_MaintenanceFailed {
            get {
                return ResourceManager.GetString("SQLDATA_MaintenanceFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maintenance will be terminated on all servers in 5 minutes without any further warnings..
        /// </summary>
        public static string SQLDATA_MaintenanceFinished {
            get {
                return ResourceManager.GetString("SQLDATA_MaintenanceFinished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Orion server maintenance has been initiated.
        ///.
        /// </summary>
        public static string SQLDATA_MaintenanceStarted {
            get {
                return ResourceManager.GetString("SQLDATA_MaintenanceStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Switch port number.
        /// </summary>
        public static string SQLDATA_MD0_1 {
            get {
                return ResourceManager.GetString("SQLDATA_MD0_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 5.
        /// </summary>
        public static string SQLDATA_MD0_2 {
            get {
                return ResourceManager.GetString("SQLDATA_MD0_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 5.
        /// </summary>
        public static string SQLDATA_MD0_3 {
            get {
                return ResourceManager.GetString("SQLDATA_MD0_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 5.
        /// </summary>
        public static string SQLDATA_MD0_4 {
            get {
                return ResourceManager.GetString("SQLDATA_MD0_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 5.
        /// </summary>
        public static string SQLDATA_MD0_5 {
            get {
                return ResourceManager.GetString("SQLDATA_MD0_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ${PPCOS}.
        /// </summary>
        public static string SQLDATA_MZ_1_Custom {
            get {
                return ResourceManager.GetString("SQLDATA_MZ_1_Custom", resourceCulture);
            }
        }
    }
}
