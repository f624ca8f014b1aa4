/*
 * Static helpers that a configuration wizard plugin calls to set up one module: database scripts,
 * website files, reports, navigation entries, localized resources and file permissions. On a full
 * install, the database step runs a structure script and a config script. The website steps unpack
 * zip packages into the website folder, may also unpack a precompiled copy, copy localized
 * resources and then write a new revision value to the registry. Most steps report through a
 * progress delegate as index and total, and record failures by logging them or appending to
 * host.Info.Database.FailureInfo instead of throwing. host.Info.Website.PrecompiledFolder is
 * shared state: when null, precompiled deployment is skipped, and FailPrecompiledWebsite deletes
 * that folder and sets it back to null. Two app settings are read once when the type is
 * initialized and decide whether a missing precompiled package or deployment conflicts are
 * tolerated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using System.Web.Security;
using System.Xml;
using System.Xml.Linq;

using ValteMex.ConfigurationWizard.Common;
using ValteMex.Logging;
using Strings = ValteMex.Orion.Core.Strings;
using ValteMex.ConfigurationWizard.IIS7;
using ValteMex.Orion.Common;
using ValteMex.Common.Utility;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Common.DALs;
using ValteMex.Orion.Core.Common.i18n;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.Orion.Core.Reporting.DAL;
using ValteMex.Orion.Core.Strings;
using Microsoft.Win32;
using System.Configuration;
using System.Diagnostics;
using ValteMex.Orion.Web;

namespace ValteMex.ConfigurationWizard.Plugin.Common
{
	public class ModuleHelper
	{
        /// <summary>
        /// Shared static logger; several methods have a parameter that shadows it, so inside those
        /// methods "log" can mean the delegate parameter and not this field.
        /// </summary>
        private static readonly Log log = new Log();
        /// <summary>
        /// Captures the text between the last "\Schemas\" folder and the trailing "Schema.xml" of a
        /// path. For example, "D:\App\Information Service\Schemas\FooSchema.xml" gives group 1 =
        /// "Foo", which ValidateSWISSchemaWithinFolder then looks up as a module name.
        /// </summary>
        private static readonly Regex _regexp = new Regex(@".*\\Schemas\\(.*)Schema.xml", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        /// <summary>
        /// True only when the setting equals "true" ignoring case; a missing key or any other value
        /// gives false. It is read once at type initialization, so a config change is not seen
        /// until the process restarts.
        /// </summary>
        private static readonly bool IgnoreMissingPrecompiledWebsite = string.Equals(ConfigurationManager.AppSettings["IgnoreMissingPrecompiledWebsite"], "true", StringComparison.OrdinalIgnoreCase);
        /// <summary>
        /// Same parsing as above. This value is passed to the unpack call only for the per-module
        /// precompiled package, not for the main website zip.
        /// </summary>
        private static readonly bool IgnoreDeploymentConflicts = string.Equals(ConfigurationManager.AppSettings["IgnoreDeploymentConflicts"], "true", StringComparison.OrdinalIgnoreCase);

        public static void ConfigureDatabase(IOrionConfigHost host, ConfigurationProgressDelegate progress, ConfigurationLogDelegate logger, string dbStructureFile, string dbConfigFile, string initialWebConfigFile)
        {
            // Four progress steps are declared, but p is advanced only for steps that actually
            // run. With only the structure file present, for example, the reports are 1/4 and then
            // a final 2/4.
            const int TotalProgressStepsCount = 4, ProgressIndex=1;
            int pCount = TotalProgressStepsCount;
            int p = ProgressIndex;

            string dbServer = host.Info.Database.ServerName;
            string dbName = host.Info.Database.DatabaseName;
            string sqlUser = host.Info.Database.User;
            string sqlPassword = host.Info.Database.UserPassword;
            bool useSQLSecurity = host.Info.Database.UseSQLSecurity;

            log.DebugFormat("ConfigureDatabase dbStructureFile:\'{0}\' dbConfigFile:\'{1}\' initialWebConfigFile:\'{2}\'", dbStructureFile, dbConfigFile, initialWebConfigFile); 
            // Everything except the final progress report is skipped unless the installation is a
            // full one. On other installs the wizard therefore sees a single report at 1/4.
            if(RegistrySettings.IsFullOrion()) 
            {
                //dbStructureFile - is a main file from script set: DPAIDEv2.sql, NPMv2.sql, IPSLAManagerV2, VNQM and all others
                if (File.Exists(dbStructureFile))
                {
                    progress(string.Format(Strings.Resources.CWLIBCODE_TM0_97, Path.GetFileName(dbStructureFile)), p++, pCount);
                    // Connection settings come straight from host.Info.Database, so they must be
                    // filled in before this method is called.
                    DBStructureProcessor.CheckDatabaseStructure(dbServer, dbName, sqlUser, sqlPassword, useSQLSecurity, dbStructureFile, logger);
                }
                else if (dbStructureFile.Length > 0)
                {
                    log.Error("Cannot open dbStructure file (" + dbStructureFile + ")");
                }

                if (File.Exists(dbConfigFile))
                {
                    progress(string.Format(Strings.Resources.CWLIBCODE_TM0_97, Path.GetFileName(dbConfigFile)), p++, pCount);
                    // The connection is opened for the config script alone and is disposed as soon
                    // as processing ends, even when processing throws.
                    using (IDbConnection conn = DatabaseHelper.CreateConnection(dbServer, dbName, sqlUser, sqlPassword, useSQLSecurity))
                    {
                        DBConfigProcessor.Process(conn, progress, dbConfigFile, logger);
                    }
                }
                else if (dbConfigFile.Length > 0)
                {
                    log.Error("Cannot open dbConfig file (" + dbConfigFile + ")");
                }

                //apply initial web.config if web.config don't contains required keys
                //required only for orion
                if (File.Exists(initialWebConfigFile) && host.Info.ReconfigureDatabase)
                {
                    progress(Strings.Resources.CWLIBCODE_TM0_8, p++, pCount);
                    WebFilesystemHelper.LoadWebConfigurations(host, initialWebConfigFile);
                }

            }
            else
            {
                log.InfoFormat("Skipping DB configuration because this isn't main poller ({0})", RegistrySettings.OrionPackageType().ToString());
            }

            // This closing progress report is sent on both branches, so the wizard always receives
            // a completion message.
            progress(Strings.Resources.CWLIBCODE_TM0_33, p++, pCount);
        }

        public static void ConfigureWebsite(IOrionConfigHost host, ConfigurationProgressDelegate progress, ConfigurationLogDelegate log, string moduleName, string moduleWebsiteZipFile, string moduleWebsiteNpmWebBackupFile)
		{
            // In this overload the ConfigurationLogDelegate parameter is named log and hides the
            // static field. It is only forwarded, and no file-deletion list is given.
            ConfigureWebsite(host, progress, log, moduleName, moduleWebsiteZipFile, moduleWebsiteNpmWebBackupFile, null);
		}

        public static bool IsCurrentWebSitePrecompiled(IOrionConfigHost host)
        {
            // The null check runs first because host.Info is dereferenced right after.
            if (host == null)
                throw new ArgumentNullException("host");

            // Detection relies only on the PrecompiledApp.config marker file in the website
            // folder; its contents are not read.
            return File.Exists(Path.Combine(host.Info.Website.Folder, "PrecompiledApp.config"));
        }

        /// <summary>
        /// Clear web folder before redeploying new files.
        /// </summary>
        /// <param name="host"></param>
        internal static void ClearWebDirectory(IOrionConfigHost host)
        {
            //Clear web folder content.
            string webPath = host.Info.Website.Folder;
            //Clear folder.
            try
            {
                // The existence check avoids an exception for a folder that is already gone. Any
                // other failure, such as a locked file, is only logged as a warning, so callers
                // continue with a folder that may be partly deleted.
                if (Directory.Exists(webPath))
                {
                    Directory.Delete(webPath, true);
                }
            }
            catch(Exception ex)
            {
                log.Warn("Clear web directory failed", ex);
            }
        }

        public static void MissingPrecompiledWebsite(IOrionConfigHost host, string moduleInfo)
        {
            // The error is always logged. The setting below decides only whether the precompiled
            // folder is then dropped.
            log.ErrorFormat("Missing precompiled website {0}:", moduleInfo);
            // When the setting is true, PrecompiledFolder is left as it is and later steps keep
            // writing into it despite the missing package.
            if (IgnoreMissingPrecompiledWebsite)
            {
                log.Info("Continue with pre-compiled website even error occured");
                return;
            }

            FailPrecompiledWebsite(host);
        }

        public static void FailPrecompiledWebsite(IOrionConfigHost host)
        {
            //Do not try to remove Website.Folder. If precompiled website used, then we are sure, that precompiled site will not conflict with site. 
            //Flag PrecompiledFolder defines, that website is precompiled and new precompiled assemblies are uploaded. If build or unzipping of precompiled files was not successful, 
            //then precompiled app must not work. For that the precompiled folder is deleted and the flag is reset.

            if (host.Info.Website.PrecompiledFolder == null)
                return;

            try
            {
                // The folder is deleted recursively.
                System.IO.Directory.Delete(host.Info.Website.PrecompiledFolder, true);
            }
            catch (Exception exc)
            {
                // A failed delete is only a warning; the flag is reset below either way.
                log.Warn("Deletion of precompiled folder " + host.Info.Website.PrecompiledFolder + " failed", exc);
            }
            finally
            {
                // Runs in finally so the flag is cleared even if deletion fails. Later checks of
                // PrecompiledFolder, for example the second resource copy in ConfigureWebsite,
                // then skip the precompiled folder.
                host.Info.Website.PrecompiledFolder = null;
            }
        }

        /// <summary>
        /// Configures web site. This swithes application in to the precompiled version of the web application and
        /// continue initialisation with the website. <param name="moduleName">Used only for logging</param>
        /// <param name="precompiledWebsiteZip">Path to zip file containing web site.</param>
        /// </summary>
        private static void ConfigurePrecompiledWebsite(IOrionConfigHost host, ConfigurationProgressDelegate progress, string moduleName, string precompiledWebsiteZip)
        {
            //only precompiled version can be used. Otherwise skip.
            if (host.Info.Website.PrecompiledFolder == null)
            {
                // With no precompiled folder set, the package is ignored without touching progress
                // or failure state.
                log.TraceFormat("Skipping precompiled website deployment for file {0}", precompiledWebsiteZip);
                return;
            }

            // The full path is used only for the existence check. The unpack helper below receives
            // the base path and the relative name separately.
            string modulePrecompiledWebZip = Path.Combine(host.Info.ApplicationPath, precompiledWebsiteZip);
            if(!File.Exists(modulePrecompiledWebZip))
            {
                log.WarnFormat("Skipping precompiled website, file {0} doesn't exist", modulePrecompiledWebZip);
                // Whether the precompiled folder survives a missing package depends on
                // IgnoreMissingPrecompiledWebsite, through MissingPrecompiledWebsite.
                MissingPrecompiledWebsite(host, moduleName);
                return;
            }
            
            // Reported as step 1 of 1 because this is a sub-step nested inside ConfigureWebsite's
            // own numbering.
            progress(string.Format(Strings.Resources.CWLIBCODE_VT0_3, moduleName), 1, 1);

            string error;
            // Unpacks into PrecompiledFolder rather than the live website folder. On failure the
            // whole precompiled folder is deleted and the flag is cleared, so a half-unpacked
            // precompiled site is never kept.
            if (!WebFilesystemHelper.UnPackWebSitePattern(host.Info.Website.PrecompiledFolder, host.Info.ApplicationPath, precompiledWebsiteZip, out error, IgnoreDeploymentConflicts))
            {
                log.ErrorFormat("Error during unpacking web site. {0}", error);
                FailPrecompiledWebsite(host);
            }
        }

        public static bool ConfigurePrecompiledWebsite(IOrionConfigHost host, ConfigurationProgressDelegate progress, ConfigurationLogDelegate logger)
        {
            List<string> targetModule = new List<string>();

            RegistrySettings.IsFullOrion();

            // The list receives at most the one tag added here, so it holds either zero or one
            // entry.
            if (RegistrySettings.IsUnifiedITManager())
                targetModule.Add("uim");

            // A precompiled website is deployed only when exactly one target product is detected,
            // currently only "uim". Otherwise, or when unpacking fails, false is returned and the
            // regular deployment is expected.
            if (targetModule.Count != 1)
            {
                log.TraceFormat("Skipping deploying precompiled website, because there's multiple products installed");
                return false;
            }

            string module = targetModule[0];
            // For a tag t the package is "WebSites\t.website.zip", resolved under
            // host.Info.ApplicationPath.
            string moduleFile = string.Format(@"WebSites\{0}.website.zip", module);
            string precompiledWebFile = Path.Combine(host.Info.ApplicationPath, moduleFile);

            if(!File.Exists(precompiledWebFile))
            {
                log.TraceFormat("Skipping precompiled website for {0}. It doesn't exist", module);
                return false;
            }

            FileInfo fi = new FileInfo(precompiledWebFile);
            // Files shorter than 1000 bytes are treated as empty packages. A 512-byte zip, for
            // example, returns false and the website folder is left alone.
            if(fi.Length < 1000)
            {
                log.TraceFormat("Skipping precompiled website for {0}. Empty zip file", module);
                return false;
            }


            // The whole website folder is removed before unpacking, and only after every skip
            // check has passed. If the unpack below fails, the method returns false with the
            // folder empty or only partly filled.
            ClearWebDirectory(host);
                       
            var websitePath = host.Info.Website.Folder; 

            int index = 1;
            int progressSteps = 2;

            // Recreated here because ClearWebDirectory deleted it, possibly along with its parent
            // contents.
            if(!Directory.Exists(websitePath))
                Directory.CreateDirectory(websitePath);
            string error;
            log.InfoFormat("Installing precompiled website {0}", moduleFile);
            // Two progress steps: 1/2 before unpacking and 2/2 only after a successful unpack.
            progress(string.Format(Strings.Resources.CWLIBCODE_TM0_93, module), index++, progressSteps);
            // IgnoreDeploymentConflicts is not passed here, so the helper's default for that
            // parameter applies.
            if(!WebFilesystemHelper.UnPackWebSitePattern(websitePath, host.Info.ApplicationPath, moduleFile, out error))
            {
                log.ErrorFormat("Error during unpacking web site. {0}", error);
                return false;
            }
            progress(string.Format(Strings.Resources.CWLIBCODE_TM0_92, module), index++, progressSteps);
            return true;
        }

		/// <summary>
		/// Configures web site.
		/// </summary>
		/// <param name="moduleName">Used only for logging</param>
		/// <param name="logger"></param>
		/// <param name="moduleWebsiteZipFile">Path to zip file containing web site.</param>
        /// <param name="moduleWebsiteNpmWebBackupFile">Path to Npm.Web.dll file used to backup</param>
        /// <param name="moduleWebSiteFilesToDelete">Path to file containing list if files to delete</param>
        public static void ConfigureWebsite(IOrionConfigHost host, ConfigurationProgressDelegate progress, ConfigurationLogDelegate logger, string moduleName, string moduleWebsiteZipFile, string moduleWebsiteNpmWebBackupFile, string moduleWebSiteFilesToDelete)
        {
            // The same website info object is read twice below, so UsedPrecompiled is read at the
            // time of each check, not copied once.
            IWebsiteInfo info = host.Info.Website;
            string websitePath = host.Info.Website.Folder;

            string error;

            int index = 1;
            // Six steps are declared. When the precompiled site is used, the two unpack-related
            // steps are skipped and the reports run 1, 2, 3, 4 of 6; otherwise they run 1 through
            // 6.
            int progressSteps = 6;

            progress(string.Format(Strings.Resources.CWLIBCODE_TM0_96, moduleName), index++, progressSteps);
            // Directory creation errors are only logged, so the method carries on even if the
            // folder could not be made.
            CreateDir(websitePath, logger);

            progress(Strings.Resources.CWLIBCODE_TM0_8, index++, progressSteps);

            // The path is built by plain concatenation, not Path.Combine, so ApplicationPath and
            // the relative name must already be joined by a separator on one side of the boundary.
            WebFilesystemHelper.LoadWebConfigurations(host, host.Info.ApplicationPath + moduleWebsiteNpmWebBackupFile);
            
            // The delete, unpack and precompiled-package steps run only for a regular site. With
            // UsedPrecompiled set, the files are assumed to be in place already.
            if (!info.UsedPrecompiled)
            {
                progress(string.Format(Strings.Resources.CWLIBCODE_TM0_94, moduleName), index++, progressSteps);
                if (!string.IsNullOrEmpty(moduleWebSiteFilesToDelete))
                {
                    // Built by concatenation like the backup path above. The deletion list is read
                    // from that file and applied before unpacking, so the new zip can put back
                    // files it removes.
                    WebFilesystemHelper.RemoveWebsiteFiles(websitePath, host.Info.ApplicationPath + moduleWebSiteFilesToDelete);
                }
                progress(string.Format(Strings.Resources.CWLIBCODE_TM0_93, moduleName), index++, progressSteps);
                // An unpack failure is only logged. The remaining steps, including the revision
                // update, still run.
                if (!WebFilesystemHelper.UnPackWebSitePattern(websitePath, host.Info.ApplicationPath, moduleWebsiteZipFile, out error))
                {
                    log.ErrorFormat("Error during unpacking web site. {0}", error);
                }
                // The precompiled package is named by swapping the ".zip" extension. For example,
                // "WebSites\Mod.website.zip" becomes "WebSites\Mod.website.precompiled.zip".
                ConfigurePrecompiledWebsite(host, progress, moduleName, Path.ChangeExtension(moduleWebsiteZipFile, "precompiled.zip"));
            }

            progress(string.Format(Strings.Resources.CWLIBCODE_TM0_92, moduleName), index++, progressSteps);
            // Localized content is searched in per-locale subfolders of the folder that holds the
            // module zip.
            string moduleDirectory = Path.GetDirectoryName(Path.Combine(host.Info.ApplicationPath, moduleWebsiteZipFile));

            // Runs on every call, including precompiled mode, so each configured module writes a
            // new revision value.
            UpdateWebsiteRevsionID(logger);

            if (!info.UsedPrecompiled)
            {
                CopyWebLocalizedContent(host.Info.Website, moduleName, websitePath, moduleDirectory, logger);
            }

            // Only for the one module name tested here, compared ignoring case. The fixed resource
            // assembly is copied into the live site and, if the flag is still set, into the
            // precompiled folder. The flag may already have been cleared by a failed precompiled
            // unpack at the earlier step.
            if (moduleName.Equals("Orion", StringComparison.OrdinalIgnoreCase))
            {
                CopyNetworkAtlasResourcesFiles(websitePath);

                if (host.Info.Website.PrecompiledFolder != null)
                {
                    CopyNetworkAtlasResourcesFiles(host.Info.Website.PrecompiledFolder);
                }
            }

            // The resource template cache is cleared only after all files and resources for this
            // module are in place.
            var websiteCache = new Common.WebsiteDiskCacheManager();
            websiteCache.ClearResourceTemplateCache();

            progress(string.Format(Strings.Resources.CWLIBCODE_TM0_95, moduleName), index++, progressSteps);
        }

        /// <summary>
        /// Creates directory.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="logger"></param>
		private static void CreateDir(string path, ConfigurationLogDelegate logger)
		{
            // When the folder already exists nothing is done. Creation failures are logged, not
            // thrown, so later file operations may be the first to fail.
            if (!Directory.Exists(path))
            {
                try
                {
                    Directory.CreateDirectory(path);
                }
                catch (Exception exc)
                {
                    log.ErrorFormat("Can not create directory: {0}. Exception details: {1}", exc.Message, exc);
                }
            }
        }

        public static void UpdateCustomPropertyMetadata(IOrionConfigHost host, ConfigurationLogDelegate logger)
        {
            try
            {
                // Any exception is caught. Its message is appended to FailureInfo, so the wizard
                // can report it while the caller continues.
                ReportWriterSchemaHelper.UpdateReportWriterSchemas();
            }
            catch (Exception exc)
            {
                log.ErrorFormat("Error updating Custom Property Metadata.  {0} - {1}", exc.Message, exc);
                host.Info.Database.FailureInfo += FormatHelper.FormatMessage(exc.Message);
            }
        }

        public static void MigrateLegacyReports(IOrionConfigHost host, ConfigurationLogDelegate logger)
        {
            try
            {
                var migrationResults = OrionReportHelper.MigrateLegacyReports();
                // Non-empty results are recorded as recoverable: a localized header, a newline,
                // then every formatted result joined with no separator in between.
                if (migrationResults.Any())
                {
                    host.Info.Database.RecoverableFailureInfo += string.Format("{0}{1}{2}",
                                                                Strings.Resources.CWLIBCODE_VT0_1,
                                                                Environment.NewLine,
                                                                String.Join("", migrationResults.Select(FormatHelper.FormatMessage)));
                }
            }
            catch (Exception exc)
            {
                log.ErrorFormat("Error migrating Orion reports.  {0} - {1}", exc.Message, exc);
                // An exception from the migration itself counts as a hard failure and goes to
                // FailureInfo, not RecoverableFailureInfo.
                host.Info.Database.FailureInfo += FormatHelper.FormatMessage(exc.Message);
            }
        }

        public static void ImportCannedReports(IOrionConfigHost host, ConfigurationLogDelegate logger)
        {
            try
            {
                string basePath = Path.Combine(OrionConfiguration.InstallPath, @"Configuration\Reports");
                if (Directory.Exists(basePath))
                {
                    // Every *.ReportDefinition file in the folder tree is imported. The try block
                    // wraps the whole loop, so the first bad file stops the files after it from
                    // loading.
                    foreach (string file in Directory.GetFiles(basePath, "*.ReportDefinition", SearchOption.AllDirectories))
                    {
                        log.DebugFormat("Loading canned report from {0}", file);
                        XElement xml;
                        using (StreamReader reader = File.OpenText(file))
                        using (StringWriter writer = new StringWriter())
                        {
                            // Tokens are replaced in the raw text before XML parsing, so they may
                            // appear anywhere, including inside attribute values.
                            TokenSubstitution.Parse(reader, writer);
                            using (StringReader r = new StringReader(writer.ToString()))
                            {
                                xml = XElement.Load(r);
                            }
                        }
                        // The report is imported both as a deserialized model and as the
                        // substituted XML text.
                        OrionReportDAL.ImportReport(Loader.Deserialize(xml), xml.ToString(), true);
                    }
                }
                else
                {
                    // A missing reports folder is logged but not added to FailureInfo, so the
                    // wizard does not report it as a failure.
                    log.Error(string.Format("{0} folder doesn't exist!", basePath));
                }
            }
            catch (Exception exc)
            {
                log.ErrorFormat("Error importing canned reports.  {0} - {1}", exc.Message, exc);
                host.Info.Database.FailureInfo += FormatHelper.FormatMessage(exc.Message);
            }
        }

        public static void DefineModuleNavigation(string moduleName, IList<MenuItem> menuItems, byte defPosition, ConfigurationLogDelegate log)
        {
            // The module name is looked up so the navigation is keyed by the module's tab name
            // rather than by the name passed in.
            var module = ModulesCollector.GetModuleInfo(moduleName);
            NavigationHelper.DefineNavigation(module.NavigationTabName, menuItems, defPosition, log);
        }

        public static void DefineCoreNavigation(string moduleName, byte defPosition, ConfigurationLogDelegate log)
        {
            NavigationHelper.DefineCoreNavigation(moduleName, defPosition, log);
        }

        /// <summary>
        /// Add installed modules to breadcrumbs and them to admin settings page.
        /// </summary>
        public static void MigrateModulesNavigation(IOrionConfigHost host, ConfigurationLogDelegate log, bool defineTabs)
        {
            // Collects the settings entries for installed modules that are known and support
            // management; UpdateBreadcrumbsSettings uses this list to decide which sitemap nodes
            // to re-add.
            List<SettingInfo> availableSett = new List<SettingInfo>();
            Dictionary<string, SettingInfo> knownModules = KnownModules.Modules(KnownModules.ModuleFilter.SupportCanManage);

            foreach (ModuleInfo info in ModulesCollector.GetInstalledModules())
            {
                if (defineTabs)
                {
                    // With defineTabs set, each installed module gets a tab-creation call with its
                    // tag, version and tab name, whether or not it is a known module.
                    SqlParameter[] args = new SqlParameter[]
                    {
                        new SqlParameter("@moduleName", info.ProductTag),
                        new SqlParameter("@moduleVersion", info.Version),
                        new SqlParameter("@tabName", info.NavigationTabName)
                    };
                    SqlHelper.ExecuteStoredProc("swsp_CreateTab", args);
                }

                // Only known modules contribute a settings entry; unknown installed modules get a
                // tab but no admin settings node.
                if (knownModules.ContainsKey(info.ProductTag))
                {
                    availableSett.Add(knownModules[info.ProductTag]);
                }
            }
            UpdateBreadcrumbsSettings(host, log, availableSett);
        }

        public static void UpdateMenuItemsGuid(IEnumerable<MenuItem> menuItems)
        {
            NavigationHelper.UpdateMenuItemsGuid(menuItems);
        }

        public static void AddMenuItems(IEnumerable<MenuItem> menuItems, bool updateLink)
        {
            // Items are added one at a time in the order given, and the updateLink flag is passed
            // to each.
            foreach (var menuItemToAdd in menuItems)
            {
                NavigationHelper.AddMenuItem(menuItemToAdd, updateLink);
            }
        }

        public static void AddMenuItemsToMenuBar(string menuBarName, IEnumerable<Guid> menuItemsGuids)
        {
            // A null or empty sequence returns before the name is checked, so an empty name is
            // accepted when there is nothing to add. The sequence is enumerated several times, so
            // it must give the same items each time.
            if (menuItemsGuids == null || menuItemsGuids.Count() == 0)
                return;

            if (string.IsNullOrEmpty(menuBarName))
                throw new ArgumentNullException("Variable 'menuBarName' cannot be empty.");

            int maxPosition = 0;
            Dictionary<Guid, int> ids = new Dictionary<Guid, int>();
            // Each GUID is looked up on its own. A GUID with no matching row adds nothing to ids,
            // and a GUID that appears twice in the input makes ids.Add throw on its second match.
            foreach (Guid guid in menuItemsGuids)
            {
                int itemID = 0;
                using (SqlCommand command = SqlHelper.GetTextCommand("SELECT [MenuItemId] FROM [dbo].[MenuItems] WHERE [GUID] = @MenuGuid"))
                {
                    command.Parameters.AddWithValue("@MenuGuid", guid);
                    using (IDataReader reader = SqlHelper.ExecuteReader(command))
                    {
                        if (reader.Read())
                        {
                            itemID = reader.GetInt32(0);
                            ids.Add(guid, itemID);
                        }
                    }
                }
            }

            // The highest position already used in the bar. An empty bar returns NULL, which
            // leaves maxPosition at 0, and the value is read as a 16-bit integer.
            using (SqlCommand command = SqlHelper.GetTextCommand("SELECT Max([Position]) FROM [dbo].[MenuBars] WHERE [MenuName] = @MenuName"))
            {
                command.Parameters.AddWithValue("@MenuName", menuBarName);
                using (IDataReader reader = SqlHelper.ExecuteReader(command))
                {
                    if (reader.Read() && !reader.IsDBNull(0))
                    {
                        maxPosition = reader.GetInt16(0);
                    }
                }
            }

            foreach (Guid guid in menuItemsGuids)
            {
                // Positions continue after the current maximum; with a maximum of 3 and two GUIDs,
                // the items go to 4 and 5. A GUID missing from ids throws here. Values above 255
                // wrap around in the byte cast, which is unchecked by default.
                NavigationHelper.AddMenuItemToMenuBar(menuBarName, ids[guid], (byte)++maxPosition);
            }
        }

        /// <summary>
        /// Add MetadataBrowser to breadcrumbs and them to admin settings page.
        /// </summary>
        private static void UpdateBreadcrumbsSettings(IOrionConfigHost host, ConfigurationLogDelegate logger, List<SettingInfo> availableSett)
        {
            // The sitemap path is a file in the website folder, so the website must be deployed
            // before this method runs.
            string adminSitemapUrl = Path.Combine(host.Info.Website.Folder, "Admin.sitemap");
            if (File.Exists(adminSitemapUrl))
            {
                try
                {
                    // translate lowercases only the letters that occur in "settings", which is
                    // enough to match a title of "Settings" in any case. The node is searched one
                    // level below the root siteMap element.
                    string searchQueryForSettingNode = "/sm-ns:siteMap/*/sm-ns:siteMapNode[translate(@title, 'SETING', 'seting') = 'settings']";
                    // translate maps ASCII capitals to lowercase, and the value is lowercased with
                    // ToLowerInvariant before formatting, so the comparison ignores ASCII case.
                    string searchNodeUrlPattern = "sm-ns:siteMapNode[translate(@url, 'ABCDEFGHIJKLMNOPQRSTUVWXYZ', 'abcdefghijklmnopqrstuvwxyz') = '{0}']";
                    string searchNodeSitemapPattern = "sm-ns:siteMapNode[translate(@siteMapFile, 'ABCDEFGHIJKLMNOPQRSTUVWXYZ', 'abcdefghijklmnopqrstuvwxyz') = '{0}']";

                    XmlDocument adminSiteMapXml = new XmlDocument();
                    // With no resolver, external DTDs or entities referenced by the file are not
                    // fetched while it loads.
                    adminSiteMapXml.XmlResolver = null;
                    adminSiteMapXml.Load(adminSitemapUrl);

                    XmlNamespaceManager adminSiteMapXmlNamespaceManager = new XmlNamespaceManager(adminSiteMapXml.NameTable);
                    // The prefix is bound to whatever namespace the root element uses, so the
                    // prefixed XPath queries match however the sitemap declares its default
                    // namespace.
                    adminSiteMapXmlNamespaceManager.AddNamespace("sm-ns", adminSiteMapXml.DocumentElement.NamespaceURI);
                    XmlNode settingsOwnerNode = adminSiteMapXml.SelectSingleNode(searchQueryForSettingNode, adminSiteMapXmlNamespaceManager);
                    if (settingsOwnerNode != null)
                    {
                        // Searches only the direct children of the settings node, with the
                        // lowercased url or file name put into the pattern.
                        Func<string, string, XmlNode> innerNodeSearchFunc = (xpath, filePath) => settingsOwnerNode.SelectSingleNode(string.Format(xpath, filePath.ToLowerInvariant()), adminSiteMapXmlNamespaceManager);
                        XmlNode innerNode = null;
                        //Add - update node
                        foreach (SettingInfo info in KnownModules.ModuleSettings(KnownModules.ModuleFilter.SupportCanManage))
                        {
                            // The current url and every obsolete url are checked, so entries
                            // written under older urls are also removed.
                            List<string> urls = new List<string>() { info.Url };

                            if (info.ObsoleteUrls != null)
                            {
                                urls.AddRange(info.ObsoleteUrls);
                            }
                            foreach (string infoBySitemapUrl in urls)
                            {
                                //find target node by url first
                                innerNode = innerNodeSearchFunc(searchNodeUrlPattern, infoBySitemapUrl) ?? innerNodeSearchFunc(searchNodeSitemapPattern, infoBySitemapUrl);
                                // For each url, one node is removed, matched by url first and by
                                // siteMapFile only if no url matched.
                                if (innerNode != null)
                                {
                                    settingsOwnerNode.RemoveChild(innerNode);
                                }
                            }

                            // add node for module if this module installed
                            if (availableSett.Contains(info))
                            {
                                settingsOwnerNode.AppendChild(info.CreateNode(adminSiteMapXml, host.Info.Website.Folder));
                            }
                        }
                        // The file is saved only when a settings node was found. Any error,
                        // including load or save failures, is logged and not rethrown.
                        adminSiteMapXml.Save(adminSitemapUrl);
                    }
                }
                catch (Exception exc)
                {
                    log.ErrorFormat("Error updating {0} file.  {1} - {2}", adminSitemapUrl, exc.Message, exc);
                }
            }
            else
            {
                log.ErrorFormat("Couldn't update {0} file. File doesn't exist", adminSitemapUrl);
            }
        }

        public static void RegisterUpdateConfigurationForWebsiteMovedElements(string websiteModuleName, IEnumerable<MovedWebElement> movedUrls, IEnumerable<MovedWebElement> movedResources)
        {
            WebsiteMovedElementConfigurator configurator = new WebsiteMovedElementConfigurator();
            configurator.RegisterChanges(websiteModuleName, movedUrls, movedResources);
        }

        public static void ValidateSWISSchemas(IOrionConfigHost host, ConfigurationLogDelegate logger)
        {
            // Only the "Information Service" subfolder of the application path is scanned for
            // schema files.
            ValidateSWISSchemaWithinFolder(Path.Combine(host.Info.ApplicationPath, "Information Service"), logger);
        }

        public static void UpdateWebsiteRevsionID(ConfigurationLogDelegate logger)
        {
            try
            {
                // Writes under the 32-bit software view of HKLM with write access. If the key is
                // absent, OpenSubKey returns null and the write fails. That failure, like any
                // other, is caught below.
                using (RegistryKey subKey = RegistryHelper.LocalMachineSoftware32.OpenSubKey(@"ValteMex\Orion\Core", true))
                {
                    string versionString = WebsiteRevision.GenerateVersionID();

                    subKey.SetValue("WebsiteRevisionID", versionString);
                }
            }
            catch(Exception ex)
            {
                log.ErrorFormat("Unable to update website revision id. {0}", ex);
                // The failure is logged in detail and also surfaced to the wizard log as a
                // localized warning; the exception is not rethrown.
                logger(Strings.Resources.CWLIBCODE_TM0_124, LogType.Warning);
            }
        }

        /// <summary>
        /// Remove schema wich contains added by moved to separate installer .NET modules.
        /// </summary>
        /// <param name="dirpath"></param>
        /// <param name="logger"></param>
        internal static void ValidateSWISSchemaWithinFolder(string dirpath, ConfigurationLogDelegate logger)
        {
            IReadOnlyDictionary<string, SettingInfo> knownModules = KnownModules.Modules(KnownModules.ModuleFilter.SupportCanManage);

            // Scans all subfolders. A missing dirpath makes Directory.GetFiles throw, and nothing
            // here catches it.
            Array.ForEach(System.IO.Directory.GetFiles(dirpath, "*Schema.xml", System.IO.SearchOption.AllDirectories),
                          path =>
                          {
                              Match m = _regexp.Match(path);
                              if (m.Success)
                              {
                                  string moduleName = m.Groups[1].Value;
                                  // Deletes only schemas whose module is known but not installed.
                                  // For example, FooSchema.xml is removed when "Foo" is known and
                                  // not installed, and kept when Foo is installed or unknown.
                                  if (knownModules.ContainsKey(moduleName) &&
                                      !ModulesCollector.IsModuleInstalled(moduleName))
                                  {
                                      log.InfoFormat("Removing {1} SWIS schema for {0} module", moduleName, path);
                                      logger((string.Format(Strings.Resources.CWLIBCODE_TM0_129, moduleName, path)), LogType.Warning);
                                      System.IO.File.Delete(path);
                                  }
                              }
                          }
                );
        }

        public static void CopyWebLocalizedContent(IWebsiteInfo website, string moduleName, string websiteRoot, string contentFolder, ConfigurationLogDelegate logger)
        {
            var orionMoudule = moduleName.Equals("Orion", StringComparison.OrdinalIgnoreCase);
            var productInstallPath = OrionConfiguration.InstallPath;

            foreach (var locale in LocaleConfiguration.InstalledLocales)
            {
                // Each installed locale is looked for as a subfolder of contentFolder; locales
                // without one are skipped.
                DirectoryInfo localeDirectory = new DirectoryInfo(Path.Combine(contentFolder , locale));
                if (localeDirectory.Exists)
                {
                    //copy web content zip
                    string errorMessage;
                    // The locale's WebContent.zip is unpacked over the website root. A failure is
                    // only logged, and the resource files in the folder are still processed.
                    if (!WebFilesystemHelper.UnPackWebSitePattern(websiteRoot, localeDirectory.FullName, "WebContent.zip", out errorMessage))
                    {
                        log.ErrorFormat("Error during unpacking localized web content zip file. {0}", errorMessage);
                    }

                    foreach (var f in localeDirectory.GetFiles())
                    {
                        // The extension test is case-sensitive. .resx files go to
                        // App_GlobalResources only for a regular site, since a precompiled site
                        // does not use them there.
                        if (f.Extension == ".resx")
                        {
                            if (!website.UsedPrecompiled)
                            {
                                string destinationFolder = Path.Combine(websiteRoot, "App_GlobalResources");

                                if (!Directory.Exists(destinationFolder))
                                    Directory.CreateDirectory(destinationFolder);

                                string destinationFile = Path.Combine(destinationFolder, f.Name);

                                File.Copy(f.FullName, destinationFile, overwrite: true);
                            }
                        }
                        else if (f.Name.EndsWith(".resources.dll", StringComparison.OrdinalIgnoreCase))
                        {
                            // Maps a satellite file to its main assembly name; for example,
                            // "Foo.Strings.resources.dll" becomes "Foo.Strings.dll".
                            string assemblyName = f.Name.Substring(0, f.Name.LastIndexOf(".resources.dll")) + ".dll";
                            // A satellite is copied only when its main assembly is present in the
                            // website bin folder.
                            if (File.Exists(Path.Combine(websiteRoot, string.Format(@"bin\{0}", assemblyName))))
                            {
                                // For the module name tested here, the satellite is always copied.
                                // For other modules it is copied only when the install folder
                                // lacks the main assembly.
                                if (orionMoudule // orion module - just copy file
                                    || !File.Exists(Path.Combine(productInstallPath, assemblyName))) //if file not exists in orion install folder
                                {
                                    // Satellites go to bin\<locale>, the folder .NET probes for
                                    // that culture's resources.
                                    string destinationFolder = Path.Combine(websiteRoot, string.Format(@"bin\{0}", locale));
                                    if (!Directory.Exists(destinationFolder))
                                        Directory.CreateDirectory(destinationFolder);
                                    File.Copy(f.FullName, Path.Combine(destinationFolder, f.Name), overwrite: true);
                                }
                            }
                        }
                    }
                }
            }
        }

        private static void CopyNetworkAtlasResourcesFiles(string websiteRoot)
        {
            foreach (var locale in LocaleConfiguration.InstalledLocales)
            {
                // Runs once for each installed locale; locales without a matching source folder
                // are skipped inside the overload.
                CopyNetworkAtlasResourcesFiles(locale, websiteRoot);
            }
        }

        public static void CopyResourcesToApollo(string websiteRoot)
        {
            var localization = Path.Combine(OrionConfiguration.InstallPath, "Localization");
            if (!Directory.Exists(localization))
                return;

            // The leading "" entry copies the neutral files: Path.Combine(localization, "") is the
            // Localization folder itself, and the destinations become ui\bin\ and api2\bin\.
            foreach (var path in (new[] { "" }).Concat(LocaleConfiguration.InstalledLocales))
            {
                var locDirectory = Path.Combine(localization, path);
                if (Directory.Exists(locDirectory))
                {
                    string[] files = Directory.GetFiles(locDirectory, "*.dll", SearchOption.TopDirectoryOnly);

                    var destinations = new[] { Path.Combine(websiteRoot, string.Format(@"ui\bin\{0}", path)),
                                           Path.Combine(websiteRoot, string.Format(@"api2\bin\{0}", path))
                    };

                    foreach (var d in destinations)
                    {
                        // Both destination folders are created for each existing source folder,
                        // even one that holds no dll files.
                        if (!Directory.Exists(d))
                            Directory.CreateDirectory(d);
                    }

                    foreach (var file in files)
                    {
                        var fi = new System.IO.FileInfo(file);
                        foreach (var d in destinations)
                        {
                            var destFile = Path.Combine(d, fi.Name);
                            log.DebugFormat("Copying locales from '{0}' to '{1}'.", file, destFile);
                            // Every dll is copied to both destinations, overwriting copies that
                            // are already there.
                            File.Copy(file, destFile, overwrite: true);
                        }
                    }
                }
            }
        }

        private static void CopyNetworkAtlasResourcesFiles(string locale, string websiteRoot)
        {
            // The source is the locale subfolder of OrionConfiguration.NetwokAtlasPath. A missing
            // folder or a missing assembly both return silently.
            var localeRootPath = Path.Combine(OrionConfiguration.NetwokAtlasPath, locale);

            if (!Directory.Exists(localeRootPath))
            {
                return;
            }

            // Searching for one exact file name works as an existence check; FirstOrDefault gives
            // null when the file is absent.
            string resourceAssemblyPath = Directory.GetFiles(localeRootPath, "ValteMex.MapStudio.Strings.resources.dll", SearchOption.TopDirectoryOnly).FirstOrDefault();

            if (String.IsNullOrEmpty(resourceAssemblyPath))
            {
                return;
            }

            // The assembly is copied into bin\<locale> of the given root, the same layout
            // CopyWebLocalizedContent uses.
            var destinationFolder = Path.Combine(websiteRoot, string.Format(@"bin\{0}", locale));

            if (!Directory.Exists(destinationFolder))
            {
                Directory.CreateDirectory(destinationFolder);
            }

            log.DebugFormat("Copying Network Atlas locales from '{0}' to '{1}'.", resourceAssemblyPath, Path.Combine(destinationFolder, "ValteMex.MapStudio.Strings.resources.dll"));
            File.Copy(resourceAssemblyPath, Path.Combine(destinationFolder, "ValteMex.MapStudio.Strings.resources.dll"), overwrite: true);
        }

        public static void ApplyInheritedPermissions(string directory)
        {
            // Applied to the root first, then to every subdirectory and every file at any depth.
            ApplyInheritedPermissionsOnDirectory(directory);
            foreach (string directoryTree in Directory.EnumerateDirectories(directory, "*.*", SearchOption.AllDirectories))
            {
                ApplyInheritedPermissionsOnDirectory(directoryTree);
            }

            foreach (string fileTree in Directory.EnumerateFiles(directory, "*.*", SearchOption.AllDirectories))
            {
                ApplyInheritedPermissionsOnFile(fileTree);
            }
        }

        private static void ApplyInheritedPermissionsOnDirectory(string directoryName)
        {
            var directoryInfo = new DirectoryInfo(directoryName);

            var directorySecurity = directoryInfo.GetAccessControl();

            // Turning protection off lets the folder inherit from its parent. The explicit
            // (non-inherited) rules are then removed, so only inherited permissions remain once
            // the changes are written back.
            directorySecurity.SetAccessRuleProtection(false, false);
            var rules = directorySecurity.GetAccessRules(true, false, typeof(System.Security.Principal.NTAccount));
            foreach (System.Security.AccessControl.FileSystemAccessRule accessRule in rules)
            {
                directorySecurity.RemoveAccessRule(accessRule);
            }

            // Nothing changes on disk until this call writes the modified security descriptor.
            directoryInfo.SetAccessControl(directorySecurity);
        }
        private static void ApplyInheritedPermissionsOnFile(string fileName)
        {
            FileInfo fileInfo = new FileInfo(fileName);

            var fileSecurity = fileInfo.GetAccessControl();

            // Same steps as for directories: enable inheritance, drop explicit rules, then write
            // the descriptor back.
            fileSecurity.SetAccessRuleProtection(false, false);
            var rules = fileSecurity.GetAccessRules(true, false, typeof(System.Security.Principal.NTAccount));
            foreach (System.Security.AccessControl.FileSystemAccessRule accessRule in rules)
            {
                fileSecurity.RemoveAccessRule(accessRule);
            }

            fileInfo.SetAccessControl(fileSecurity);
        }
    }
}
