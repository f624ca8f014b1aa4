/*
 * Holds fixed values for the wizard: Windows service names, some grouped into arrays for handling
 * as a set, website names, help-link formats and default website options.
 */
namespace ValteMex.ConfigurationWizard.Common
{
    public static class Constants
    {
        public const string DefaultKbLinkLocale = "en";
        public static class ServiceNames
        {
            public const string JobEngine = "SWJobEngineSvc";
            public const string JobEngineV2 = "SWJobEngineSvc2";
            public const string JobScheduler = "SWJobSchedulerSvc";
            public const string InformationServiceV2 = "SWInfoServiceSvc";
            public const string InformationServiceV3 = "SWInfoServiceSvcV3";
            public const string SWCollectorDataProcessorSvc = "SWCollectorDataProcessorSvc";
            public const string SWCollectorManagementAgentSvc = "SWCollectorManagementAgentSvc";
            public const string SWCollectorPollingControllerSvc = "SWCollectorPollingControllerSvc";
            public const string ValteMexAlertingEngine = "ValteMexAlertingEngine";
            public const string OrionAppPoller = "OrionAppPoller";
            public const string VoipMonitorService = "VoipMonitorService";
            public const string ValteMexWirelessNetworksService = "ValteMexWirelessNetworksService";
            public const string NetFlowService = "NetFlowService";
            public const string IIS = "W3SVC";

            /// <summary>
            /// Holds a single entry, the alerting engine service name.
            /// </summary>
            public static readonly string[] ObsoleteServices = {ValteMexAlertingEngine};

            /// <summary>
            /// Six service names: both job engine versions, the job scheduler and the three
            /// collector services.
            /// </summary>
            public static readonly string[] DemoModeUnwantedServices =
            {
                JobEngine,
                JobEngineV2,
                JobScheduler,
                SWCollectorDataProcessorSvc,
                SWCollectorManagementAgentSvc,
                SWCollectorPollingControllerSvc
            };
        }

        public const string WebConfigUpdaterLogConfig = "WebConfigUpdater.config";

        public const string DefaultWebSiteName = "ValteMex NetPerfMon";
        /// <summary>
        /// This is the name of the site that IIS creates by default, which is separate from
        /// DefaultWebSiteName above.
        /// </summary>
        public const string DefaultDefaultWebSiteName = "Default Web Site";

        /// <summary>
        /// Both are composite format strings whose {0} fills the lang query value, so formatting
        /// with DefaultKbLinkLocale yields lang=en.
        /// </summary>
        public const string WizardKbLink = "http://docs.example/documentation/kbLoader.aspx?lang={0}&kb=1635";
        public const string PermissionsKbLink = "http://docs.example/documentation/kbLoader.aspx?lang={0}&kb=1635";

        /// <summary>
        /// These defaults match IWebsiteInfo's EnableWindowsLogin, SkipHttp, EnableHttps and
        /// CleanUpTemp by name; optimisation is on, HTTP is skipped, and HTTPS, Windows login and
        /// temp cleanup start off.
        /// </summary>
        public const bool DefaultEnableWindowsLogin = false;
		public const bool DefaultOptimizeWebsite = true;
		public const bool DefaultSkipHttp = true;
		public const bool DefaultEnableHttps = false;
        public const bool DefaultCleanUpTemp = false;
    }
}
