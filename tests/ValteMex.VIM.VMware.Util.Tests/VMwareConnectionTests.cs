using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ValteMex.VIM.Common.Models;
using ValteMex.VIM.Common.VMWareAPI;
using ValteMex.VIM.Contract;
using ValteMex.VIM.VMware.Util;
using ValteMex.VIM.VMware.Util.VMwareEntities;
using ValteMex.VIM.VMware.Util.VMwareService;
using Vim25Api;
using AboutInfo = ValteMex.VIM.Common.Models.AboutInfo;
using Xunit;

namespace ValteMex.VIM.VMware.Util.Tests
{
    public class VMwareConnectionTests
    {
        /// <summary>
        /// Both tests connect to this one SDK URL.
        /// </summary>
        private const string Url = "https://127.0.0.1/sdk";

        static VMwareConnectionTests()
        {
            // A fresh GUID in "N" form keeps each run's copy under a distinct name in the temp
            // folder.
            string inventory = Path.Combine(Path.GetTempPath(), "vim-util-tests-" + Guid.NewGuid().ToString("N") + ".xml");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vmware-inventory.xml"), inventory);
            Environment.SetEnvironmentVariable("VIM25API_INVENTORY", inventory);
        }

        [Fact]
        public void ConnectReadsTheProductAndRefusesAWrongPassword()
        {
            // ParseServiceContent reads the product details from the open session, so it has to
            // come between Connect and Disconnect.
            var connection = new VMwareVim25Connection("ServiceInstance");
            connection.Connect(30000, Url, "administrator@vsphere.local", "Vmware1!");
            AboutInfo about = connection.ParseServiceContent();
            connection.Disconnect();

            Assert.Equal(InfrastructureType.VirtualCenter, about.InfrastuctureType);
            Assert.Equal("6.5.0", about.ProductVersion);
            Assert.Contains(VmwareServiceVersion.Vim25, VmwareVersionUtil.GetSupportedVersions(Url));
            // A wrong password makes Connect throw VmwareLoginFailedException instead of
            // returning.
            Assert.Throws<VmwareLoginFailedException>(() => new VMwareVim25Connection("ServiceInstance").Connect(30000, Url, "administrator@vsphere.local", "wrong"));
        }

        [Fact]
        public void HostsAndMachinesAreMappedOntoTheEntities()
        {
            var connection = new VMwareVim25Connection("ServiceInstance");
            connection.Connect(30000, Url, "administrator@vsphere.local", "Vmware1!");
            var util = new VmwareVim25ServiceUtil(connection);
            // Each row starts with a description's class name followed by its property names for
            // the Newer API version, one row for hosts and one for machines.
            string[][] typeInfo = new[] { typeof(VMwHostSystem), typeof(VMwVirtualMachine) }
                .Select(t => new VMwareClassDescription(t, VmwareApiVersion.Newer))
                .Select(d => new[] { d.ClassName }.Concat(d.Properties).ToArray())
                .ToArray();
            ObjectContent[] contents = util.GetContentsRecursively(null, null, typeInfo, true);
            connection.Disconnect();

            // Grouping by managed object type gives the type-keyed dictionary that
            // ProceedVMwObject reads; every object gets one fixed cpu.usage.average counter with
            // an Avg of 15, which host.CpuLoad.Avg reports below.
            var objects = contents.GroupBy(c => c.obj.type).ToDictionary(g => g.Key, g => g.Select(c => new VMwareObject
            {
                ClassName = c.obj.type,
                Value = c.obj.Value,
                Properties = c.propSet.Select(p => new VMwarePropertyValue { Property = p.name, Value = p.val }).ToList(),
                PerformanceCounterValues = new List<VMwarePerformanceCounterValue>
                {
                    new VMwarePerformanceCounterValue { CounterName = "cpu.usage.average", InstanceName = "", Min = 12, Max = 18, Avg = 15, Value = 15 }
                }
            }).ToList());
            var hosts = new List<VMwHostSystem>();
            var machines = new List<VMwVirtualMachine>();
            // Each call fills its list from the dictionary entry for the named type.
            VMwareResultHelper.ProceedVMwObject("HostSystem", objects, hosts);
            VMwareResultHelper.ProceedVMwObject("VirtualMachine", objects, machines);

            VMwHostSystem host = Assert.Single(hosts);
            Assert.Equal("host-10", host.ObjectID);
            Assert.Equal(16, host.CpuCoreCount);
            // 68719476736 bytes is 64 × 1024³, that is 64 GiB.
            Assert.Equal(68719476736L, host.MemorySize);
            Assert.Equal(HostSystemPowerState.poweredOn, host.PowerState);
            Assert.Equal("domain-c7", host.Parent.Value);
            Assert.Equal("127.0.0.1", host.Vnic[0].spec.ip.ipAddress);
            // The second adapter must come back as the iSCSI subtype, so polymorphic API types
            // survive the mapping.
            Assert.IsType<HostInternetScsiHba>(host.HostBusAdapters[1]);
            Assert.Equal(15, host.CpuLoad.Avg);

            VMwVirtualMachine web = machines.Single(m => m.Name == "web01");
            Assert.Equal(VirtualMachinePowerState.poweredOn, web.PowerState);
            Assert.Equal(4096, web.MemorySizeMB);
            Assert.Equal("host-10", web.Host.Value);
            Assert.Equal("127.0.0.20", web.NetworkInfo[0].ipAddress[0]);
            // The first device must be an Ethernet card before its MAC address can be read.
            Assert.Equal("00:50:56:a1:00:20", Assert.IsType<VirtualEthernetCard>(web.Devices[0]).macAddress);
            Assert.Equal(VirtualMachinePowerState.poweredOff, machines.Single(m => m.Name == "db01").PowerState);
        }
    }
}
