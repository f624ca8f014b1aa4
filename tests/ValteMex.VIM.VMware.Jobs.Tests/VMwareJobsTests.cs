using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using ValteMex.JobEngine;
using ValteMex.VIM.Common.Enums;
using ValteMex.VIM.Common.Helpers;
using ValteMex.VIM.Common.ManagementActions;
using ValteMex.VIM.Common.Models;
using ValteMex.VIM.Common.Serializer;
using ValteMex.VIM.VMware.Jobs.ActionsManagement;
using Xunit;

namespace ValteMex.VIM.VMware.Jobs.Tests
{
    /// <summary>
    /// Joining the "job engine" collection makes xUnit pass the single shared JobEngineService to
    /// the constructor and keeps these tests from running in parallel with others in that
    /// collection.
    /// </summary>
    [Collection("job engine")]
    public class VMwareJobsTests
    {
        private readonly JobEngineService engine;

        public VMwareJobsTests(JobEngineService engine)
        {
            this.engine = engine;
        }

        [Fact]
        public void ProbeFindsTheVCenterAndTheCredentialThatLogsIn()
        {
            // Credential 7 has a wrong password and 8 the accepted one, so the reachable node
            // should report 8 as passed and 7 as invalid.
            var credentials = new VMwareCredentialSet
            {
                Data = new List<VMwareCredential>
                {
                    new VMwareCredential { CredentialID = 7, Username = "root", Password = "wrong" },
                    new VMwareCredential { CredentialID = 8, Username = "administrator@vsphere.local", Password = "Vmware1!" }
                }
            };
            var description = new VMwareProbeJobDescription
            {
                Timeout = 30000,
                TryLogin = true,
                Nodes = new List<NodeDescription> { new NodeDescription { NodeID = 1, IPAddress = "127.0.0.1" }, new NodeDescription { NodeID = 2, IPAddress = "192.0.2.10" } },
                Services = new List<ServiceURI> { new ServiceURI { Id = 3, URI = "https://{0}/sdk" } }
            };

            // Run blocks until this job completes and returns the raw "VIM.Job.resultInfo" bytes;
            // the credential set is encrypted with the engine's public key first.
            byte[] output = engine.Run(new JobDescription
            {
                TypeName = typeof(VMwareProbeJob).AssemblyQualifiedName,
                JobDetailConfiguration = new Serializer().ToXmlString(description),
                Credential = engine.Protect(credentials)
            });

            // Wrapping the bytes in a VimFinishedJobInfo lets the shared results helper decode
            // them as probe results.
            var result = VMwareJobResultsHelper.GetJobResults<VMwareProbeJobResults>(new VimFinishedJobInfo { Output = output });
            VMwareNodeInfo node = Assert.Single(result.VMwareNodes);
            Assert.Equal(1, node.NodeID);
            Assert.Equal("VMware vCenter Server", node.ProductName);
            Assert.Equal(InfrastructureType.VirtualCenter, node.InfrastructureType);
            Assert.True(node.SuccessfullyLogged);
            Assert.Equal(8L, node.CredentialPassedId);
            Assert.Equal(7L, Assert.Single(node.InvalidCredentials).CredentialID);
            UnsuccessfulProbeInfo unreachable = Assert.Single(result.UnsuccessfulNodes);
            Assert.Equal(2, unreachable.NodeId);
            // Assert.Equal on lists compares order too, so the unreachable node must list the ids
            // as 7 then 8.
            Assert.Equal(new List<long> { 7, 8 }, unreachable.UsedCredentialsIds);
        }

        [Fact]
        public void PowerOnStartsAMachineOfTheInventory()
        {
            // The action's id 21 and the managed object id "vm-21" both name the same machine; the
            // inventory check afterwards proves the change was written back, not just reported.
            VmManagementActionJobResult result = Run(new VMAction(ManagementEnums.ActionName.PowerOn, 21), "vm-21");

            Assert.True(result.JobSucceed, result.FailureMessage);
            Assert.Equal(VirtualMachineStateType.PoweredOn, result.CurrentState);
            Assert.Equal(21, result.VirtualMachineId);
            Assert.Equal("poweredOn", Property("vm-21", "runtime.powerState"));
        }

        [Fact]
        public void PowerOnOfARunningMachineSucceedsWhileResetOfAStoppedOneFails()
        {
            VmManagementActionJobResult powerOn = Run(new VMAction(ManagementEnums.ActionName.PowerOn, 20), "vm-20");
            Assert.True(powerOn.JobSucceed, powerOn.FailureMessage);
            Assert.Equal(VirtualMachineStateType.PoweredOn, powerOn.CurrentState);

            // The shutdown result is not checked here; only the final inventory read confirms that
            // vm-20 ended up poweredOff.
            Run(new VMAction(ManagementEnums.ActionName.ShutdownOrPowerOff, 20), "vm-20");
            VmManagementActionJobResult reset = Run(new VMAction(ManagementEnums.ActionName.Reset, 20), "vm-20");
            // A reset of a powered-off machine is expected to fail with InvalidState and name the
            // current state in its message.
            Assert.False(reset.JobSucceed);
            Assert.Equal(ManagementEnums.FaultType.InvalidState, reset.Fault);
            Assert.Contains("poweredOff", reset.FailureMessage);
            Assert.Equal("poweredOff", Property("vm-20", "runtime.powerState"));
        }

        [Fact]
        public void SettingsChangeReconfiguresTheMachineAndReportsTheNewValues()
        {
            // Each ChangedProperty gives a resource type and two values; the inventory assertions
            // show that the second value is applied: memory becomes "2048" and the CPU count "1".
            var action = new ChangeSettingsAction(21)
            {
                Settings = new List<ChangedProperty<int>>
                {
                    new ChangedProperty<int>(ManagementEnums.ResourceType.Memory, 8192, 2048),
                    new ChangedProperty<int>(ManagementEnums.ResourceType.Processor, 4, 1)
                }
            };

            VmManagementActionJobResult result = Run(action, "vm-21");

            Assert.True(result.JobSucceed, result.FailureMessage);
            Assert.Equal("2048", Property("vm-21", "config.hardware.memoryMB"));
            Assert.Equal("1", Property("vm-21", "config.hardware.numCPU"));
            // Two sprawl entries, matching the two settings changed.
            Assert.Equal(2, result.SprawlData.Length);

            // An empty settings list is refused with this exact message rather than treated as a
            // no-op.
            VmManagementActionJobResult empty = Run(new ChangeSettingsAction(21) { Settings = new List<ChangedProperty<int>>() }, "vm-21");
            Assert.False(empty.JobSucceed);
            Assert.Equal("No resource settings specified", empty.FailureMessage);
        }

        [Fact]
        public void SnapshotsAreTakenAndTheLatestIsDeleted()
        {
            VmManagementActionJobResult taken = Run(new TakeSnapshotAction(20) { SnapshotName = "before patch" }, "vm-20");
            Assert.True(taken.JobSucceed, taken.FailureMessage);
            // The snapshot tree has one root, the new snapshot marked latest, and its only child
            // is the current-state marker.
            SnapshotEntity snapshot = Assert.Single(taken.Data);
            Assert.Equal("before patch", snapshot.Name);
            Assert.True(snapshot.IsLatest);
            Assert.True(Assert.Single(snapshot.Children).IsCurrentState);

            VmManagementActionJobResult deleted = Run(new DeleteSnapshotAction(20) { DeleteType = ManagementEnums.DeleteSnapshotType.Latest }, "vm-20");
            Assert.True(deleted.JobSucceed, deleted.FailureMessage);
            Assert.Null(deleted.Data);

            // With the only snapshot gone, a second Latest delete is expected to fail.
            VmManagementActionJobResult none = Run(new DeleteSnapshotAction(20) { DeleteType = ManagementEnums.DeleteSnapshotType.Latest }, "vm-20");
            Assert.False(none.JobSucceed);
        }

        [Fact]
        public void UnregisterRemovesAMachineThatDeleteLeavesWhileItRuns()
        {
            // A running copy of db01 of its own, vm-30.
            XDocument inventory = XDocument.Load(engine.Inventory);
            // XElement's copy constructor makes a deep copy of the vm-21 object, so edits to vm30
            // leave vm-21 untouched.
            XElement db01 = inventory.Descendants("object").Single(o => (string)o.Attribute("id") == "vm-21");
            var vm30 = new XElement(db01);
            vm30.SetAttributeValue("id", "vm-30");
            // The copy gets its own config.uuid, and the delete call below passes the same value
            // as the action's Uuid.
            vm30.Elements("property").Single(p => (string)p.Attribute("name") == "config.uuid").Value = "42135f9c-67a1-4ae5-8f58-1d2b3c4d5e30";
            // Forcing the copy to poweredOn means the delete meets a running machine.
            vm30.Elements("property").Single(p => (string)p.Attribute("name") == "runtime.powerState").Value = "poweredOn";
            db01.AddAfterSelf(vm30);
            inventory.Save(engine.Inventory);

            // Deleting a running machine fails without a redirect to the host and leaves its power
            // state unchanged.
            VmManagementActionJobResult delete = Run(new VMAction(ManagementEnums.ActionName.DeleteVM, 30), "vm-30", new Guid("42135f9c-67a1-4ae5-8f58-1d2b3c4d5e30"));
            Assert.False(delete.JobSucceed);
            Assert.False(delete.NeedRedirectToHost);
            Assert.Equal("poweredOn", Property("vm-30", "runtime.powerState"));

            // Unregister of the same running machine succeeds and removes its object from the
            // inventory file.
            VmManagementActionJobResult unregister = Run(new VMAction(ManagementEnums.ActionName.UnregisterVM, 30), "vm-30");
            Assert.True(unregister.JobSucceed, unregister.FailureMessage);
            Assert.DoesNotContain(XDocument.Load(engine.Inventory).Descendants("object"), o => (string)o.Attribute("id") == "vm-30");
        }

        [Fact]
        public void AWrongPasswordFailsTheActionWithTheLoginError()
        {
            VmManagementActionJobResult result = Run(new VMAction(ManagementEnums.ActionName.Suspend, 21), "vm-21", password: "wrong");

            Assert.False(result.JobSucceed);
            // The exact message includes the target address, so a change to TargetIp in Run
            // changes it too.
            Assert.Equal("VMware management action on 127.0.0.1 failed: The session is not authenticated.", result.FailureMessage);
        }

        /// <summary>
        /// By default the correct password is used and no uuid is set; callers override only what a
        /// case needs.
        /// </summary>
        private VmManagementActionJobResult Run(VMAction action, string vm, Guid uuid = default(Guid), string password = "Vmware1!")
        {
            var description = new ManagementVMJobDescription
            {
                TargetIp = "127.0.0.1",
                ServiceURI = "https://{0}/sdk",
                APITimeout = 30000,
                HostManagedObjectId = "host-10",
                VmManagedObjectId = vm,
                Uuid = uuid,
                ManagedObjectType = ManagementEnums.ManagedObjectType.VirtualMachine,
                Action = action
            };
            var configuration = new StringWriter();
            // Serializing through ManagementJobDescriptionBase makes XmlSerializer write the base
            // root with an xsi:type that names the concrete description, the same base-typed form
            // used to read results back.
            new XmlSerializer(typeof(ManagementJobDescriptionBase)).Serialize(configuration, description);

            // Credential id 8 with the accepted user matches the credential that passes in the
            // probe test.
            byte[] output = engine.Run(new JobDescription
            {
                TypeName = typeof(VMwareJob).AssemblyQualifiedName,
                JobDetailConfiguration = configuration.ToString(),
                Credential = engine.Protect(new VMwareCredential { CredentialID = 8, Username = "administrator@vsphere.local", Password = password })
            });
            // The cast throws InvalidCastException if the stream holds a result type other than
            // VmManagementActionJobResult.
            return (VmManagementActionJobResult)new XmlSerializer(typeof(ManagementActionJobResult)).Deserialize(new MemoryStream(output));
        }

        /// <summary>
        /// Reloads the file on every call so it sees what the last job wrote; Single throws if the
        /// object or property is missing or appears twice.
        /// </summary>
        private string Property(string id, string name)
        {
            return XDocument.Load(engine.Inventory).Descendants("object").Single(o => (string)o.Attribute("id") == id)
                .Elements("property").Single(p => (string)p.Attribute("name") == name).Value;
        }
    }
}
