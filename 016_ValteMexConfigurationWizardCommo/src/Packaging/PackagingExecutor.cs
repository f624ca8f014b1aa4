/*
 * Runs the packaging system's update steps for the local installation: a change check and a full
 * package update, then separate steps for database scripts, menu items and the website. Each
 * public step first builds the same variable dictionary from the host info, from registry values
 * with computed fallbacks, and from the application configuration file. It then pulls the paths it
 * needs from that dictionary and hands a context object to the matching manager. The package check
 * and the package update also load requirement files from the roots directory and enabled features
 * from the registry. The database and menu-item steps return at once unless
 * RegistrySettings.IsFullOrion() is true. Database scripts go through a nested adapter that
 * expands localization placeholders before execution.
 */
using ValteMex.ConfigurationWizard.Common.Interfaces;
using ValteMex.InformationService.Contract2;
using ValteMex.Logging;
using ValteMex.Packaging.Contract;
using ValteMex.Packaging.Contract.PostActions.Database;
using ValteMex.Packaging.Core;
using ValteMex.Packaging.Core.Loaders;
using ValteMex.Packaging.Core.PostActions.Database;
using ValteMex.Packaging.Core.PostActions.MenuItems;
using ValteMex.Packaging.Core.PostActions.Website;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Common.i18n;
using ValteMex.Orion.Packages;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.Win32;

namespace ValteMex.ConfigurationWizard.Common.Packaging
{
    /// <summary>
    /// Represents packaging system
    /// </summary>
    public class PackagingExecutor
    {
        /// <summary>
        /// log instance
        /// </summary>
        private static Log log = new Log();

        /// <summary>
        /// Checks if configuration needed to be changed or not.
        /// </summary>
        /// <param name="hostInfo">Host information used in process determine changes.</param>
        /// <returns>True, when changes are needed, false otherwise.</returns>
        public bool IsUpdateSystemNeeded(IHostInfo hostInfo)
        {
            // Gathers exactly the same inputs as UpdateSystem, so the check and the update judge
            // the same requirements, state file, repository and features; any change to how those
            // inputs are collected must be made in both methods.
            log.Info("Checking if update of packaging system is needed.");
            var orionVariables = CreateOrionVariables(hostInfo);

            var rootsDirectory = orionVariables[InternalOrionVariables.Path.PackagesRoots];
            // The search mask is the configured extension with a wildcard stem; for example, an
            // extension "abc" gives "*.abc".
            var rootsExtension = "*." + OrionConstants.RootsFileExtension;
            var loader = new PackageRequirementsXmlLoader();
            string[] rootFiles;
            // A missing roots directory is treated as an empty set of roots, because
            // Directory.GetFiles would throw DirectoryNotFoundException on a nonexistent path.
            if (!Directory.Exists(rootsDirectory))
            {
                log.WarnFormat("Directory with roots ({0}) for packaging not found. Assuming no roots.",
                    rootsDirectory);
                rootFiles = new string[0];
            }
            else
            {
                // Only files directly in the roots directory are used; subdirectories are not
                // searched.
                rootFiles = Directory.GetFiles(rootsDirectory, rootsExtension, SearchOption.TopDirectoryOnly);
            }

            // The loader gets a delegate that returns the array already listed, so the file system
            // is scanned once, above.
            var requirements = loader.LoadFromFiles(() => rootFiles);
            var currentStateFile = orionVariables[InternalOrionVariables.Path.CurrentStateFile];
            var repositoryDirectory = orionVariables[InternalOrionVariables.Path.PackagesRepository];
            
            // Features come from the registry each time; see GetEnabledFeatures for which values
            // count as enabled.
            var enabledFeatures = GetEnabledFeatures();
            var packageManager = new PackageManager();
            var context = UpdateSystemContext.CreateDefault(currentStateFile, requirements.RequiredPackages,
                requirements.ConflictedPackages,
                orionVariables,
                repositoryDirectory,
                enabledFeatures);
            // Only reports whether the manager sees a difference between the state file and the
            // requirements; nothing is applied here.
            return packageManager.CheckSystemForChange(context);
        }
            
        /// <summary>
        /// Updates configuration. Load requirements from file system.
        /// Changes should be propagated into Orion. 
        /// </summary>
        /// <param name="hostInfo">Host information used in process determine changes.</param>
        public void UpdateSystem(IHostInfo hostInfo)
        {
            log.Info("Starting update of packaging system.");
            var orionVariables = CreateOrionVariables(hostInfo);

            var rootsDirectory = orionVariables[InternalOrionVariables.Path.PackagesRoots];
            var rootsExtension = "*." + OrionConstants.RootsFileExtension;
            var loader = new PackageRequirementsXmlLoader();
            string[] rootFiles;
            if (!Directory.Exists(rootsDirectory))
            {
                log.WarnFormat("Directory with roots ({0}) for packaging not found. Assuming no roots.", 
                    rootsDirectory);
                rootFiles = new string[0];
            }
            else
            {
                rootFiles = Directory.GetFiles(rootsDirectory, rootsExtension, SearchOption.TopDirectoryOnly);
            }

            var requirements = loader.LoadFromFiles(() => rootFiles);

            var currentStateFile = orionVariables[InternalOrionVariables.Path.CurrentStateFile];
            var repositoryDirectory = orionVariables[InternalOrionVariables.Path.PackagesRepository];
            
            var enabledFeatures = GetEnabledFeatures();
            var packageManager = new PackageManager();
            var context = UpdateSystemContext.CreateDefault(currentStateFile, 
                requirements.RequiredPackages, 
                requirements.ConflictedPackages,
                orionVariables, 
                repositoryDirectory,
                enabledFeatures);
            // Applies the package changes computed from the same context that IsUpdateSystemNeeded
            // builds.
            packageManager.UpdateSystem(context);
        }

        /// <summary>
        /// Updates configuration related to database. Load requirements from file system.
        /// Changes should be propagated into Orion. 
        /// </summary>
        /// <param name="hostInfo">Host information used in process determine changes.</param>
        public void UpdateDatabase(IHostInfo hostInfo)
        {
            log.Info("Starting update of packaging system for database.");
            // On installations where IsFullOrion() is false, the database step does nothing,
            // including the table creation below.
            if (!RegistrySettings.IsFullOrion())
            {
                log.Info("Database packaging step skipped because executed outside main poller.");
                return;    
            }
            
            var orionVariables = CreateOrionVariables(hostInfo);
            var currentStateFile = orionVariables[InternalOrionVariables.Path.CurrentStateFile];
            var preparedTaskFile = orionVariables[InternalOrionVariables.Path.DatabasePreparedTasksPath];
            // Each call of the factory creates a new connection from settings captured once here.
            Func<SqlConnection> sqlConnectionFactory = CreateConnectionFactory(hostInfo);
            var committedTaskManager = new DatabaseCommittedTaskDAL(sqlConnectionFactory);
            var preparedTaskManager = PreparedTaskManager.Create(preparedTaskFile);
            var sqlExecutor = new SqlScriptExecutorI18N(SqlDatabaseExecutor.Create(sqlConnectionFactory));
            // The committed-task table must exist before DatabaseManager runs, because
            // DatabaseCommittedTaskDAL works against it. The creation script also passes through
            // the localization adapter.
            log.Info("Ensuring table Packaging_DatabaseCommittedTask is in database.");
            sqlExecutor.ExecuteSQL(GetSqlForCreatingCommittedTaskTable());
            
            var context = UpdateDatabaseContext.CreateDefault(currentStateFile,
                sqlExecutor,
                committedTaskManager, 
                preparedTaskManager,
                orionVariables);
            var databaseManager = new DatabaseManager();
            // The manager runs scripts through sqlExecutor and keeps track of tasks through the
            // two task managers built above.
            databaseManager.UpdateDatabase(context);
        }

        /// <summary>
        /// Updates configuration related to menu items. Load requirements from file system.
        /// Changes should be propagated into Orion. 
        /// </summary>
        /// <param name="hostInfo">Host information used in process determine changes.</param>
        public void UpdateMenuItems(IHostInfo hostInfo)
        {
            log.Info("Starting update of packaging system for menu items.");

            // Uses the same full-installation gate as UpdateDatabase, so the menu-item step is
            // skipped on any other installation.
            if (!RegistrySettings.IsFullOrion())
            {
                log.Info("Menu items packaging step skipped because executed outside main poller.");
                return;
            }

            var orionVariables = CreateOrionVariables(hostInfo);
            var currentStateFile = orionVariables[InternalOrionVariables.Path.CurrentStateFile];
            var preparedTasksFile = orionVariables[InternalOrionVariables.Path.MenuItemsPreparedTasksPath];
            var committedTasksFile = orionVariables[InternalOrionVariables.Path.DatabaseCommittedTasksPath];
            // The manager reaches the database only through this executor, which inserts, updates,
            // assigns and deletes menu items through the DAL and SqlHelperAdapter.
            var menuItemsExecutor = new MenuItemsExecutor(new ValteMex.ConfigurationWizard.Common.DAL.MenuItemsDAL(new SqlHelperAdapter()));
            var context = UpdateMenuItemsContext.CreateDefault(currentStateFile, committedTasksFile, preparedTasksFile,
                orionVariables, menuItemsExecutor);
            var menuItemsManager = new MenuItemsManager();
            menuItemsManager.UpdateMenuItems(context);
        }

        /// <summary>
        /// Create SQL command to check/create DatabaseCommittedTask table.
        /// </summary>
        /// <returns>Returns SQL query for creating table for committed database tasks.</returns>
        private string GetSqlForCreatingCommittedTaskTable()
        {
            // Safe to run repeatedly: the table is created only when sys.tables has no row with
            // that name. Existing tables are left unchanged, even if their columns differ.
            return @"
IF NOT EXISTS
(
	SELECT * FROM sys.tables WHERE name = 'Packaging_DatabaseCommittedTask'
)
BEGIN
	CREATE TABLE [dbo].[Packaging_DatabaseCommittedTask]
	(				
		[ID] UNIQUEIDENTIFIER NOT NULL,
		[PackageID] NVARCHAR(255) NOT NULL,
		[Order] INT NOT NULL,
		[BeforeActionSqlScript] NVARCHAR(MAX) NOT NULL,
		[UninstallActionSqlScript] NVARCHAR(MAX) NOT NULL,
		CONSTRAINT [PK_Packaging_DatabaseCommittedTask] PRIMARY KEY CLUSTERED 
		(
			[ID] ASC
		)
	)
END";
        }

        /// <summary>
        /// Creates connection factory.
        /// </summary>
        /// <param name="host">Orion host which provides necessary information like username, password, catalog, table server.</param>
        /// <returns>Return function for creating database connection.</returns>
        private Func<SqlConnection> CreateConnectionFactory(IHostInfo host)
        {
            // The settings are copied into locals so the lambda captures their current values
            // rather than the host object.
            var server = host.Database.ServerName;
            var database = host.Database.DatabaseName;
            var user = host.Database.User;
            var password = host.Database.UserPassword;
            var useSqlSecurity = host.Database.UseSQLSecurity;
            // The "as" cast yields null if DatabaseHelper returns a connection that is not a
            // SqlConnection.
            return () => DatabaseHelper.CreateConnection(server, database, user, password, useSqlSecurity) as SqlConnection;
        }

        /// <summary>
        /// Updates configuration related to website. Load requirements from file system.
        /// Changes should be propagated into Orion. 
        /// </summary>
        /// <param name="hostInfo">Host information used in process determine changes.</param>
        public bool UpdateWebsite(IHostInfo hostInfo)
        {
            // Returns false only when the manager flags the precompiled website as failed;
            // otherwise it returns true.
            log.Info("Starting update of packaging system for website.");
            var orionVariables = CreateOrionVariables(hostInfo);
            var currentStateFile = orionVariables[InternalOrionVariables.Path.CurrentStateFile];
            var sourceDirectory = orionVariables[KnownOrionVariables.Path.Orion.Web.RootDirectory];
            var destinationDirectory = orionVariables[KnownOrionVariables.Path.Orion.Web.CompiledRootDirectory];
            var committedTasksFile = orionVariables[InternalOrionVariables.Path.WebsiteCommittedTasksPath];
            var preparedTasksFile = orionVariables[InternalOrionVariables.Path.WebsitePreparedTasksPath];

            var context = UpdateWebsiteContext.CreateDefault(
                sourceDirectory,
                destinationDirectory,
                currentStateFile,
                committedTasksFile,
                preparedTasksFile,
                orionVariables);

            var websitePackageManager = new WebsiteManager();
            websitePackageManager.UpdateWebsite(context);
            // The logged message reports a revert, and the false return is this method's only
            // signal of that failure to the caller.
            if (context.CompiledWebsiteFailed == true)
            {
                log.Info("Using of precompiled website for packages failed, reverting.");
                return false;
            }
            
            return true;                
        }

        /// <summary>
        /// Trims surrounding whitespace first and then every trailing separator of either kind.
        /// Example: " C:\Web\\ " becomes "C:\Web", and "C:\" becomes "C:". A null argument throws,
        /// which is why callers check optional paths before calling.
        /// </summary>
        internal string RemoveTrailingSlashesFromDirectoryName(string dirName)
        {
            return dirName.Trim().TrimEnd(
                Path.DirectorySeparatorChar,
                Path.AltDirectorySeparatorChar);
        }


        /// <summary>
        /// Builds the dictionary in a fixed order: computed defaults, registry values that override
        /// those defaults, extra schema entries, and finally the merge from the application
        /// configuration file. The dictionary is logged before and after the merge so the effect of
        /// the configuration file shows up in the log.
        /// </summary>
        internal IDictionary<string, string> CreateOrionVariables(IHostInfo hostInfo)
        {
            log.Info("Creating variables for packaging system.");
            Func<string,string> cleanup = RemoveTrailingSlashesFromDirectoryName;
            
            var installDirV2 = cleanup(hostInfo.ApplicationPath);
            // The precompiled folder is optional; it stays null rather than being passed to
            // cleanup, which would throw.
            var installDirV2PrecompiledWebsite = hostInfo.Website.PrecompiledFolder != null
                ? cleanup(hostInfo.Website.PrecompiledFolder)
                : null;
            // Every computed default below sits under the 32-bit common program files folder,
            // except the Information Service fallbacks under the application path.
            var commonProgramFilesX86Dir = cleanup(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFilesX86));
            var programFilesValteMexDir = cleanup(Path.Combine(commonProgramFilesX86Dir, "ValteMex"));
            var collectorDir = cleanup(Path.Combine(programFilesValteMexDir, "Collector"));
            var collectorPluginsDir = cleanup(Path.Combine(collectorDir, "Plugins"));
            var jobEngineDir = cleanup(Path.Combine(programFilesValteMexDir, "JobEngine"));
            var jobEnginePluginsDir = cleanup(Path.Combine(jobEngineDir, "Plugins"));
            var jobEngineV2Dir = cleanup(Path.Combine(programFilesValteMexDir, "JobEngine.v2"));
            var jobEngineV2PluginsDir = cleanup(Path.Combine(jobEngineV2Dir, "Plugins"));
            var infosvcDir = cleanup(Path.Combine(programFilesValteMexDir, "InformationService"));
            var infosvcPluginsDir = cleanup(Path.Combine(infosvcDir, "plugins"));
            // Information Service v2 has only this fallback under the application path. For v3,
            // the install and plugin directories come from one key, with defaults under common
            // program files. A separate v3 key uses the fallback under the application path.
            var infosvcDirV2 = cleanup(Path.Combine(installDirV2, "Information Service", "2.0"));
            var infosvcDirV3 = cleanup(Path.Combine(programFilesValteMexDir, "InformationService", "V3"));
            var infosvcPluginsDirV3 = cleanup(Path.Combine(infosvcDirV3, "plugins"));
            var infosvcDirV3Fallback = cleanup(Path.Combine(installDirV2, "Information Service", "3.0"));
            var cortexDir = cleanup(Path.Combine(programFilesValteMexDir, "Cortex"));

            const string collectorRegistry = @"SOFTWARE\ValteMex\Collector";
            const string jobEngineRegistry = @"SOFTWARE\ValteMex\JobEngine";
            const string jobEngineV2Registry = @"SOFTWARE\ValteMex\JobEngine.v2";
            const string infosvcRegistry = @"SOFTWARE\ValteMex\InformationService";
            const string infosvcRegistryV2 = @"SOFTWARE\ValteMex\Orion\Information Service\v2";
            const string infosvcRegistryV3 = @"SOFTWARE\ValteMex\Orion\Information Service\v3";            
            const string orionCoreRegistry = @"SOFTWARE\ValteMex\Orion\Core";
            const string cortexRegistryInstallDirName = @"SOFTWARE\ValteMex\Cortex";

            // A missing or empty PseudoLocales value becomes Boolean.FalseString, so the variable
            // always holds a non-empty string.
            string pseudoLocalizationEnabled = ReadRegistryKey(orionCoreRegistry, "PseudoLocales", "");
            if (string.IsNullOrEmpty(pseudoLocalizationEnabled))
                pseudoLocalizationEnabled = Boolean.FalseString;
            
            // The arguments are positional, so their order must match the parameters of
            // OrionVariables.CreateOrionVariables exactly. The two schema arguments read the same
            // registry value again and append "Schemas". Example: an InstallDir of D:\IS yields
            // D:\IS\Schemas.
            var orionVariables = OrionVariables.CreateOrionVariables(
                cleanup(installDirV2),
                cleanup(hostInfo.Website.Folder),
                installDirV2PrecompiledWebsite,
                cleanup(ReadRegistryKey(collectorRegistry, "InstallDir", collectorDir)),
                cleanup(ReadRegistryKey(collectorRegistry, "PluginsDir", collectorPluginsDir)),
                cleanup(ReadRegistryKey(infosvcRegistry, "InstallDir", infosvcDir)),
                cleanup(ReadRegistryKey(infosvcRegistry, "PluginsDir", infosvcPluginsDir)),
                cleanup(ReadRegistryKey(infosvcRegistryV2, "InstallDir", infosvcDirV2)),
                cleanup(Path.Combine(ReadRegistryKey(infosvcRegistryV2, "InstallDir", infosvcDirV2), "Schemas")),
                cleanup(ReadRegistryKey(infosvcRegistry, "InstallDirV3", infosvcDirV3)),
                cleanup(ReadRegistryKey(infosvcRegistry, "PluginsDirV3", infosvcPluginsDirV3)),
                cleanup(ReadRegistryKey(infosvcRegistryV3, "InstallDir", infosvcDirV3Fallback)),
                cleanup(Path.Combine(ReadRegistryKey(infosvcRegistryV3, "InstallDir", infosvcDirV3Fallback), "Schemas")),
                cleanup(ReadRegistryKey(jobEngineRegistry, "InstallDir", jobEngineDir)),
                cleanup(ReadRegistryKey(jobEngineRegistry, "PluginsDir", jobEnginePluginsDir)), 
                cleanup(ReadRegistryKey(jobEngineV2Registry, "InstallDir", jobEngineV2Dir)),
                cleanup(ReadRegistryKey(jobEngineV2Registry, "PluginsDir", jobEngineV2PluginsDir)),
                pseudoLocalizationEnabled,
                cleanup(ReadRegistryKey(cortexRegistryInstallDirName, "InstallDir", cortexDir)));

            //Add variable without fallback; path to schema is a bit different in Orion, otherwise it could have been just added with defaults
            orionVariables.Add(
                KnownOrionVariables.Path.InformationServiceV3.FederatedSchemasDirectory,
                cleanup(ReadRegistryKey(infosvcRegistryV3, "FederatedSchemaDir",
                    Path.Combine(infosvcDirV3Fallback, "SchemasFedModules"))));

            // Reads the install-directory entry that CreateOrionVariables put in the dictionary.
            // Because Add is used, a key that already exists would raise an exception instead of
            // being overwritten.
            orionVariables.Add(KnownOrionVariables.Path.Orion.SchemasDirectory, Path.Combine(orionVariables[KnownOrionVariables.Path.Orion.InstallDirectory], "Schemas"));
            orionVariables.Add(KnownOrionVariables.Path.Orion.FederatedSchemasDirectory, Path.Combine(orionVariables[KnownOrionVariables.Path.Orion.InstallDirectory], "SchemasFedModules"));
            
            log.Info("Loaded variables:");
            foreach (var orionVariable in orionVariables)
            {
                log.InfoFormat("Variable '{0}' with value '{1}'", orionVariable.Key, orionVariable.Value);
            }
           
            log.Info("Merge variables from application configuration file.");
            // Runs after every computed and registry-based entry has been added, so the
            // configuration file sees the complete dictionary.
            OrionVariables.MergeVariablesFromAppConfig(orionVariables);

            log.Info("Variables after merge:");
            foreach (var orionVariable in orionVariables)
            {
                log.InfoFormat("Variable '{0}' with value '{1}'", orionVariable.Key, orionVariable.Value);
            }

            return orionVariables;
        }

        /// <summary>
        /// Reads the Features key from the 32-bit registry view. A missing key returns an empty
        /// array.
        /// </summary>
        private static FeatureName[] GetEnabledFeatures()
        {
            using (var x64View = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            using (var features = x64View.OpenSubKey(@"SOFTWARE\ValteMex\Orion\Features"))
            {
                if (features == null)
                {
                    return new FeatureName[0];
                }
                
                // Only non-blank value names whose value converts to exactly 1 count as enabled. A
                // missing value reads as 0. Example: A=1 is included, while B=0 and C=2 are not. A
                // value that Convert.ToInt32 cannot parse throws.
                return features
                    .GetValueNames()
                    .Where(x => !string.IsNullOrWhiteSpace(x))
                    .Select(x => new
                                    {
                                        name = x,
                                        value = Convert.ToInt32(features.GetValue(x, 0))
                                    })
                    .Where(x => x.value == 1)
                    .Select(x => new FeatureName(x.name))
                    .ToArray();
            }
        }

        /// <summary>
        /// Looks in the 64-bit view of HKLM first and then the 32-bit view. The first existing
        /// value wins, even an empty string, and the default is used only when neither view has the
        /// value.
        /// </summary>
        private static string ReadRegistryKey(string key, string settingName, string defaultValue)
        {
            using (RegistryKey prefered = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            {
                RegistryKey currentViewKey = prefered.OpenSubKey(key);
                if (currentViewKey != null)
                {
                    object value = currentViewKey.GetValue(settingName);
                    if (value != null)
                    {
                        return value.ToString();
                    }
                }
            }
            
            using (RegistryKey backup = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            {
                RegistryKey currentViewKey = backup.OpenSubKey(key);
                if (currentViewKey != null)
                {
                    object value = currentViewKey.GetValue(settingName);
                    if (value != null)
                    {
                        return value.ToString();
                    }
                }
            }

            // Falling back to the default is logged as a warning, together with the setting name
            // and key.
            log.WarnFormat("Cannot find registry setting '{0}' under key '{1}' - default value {2} used.", settingName, key, defaultValue);

            return defaultValue;
        }

        /// <summary>
        /// Adapter class for transformation of variables in SQL command in i18n format.
        /// </summary>
        private class SqlScriptExecutorI18N : IDatabaseExecutor
        {
            /// <summary>
            /// Object which is responsible for executing SQL scripts.
            /// </summary>
            private readonly IDatabaseExecutor executor;

            /// <summary>
            /// Wraps another executor without changing how it runs scripts; only the text is
            /// transformed first.
            /// </summary>
            public SqlScriptExecutorI18N(IDatabaseExecutor executor)
            {
                this.executor = executor;
            }

            /// <summary>
            /// Skipping variable without i18n prefix usage.
            /// </summary>
            /// <param name="text">Text of SQL script.</param>
            public void ExecuteSQL(string text)
            {
                // The whole script text is expanded with ParseWithDeferrals before being handed to
                // the wrapped executor.
                var replaced = text.ParseWithDeferrals();
                this.executor.ExecuteSQL(replaced);
            }
        }
    }
}
