/*
 * Builds a discovery job whose core plug-in targets only the loopback address, adds the VIM and
 * Hyper-V plug-in descriptions each test asks for, and runs it through DiscoveryJobHost. Each test
 * then checks the typed plug-in results. The static constructor runs once, before the first test.
 * It copies the VMware inventory file to a temp file with a unique name and sets
 * VIM25API_INVENTORY to that copy, so whatever reads the variable uses the copy and not the file
 * in the build output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ValteMex.Orion.Core.DiscoveryPlugin;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Core.SharedCredentials.Credentials;
using ValteMex.Orion.Discovery.Job;
using ValteMex.VIM.Common.Discovery;
using Xunit;

namespace ValteMex.VIM.DiscoveryPlugin.Tests
{
    /// <summary>
    /// The discovery job runs with the plug-ins installed beside it (Discovery\Plugins: Core, VIM, HyperV) on
    /// 127.0.0.1, which the VMware stand-in answers as a vCenter and the WMI stand-in as a Hyper-V host.
    /// </summary>
    public class DiscoveryJobTests
    {
        static DiscoveryJobTests()
        {
            string inventory = Path.Combine(Path.GetTempPath(), "vim-discovery-tests-" + Guid.NewGuid().ToString("N") + ".xml");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vmware-inventory.xml"), inventory);
            Environment.SetEnvironmentVariable("VIM25API_INVENTORY", inventory);
        }

        [Fact]
        public void TheJobFindsTheVCenterAndTheHyperVHost()
        {
            // Both plug-ins run in the same job, so each one's node can be matched against the
            // same core node ID.
            DiscoveryResultBase result = Discover(VimJobDescription("Vmware1!"), new HyperVDiscoveryPluginJobDescription { PreferredPollingMethod = PreferredPollingMethod.WMI });

            var core = result.GetPluginResultOfType<CoreDiscoveryPluginResult>();
            var node = core.DiscoveredNodes.Single(n => n.IP.ToString() == "127.0.0.1");
            var vCenter = Assert.Single(result.GetPluginResultOfType<VimDiscoveryPluginResult>().Nodes);
            Assert.Equal(node.NodeID, vCenter.NodeId);
            // The endpoint answers as a vCenter, not as a standalone ESX host.
            Assert.Equal(false, vCenter.IsVMWareEsx);
            Assert.Equal("VMware vCenter Server", vCenter.ProductName);
            // 7 and 4 are the Ids that VimJobDescription gives the credential and the service URI,
            // so the result names the login and the endpoint that were accepted.
            Assert.Equal(7, vCenter.CredentialId);
            Assert.Equal(4, vCenter.ServiceUriId);
            var hyperV = Assert.Single(result.GetPluginResultOfType<HyperVDiscoveryPluginResult>().Nodes);
            Assert.Equal(node.NodeID, hyperV.NodeId);
        }

        [Fact]
        public void VMwareDetectionKeepsOnlyAcceptedLoginsAndHonoursTheSwitch()
        {
            var vim = VimJobDescription("wrong");

            DiscoveryResultBase result = Discover(vim);

            // The service answers without a login, so the vCenter is found, but with no credential to poll it.
            var vCenter = Assert.Single(result.GetPluginResultOfType<VimDiscoveryPluginResult>().Nodes);
            Assert.Null(vCenter.CredentialId);
            // After ProcessDiscoveryResult, the core node with the vCenter's NodeId carries the
            // product name as its MachineType, which is what the next assertion reads.
            new VimDiscoveryPlugin().ProcessDiscoveryResult(result);
            var node = result.GetPluginResultOfType<CoreDiscoveryPluginResult>().DiscoveredNodes.Single(n => n.NodeID == vCenter.NodeId);
            Assert.Equal("VMware vCenter Server", node.MachineType);

            vim = VimJobDescription("Vmware1!");
            // With the switch off, no VIM node is reported even though the login would be
            // accepted.
            vim.IsDiscoveryForVimEnabled = false;
            Assert.Empty(Discover(vim).GetPluginResultOfType<VimDiscoveryPluginResult>().Nodes);
        }

        /// <summary>
        /// One service URI with Id 4 and one credential with Id 7. Only the password differs
        /// between callers, which decides whether the credential is kept in the result.
        /// </summary>
        private static VimDiscoveryPluginJobDescription VimJobDescription(string password)
        {
            var vim = new VimDiscoveryPluginJobDescription
            {
                IsDiscoveryForVimEnabled = true,
                ProbeTimeout = 30000,
                WebServiceURIs = new List<VimServiceUri> { new VimServiceUri { Id = 4, Uri = "https://{0}/sdk" } }
            };
            vim.SelectedVmWareCredentials.Add(new VimCredentials { Id = 7, Login = "administrator@vsphere.local", Password = password });
            return vim;
        }

        /// <summary>
        /// Every run shares the same core description: one bulk-list target, WMI preferred and one
        /// username/password credential with ID 2. The plug-in descriptions passed in are added
        /// after the core one, so an empty call runs the core plug-in alone.
        /// </summary>
        private static DiscoveryResultBase Discover(params DiscoveryPluginJobDescriptionBase[] plugins)
        {
            var profile = new CoreDiscoveryPluginConfiguration { PreferredPollingMethod = PreferredPollingMethod.WMI };
            profile.BulkList.Add("127.0.0.1");
            // The profile's bulk list is expanded into network targets before it goes into the
            // core description.
            var core = new CoreDiscoveryPluginJobDescription { Targets = NetworkHelper.EnumerateNetworkTargets(profile) };
            core.Credentials.Add(new UsernamePasswordCredential("Administrator", "secret") { ID = 2, Name = "wmi" });
            var description = new OrionDiscoveryJobDescription
            {
                EngineId = 1,
                ProfileId = 3,
                IcmpTimeout = TimeSpan.FromSeconds(1),
                PreferredPollingMethod = PreferredPollingMethod.WMI
            };
            description.PluginJobDescriptions.Add(core);
            foreach (var plugin in plugins)
                description.PluginJobDescriptions.Add(plugin);

            return new DiscoveryJobHost(description).Run();
        }
    }
}
