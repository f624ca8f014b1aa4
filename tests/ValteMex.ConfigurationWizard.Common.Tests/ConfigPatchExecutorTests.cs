/*
 * Checks that ConfigPatchExecutor finds IConfigPatch implementations in loaded assemblies and runs
 * them against a host. ServicePortPatch in this assembly is the patch it should find, and a
 * minimal Host supplies only an application folder. One test gives the folder a config file and
 * reads the patched value back. The other shows that a null host, or a patch that throws, stops
 * the run with an exception.
 */
using System;
using System.IO;
using System.Xml.Linq;
using Xunit;

namespace ValteMex.ConfigurationWizard.Common.Tests
{
    /// <summary>
    /// A patch as a module ships one: sets the service port in the application's config file.
    /// </summary>
    public class ServicePortPatch : IConfigPatch
    {
        public string DisplayName
        {
            get { return "Service port"; }
        }

        /// <summary>
        /// Loads Orion.config from the host's application folder, appends an add element for
        /// ServicePort to appSettings and saves the file; a missing file makes XDocument.Load
        /// throw, and a missing appSettings element makes the Add call throw.
        /// </summary>
        public void Execute(IOrionConfigHost host)
        {
            string file = Path.Combine(host.Info.ApplicationPath, "Orion.config");
            XDocument config = XDocument.Load(file);
            config.Root.Element("appSettings").Add(new XElement("add", new XAttribute("key", "ServicePort"), new XAttribute("value", "17777")));
            config.Save(file);
        }
    }

    public class ConfigPatchExecutorTests
    {
        /// <summary>
        /// Info returns the host itself, so a patch that reads host.Info.ApplicationPath gets the
        /// folder passed in; every other info property is null, which suits only patches that need
        /// nothing more.
        /// </summary>
        private class Host : IOrionConfigHost, IHostInfo
        {
            public Host(string applicationPath) { ApplicationPath = applicationPath; }
            public IHostInfo Info { get { return this; } }
            public OrionConfigPluginList Plugins { get; } = new OrionConfigPluginList();
            public string ApplicationPath { get; }
            public IDatabaseInfo Database { get { return null; } }
            public IServicesInfo Services { get { return null; } }
            public IWebsiteInfo Website { get { return null; } }
            public IPermissionInfo Permissions { get { return null; } }
            public IHighAvailabilityInfo HighAvailability { get { return null; } }
            public ISummaryInfo Summary { get { return null; } }
            public bool ReconfigureDatabase { get; set; }
            public bool ReconfigureWebsite { get; set; }
            public bool ReconfigureServices { get; set; }
            public bool ReconfigurePermissions { get; set; }
            public bool IsFailureInfoEmpty { get { return true; } }
            public bool IsFailureInfoEmptyExcludeNonCriticalPermissions { get { return true; } }
            public string GetCriticalPermissionsResultText() { return string.Empty; }
        }

        [Fact]
        public void ExecutePatches_RunsThePatchesOfTheLoadedAssembliesOnTheHost()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // The config starts with an empty appSettings, so the first add element read below
                // is the one the patch wrote.
                File.WriteAllText(Path.Combine(folder, "Orion.config"), "<configuration><appSettings /></configuration>");

                // The patch is not passed in; the executor has to discover ServicePortPatch on its
                // own.
                new ConfigPatchExecutor().ExecutePatches(new Host(folder));

                var setting = XDocument.Load(Path.Combine(folder, "Orion.config")).Root.Element("appSettings").Element("add");
                Assert.Equal("17777", (string)setting.Attribute("value"));
            }
            finally
            {
                // The recursive delete removes the folder together with the patched config.
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ExecutePatches_AFailingPatchStopsTheRun()
        {
            Assert.Throws<ArgumentNullException>(() => new ConfigPatchExecutor().ExecutePatches(null));
            // No config file in the folder: the patch's own failure reaches the caller.
            Assert.ThrowsAny<IOException>(() => new ConfigPatchExecutor().ExecutePatches(new Host(Path.GetTempPath() + Guid.NewGuid().ToString("N"))));
        }
    }
}
