/*
 * Sends Hyper-V management actions through the shared job engine and checks both the job result
 * and the host's data afterwards. Each action is wrapped in a management job description for the
 * loopback address and XML-serialized through the base description type. It runs as a HyperVJob
 * with a protected host credential, and the output is read through the base result type before the
 * cast. Instances reloads the host file from the fixture's path after the job, so assertions see
 * what the action changed. The file is shared by the collection, so those changes remain for tests
 * that run later.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using ValteMex.JobEngine;
using ValteMex.JobEngine.Security;
using ValteMex.VIM.Common.Enums;
using ValteMex.VIM.Common.ManagementActions;
using ValteMex.VIM.Common.Models;
using ValteMex.VIM.VMware.Jobs.ActionsManagement;
using Xunit;

namespace ValteMex.VIM.VMware.Jobs.Tests
{
    /// <summary>
    /// Hyper-V actions against the host of hyperv-host.xml (Windows Server 2019, so the v2 namespace).
    /// </summary>
    [Collection("job engine")]
    public class HyperVJobTests
    {
        /// <summary>
        /// The Name values of the two machines in the host file, which the jobs use as
        /// VmManagedObjectId.
        /// </summary>
        private const string Web01 = "5B1C6F2E-0D3A-4C1B-9E27-1A2B3C4D5E01";
        private const string Db01 = "5B1C6F2E-0D3A-4C1B-9E27-1A2B3C4D5E02";

        private readonly JobEngineService engine;

        public HyperVJobTests(JobEngineService engine)
        {
            this.engine = engine;
        }

        [Fact]
        public void PowerOnRunsAsAWmiJobOfTheHost()
        {
            VmManagementActionJobResult result = Run(ManagementEnums.ActionName.PowerOn, Web01);

            Assert.True(result.JobSucceed, result.FailureMessage);
            Assert.Equal(VirtualMachineStateType.PoweredOn, result.CurrentState);
        }

        [Fact]
        public void InvalidStateCountsAsDoneOnlyWhenTheMachineIsAlreadyThere()
        {
            // PowerOn on db01 succeeds, while Suspend on the same machine fails with the
            // invalid-state text as FailureMessage. An id no machine has also fails.
            VmManagementActionJobResult powerOn = Run(ManagementEnums.ActionName.PowerOn, Db01);
            Assert.True(powerOn.JobSucceed, powerOn.FailureMessage);

            VmManagementActionJobResult suspend = Run(ManagementEnums.ActionName.Suspend, Db01);
            Assert.False(suspend.JobSucceed);
            Assert.Equal("The virtual machine is in an invalid state for this operation.", suspend.FailureMessage);

            VmManagementActionJobResult missing = Run(ManagementEnums.ActionName.PowerOn, "5B1C6F2E-0D3A-4C1B-9E27-1A2B3C4D5E99");
            Assert.False(missing.JobSucceed);
        }

        [Fact]
        public void SnapshotStateAndSettingsChangesTakeEffectOnTheHost()
        {
            // The returned tree has one root whose only child is the new snapshot, marked latest,
            // with the current state as its only child. The host file then has a settings instance
            // named after the snapshot.
            VmManagementActionJobResult taken = Run(new TakeSnapshotAction(30) { SnapshotName = "vc-snap" }, Web01);
            Assert.True(taken.JobSucceed, taken.FailureMessage);
            SnapshotEntity snapshot = Assert.Single(Assert.Single(taken.Data).Children);
            Assert.Equal("vc-snap", snapshot.Name);
            Assert.True(snapshot.IsLatest);
            Assert.True(Assert.Single(snapshot.Children).IsCurrentState);
            Assert.Contains(Instances("Msvm_VirtualSystemSettingData"), s => Property(s, "ElementName") == "vc-snap");

            // Deleting the latest snapshot leaves the current state as the root's only child and
            // removes that settings instance from the file.
            VmManagementActionJobResult deleted = Run(new DeleteSnapshotAction(30) { DeleteType = ManagementEnums.DeleteSnapshotType.Latest }, Web01);
            Assert.True(deleted.JobSucceed, deleted.FailureMessage);
            Assert.True(Assert.Single(Assert.Single(deleted.Data).Children).IsCurrentState);
            Assert.DoesNotContain(Instances("Msvm_VirtualSystemSettingData"), s => Property(s, "ElementName") == "vc-snap");

            Assert.True(Run(ManagementEnums.ActionName.Pause, Web01).JobSucceed);
            // The pause is checked in the host file itself, through web01's EnabledState, not
            // through the job result.
            Assert.Equal("9", Property(Instances("Msvm_ComputerSystem").Single(s => Property(s, "Name") == Web01), "EnabledState"));

            // Memory goes from 2048 to 4096, and the host file's single memory settings instance
            // must then read 4096; a second such instance would fail Single.
            var settings = new ChangeSettingsAction(30) { Settings = { new ChangedProperty<int>(ManagementEnums.ResourceType.Memory, 2048, 4096) } };
            Assert.True(Run(settings, Web01).JobSucceed);
            Assert.Equal("4096", Property(Instances("Msvm_MemorySettingData").Single(), "VirtualQuantity"));
        }

        /// <summary>
        /// A plain action becomes a VMAction with the same 30 that the other actions in this class
        /// pass.
        /// </summary>
        private VmManagementActionJobResult Run(ManagementEnums.ActionName action, string vm)
        {
            return Run(new VMAction(action, 30), vm);
        }

        private VmManagementActionJobResult Run(VMAction action, string vm)
        {
            var description = new ManagementVMJobDescription
            {
                TargetIp = "127.0.0.1",
                VmManagedObjectId = vm,
                ManagedObjectType = ManagementEnums.ManagedObjectType.VirtualMachine,
                Action = action
            };
            var configuration = new StringWriter();
            // The description is serialized through its base type, and the output is read through
            // the base result type before the cast, so a result of another type fails the cast.
            new XmlSerializer(typeof(ManagementJobDescriptionBase)).Serialize(configuration, description);

            byte[] output = engine.Run(new JobDescription
            {
                TypeName = typeof(HyperVJob).AssemblyQualifiedName,
                JobDetailConfiguration = configuration.ToString(),
                Credential = engine.Protect(new UserNamePasswordCredential { UserName = @"HV-HOST01\Administrator", Password = "secret" })
            });
            return (VmManagementActionJobResult)new XmlSerializer(typeof(ManagementActionJobResult)).Deserialize(new MemoryStream(output));
        }

        private IEnumerable<XElement> Instances(string className)
        {
            // Loads the file again on every call, so it shows the host's data as the last job left
            // it.
            return XDocument.Load(engine.HyperVHost).Descendants("instance").Where(i => (string)i.Attribute("class") == className);
        }

        private static string Property(XElement instance, string name)
        {
            // Single throws when the instance has no property of that name, or more than one.
            return instance.Elements("property").Single(p => (string)p.Attribute("name") == name).Value;
        }
    }
}
