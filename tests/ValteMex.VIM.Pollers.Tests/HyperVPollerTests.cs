/*
 * Checks host, virtual machine and address data read over WMI. The poller is created through the
 * poller factory and the inventory class directly, and both point at the loopback address with one
 * domain credential. Both tests share the static node settings and credential.
 */
using System.Linq;
using System.Net;
using ValteMex.Orion.Core.SharedCredentials.Credentials;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.WMI;
using ValteMex.VIM.Common;
using ValteMex.VIM.Common.Models;
using ValteMex.VIM.Pollers.HyperV.Results;
using ValteMex.VIM.Pollers.HyperV.Settings;
using ValteMex.VIM.Pollers.HyperV.WMI;
using Xunit;

namespace ValteMex.VIM.Pollers.Tests
{
    /// <summary>
    /// The Hyper-V poller and inventory over WMI, answered by the WMI stand-in's sample host (wmi-host.xml beside the
    /// tests): a Windows Server 2019 host with the Hyper-V role, running web01, with db01 off.
    /// </summary>
    public class HyperVPollerTests
    {
        private static readonly WmiSettings Node = new WmiSettings { TargetIP = IPAddress.Loopback };
        private static readonly UsernamePasswordCredential Credential = new UsernamePasswordCredential(@"EXAMPLE\monitor", "secret");

        [Fact]
        public void PollGivesTheHostAndItsVirtualMachines()
        {
            IPoller poller = PollerFactory.GetInstance().CreatePoller("N.HyperV.WMI.Generic");
            // Empty WMI global settings and NodeId 1 are enough for the poll; VmCount counts both
            // machines, VmRunningCount only web01.
            var result = (HyperVPollerResult)poller.DoPoll(new WmiGlobalSettings(), Node, new HyperVPollerSettings { NodeId = 1 }, Credential);

            Assert.Equal(ResultState.Success, result.Outcome);
            Assert.Equal("win-host01", result.HyperVHost.HostName);
            Assert.Equal(VimManagedStatus.Up, result.HyperVHost.ManagedStatus);
            Assert.Equal(2, result.HyperVHost.VmCount);
            Assert.Equal(1, result.HyperVHost.VmRunningCount);
            var web = result.VirtualMachines.Single(vm => vm.Name == "web01");
            Assert.Equal(VirtualMachineStateType.PoweredOn, web.PowerState.StateType);
            Assert.Equal("127.0.0.21", web.IPAddress);
            Assert.Equal("web01.lab.local", web.GuestDnsName);
            Assert.Equal(new[] { "00155D010A21" }, web.MACAddresses.ToArray());
            // These usage averages are the ones the sample host's data gives web01.
            Assert.Equal(25, web.CpuUsage.Avg);
            Assert.Equal(70, web.MemoryUsage.Avg);
            Assert.Equal(200, web.NetworkUsageRate.Avg);
            var db = result.VirtualMachines.Single(vm => vm.Name == "db01");
            Assert.Equal(VirtualMachineStateType.PoweredOff, db.PowerState.StateType);
            // For the machine that is off, configured memory comes back null, not zero.
            Assert.Null(db.MemoryConfigured);
        }

        [Fact]
        public void InventoryGivesTheAddressesOfTheVirtualMachines()
        {
            var inventory = new HyperVPollerGeneric();
            // The addresses are compared as an ordered array: web01's IPv4 address first, then an
            // IPv6 address.
            var result = (HyperVInventoryResult)inventory.DoInventory(new WmiGlobalSettings(), Node, new HyperVInventorySettings(), Credential);

            Assert.True(result.IsSupported);
            Assert.Equal(new[] { "127.0.0.21", "fe80::215:5dff:fe01:a21" }, result.IpAdresses.ToArray());
            // The support check uses the same settings and credential as the inventory call.
            Assert.True(inventory.IsHyperVSupported(new WmiGlobalSettings(), Node, Credential));
        }
    }
}
