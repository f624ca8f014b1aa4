/*
 * Runs the VMware poller through the poller factory with vCenter settings on the loopback address.
 * It checks the inventory and counters returned, or the failure reported for a rejected login. The
 * static constructor runs once, before the first test. It copies the VMware inventory file to a
 * temp file with a unique name and sets VIM25API_INVENTORY to it, so the tests never use the file
 * in the build output.
 */
using System;
using System.IO;
using System.Linq;
using ValteMex.Orion.Core.SharedCredentials.Credentials;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.VIM.Common.Models;
using ValteMex.VIM.Pollers.VMware;
using ValteMex.VIM.Pollers.VMware.Results;
using ValteMex.VIM.Pollers.VMware.Settings;
using Xunit;

namespace ValteMex.VIM.Pollers.Tests
{
    /// <summary>
    /// The VMware poller, created by its poller type as the collector does, against the VMware stand-in's sample
    /// inventory (a vCenter with one cluster, one ESX host, two virtual machines and a datastore).
    /// </summary>
    public class VMwarePollerTests
    {
        static VMwarePollerTests()
        {
            string inventory = Path.Combine(Path.GetTempPath(), "vim-pollers-tests-" + Guid.NewGuid().ToString("N") + ".xml");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vmware-inventory.xml"), inventory);
            Environment.SetEnvironmentVariable("VIM25API_INVENTORY", inventory);
        }

        [Fact]
        public void PollGivesTheInventoryWithItsCounters()
        {
            var result = (VMwarePollerResult)Poll("Vmware1!");

            Assert.Equal(ResultState.Success, result.Outcome);
            Assert.Equal("Cluster1", Assert.Single(result.Clusters).Name);
            var host = Assert.Single(result.HostSystems);
            Assert.Equal("esx1.lab.local", host.HostName);
            // The host's CPU load is checked as both average and maximum.
            Assert.Equal(22.5, host.CpuLoad.Avg);
            Assert.Equal(24, host.CpuLoad.Max);
            // Names are sorted before comparing, so the order the poller returns them in does not
            // matter.
            Assert.Equal(new[] { "db01", "web01" }, result.VirtualMachines.Select(vm => vm.Name).OrderBy(n => n).ToArray());
            Assert.Equal("ds:///vmfs/volumes/5a1b2c3d-00000001/", result.VirtualMachines.Single(vm => vm.Name == "web01").DatastoreIdentifier);
        }

        [Fact]
        public void AWrongPasswordIsReportedAsBadCredentials()
        {
            var result = (VMwarePollerResult)Poll("wrong");

            Assert.Equal(ResultState.Failed, result.Outcome);
            Assert.Equal(VMwareJobState.BadCredentials, result.JobState);
            // Only the start of the message is fixed; anything after it may vary.
            Assert.StartsWith("Error while connecting", result.JobErrorMessage);
        }

        /// <summary>
        /// Builds settings for node 1 on the loopback address with a service URI template, the
        /// VirtualCenter type and a 60-second API timeout. It polls without global or node
        /// settings; only the password differs between the tests.
        /// </summary>
        private static PollerResultBase Poll(string password)
        {
            var settings = new VMwarePollerSettings
            {
                NodeId = 1,
                Address = "127.0.0.1",
                Service = new ServiceURI { URI = "https://{0}/sdk" },
                InfrastructureType = InfrastructureType.VirtualCenter,
                PollingTask = new PollingTask { NodeID = 1, APITimeoutSec = 60 }
            };
            IPoller poller = PollerFactory.GetInstance().CreatePoller("N.VMware.VMwareService.Generic");
            return poller.DoPoll(null, null, settings, new UsernamePasswordCredential("administrator@vsphere.local", password));
        }
    }
}
