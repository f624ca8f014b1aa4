using System.IO;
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
            VmManagementActionJobResult powerOn = Run(ManagementEnums.ActionName.PowerOn, Db01);
            Assert.True(powerOn.JobSucceed, powerOn.FailureMessage);

            VmManagementActionJobResult suspend = Run(ManagementEnums.ActionName.Suspend, Db01);
            Assert.False(suspend.JobSucceed);
            Assert.Equal("The virtual machine is in an invalid state for this operation.", suspend.FailureMessage);

            VmManagementActionJobResult missing = Run(ManagementEnums.ActionName.PowerOn, "5B1C6F2E-0D3A-4C1B-9E27-1A2B3C4D5E99");
            Assert.False(missing.JobSucceed);
        }

        [Fact]
        public void SnapshotsGoThroughTheSnapshotService()
        {
            VmManagementActionJobResult taken = Run(new TakeSnapshotAction(30) { SnapshotName = "before patch" }, Web01);
            Assert.True(taken.JobSucceed, taken.FailureMessage);
            SnapshotEntity snapshot = Assert.Single(taken.Data);
            Assert.True(snapshot.IsLatest);
            Assert.True(Assert.Single(snapshot.Children).IsCurrentState);

            VmManagementActionJobResult deleted = Run(new DeleteSnapshotAction(30) { DeleteType = ManagementEnums.DeleteSnapshotType.Latest }, Web01);
            Assert.True(deleted.JobSucceed, deleted.FailureMessage);
        }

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
            new XmlSerializer(typeof(ManagementJobDescriptionBase)).Serialize(configuration, description);

            byte[] output = engine.Run(new JobDescription
            {
                TypeName = typeof(HyperVJob).AssemblyQualifiedName,
                JobDetailConfiguration = configuration.ToString(),
                Credential = engine.Protect(new UserNamePasswordCredential { UserName = @"HV-HOST01\Administrator", Password = "secret" })
            });
            return (VmManagementActionJobResult)new XmlSerializer(typeof(ManagementActionJobResult)).Deserialize(new MemoryStream(output));
        }
    }
}
