namespace ValteMex.Orion.Packages
{
    /// <summary>
    /// Names of the variables that packages may use as ${name}.
    /// </summary>
    public static class KnownOrionVariables
    {
        /// <summary>
        /// The value is text like every other variable. Package files refer to it as
        /// ${PseudoLocalizationEnabled}, so this string must not change.
        /// </summary>
        public const string PseudoLocalizationEnabled = "PseudoLocalizationEnabled";

        /// <summary>
        /// Each constant's text is its dotted nesting path, for example
        /// "Path.Orion.Web.RootDirectory". Package files and appSettings keys match these strings
        /// exactly and case-sensitively. A constant can be renamed, but changing its text breaks
        /// every reference to it.
        /// </summary>
        public static class Path
        {
            public static class Orion
            {
                public const string InstallDirectory = "Path.Orion.InstallDirectory";
                public const string SchemasDirectory = "Path.Orion.SchemasDirectory";
                public const string FederatedSchemasDirectory = "Path.Orion.FederatedSchemasDirectory";

                public static class Web
                {
                    public const string RootDirectory = "Path.Orion.Web.RootDirectory";
                    public const string CompiledRootDirectory = "Path.Orion.Web.CompiledRootDirectory";
                }
            }

            public static class Collector
            {
                public const string InstallDirectory = "Path.Collector.InstallDirectory";
                public const string PluginsDirectory = "Path.Collector.PluginsDirectory";
            }

            public static class InformationService
            {
                public const string InstallDirectory = "Path.InformationService.InstallDirectory";
                public const string PluginsDirectory = "Path.InformationService.PluginsDirectory";
            }

            /// <summary>
            /// The V2 and V3 names are separate variables with their own values, not aliases of the
            /// unversioned ones.
            /// </summary>
            public static class InformationServiceV2
            {
                public const string InstallDirectory = "Path.InformationServiceV2.InstallDirectory";
                public const string SchemasDirectory = "Path.InformationServiceV2.SchemasDirectory";
            }

            public static class InformationServiceV3
            {
                public const string InstallDirectory = "Path.InformationServiceV3.InstallDirectory";
                public const string PluginsDirectory = "Path.InformationServiceV3.PluginsDirectory";
                public const string OrionInstallDirectory = "Path.InformationServiceV3.OrionInstallDirectory";
                public const string SchemasDirectory = "Path.InformationServiceV3.SchemasDirectory";
                public const string FederatedSchemasDirectory = "Path.InformationServiceV3.FederatedSchemasDirectory";
            }

            public static class JobEngine
            {
                public const string InstallDirectory = "Path.JobEngine.InstallDirectory";
                public const string PluginsDirectory = "Path.JobEngine.PluginsDirectory";
            }

            public static class JobEngineV2
            {
                public const string InstallDirectory = "Path.JobEngineV2.InstallDirectory";
                public const string PluginsDirectory = "Path.JobEngineV2.PluginsDirectory";
            }

            public static class Cortex
            {
                public const string InstallDirectory = "Path.Cortex.InstallDirectory";
            }
        }
    }
}
