/*
 * Creates the bootstrapper application through its factory on an in-memory BurnEngine preloaded
 * with bundle variables, then calls view models and engine callbacks directly and checks the
 * resulting state, variables and engine log. The constructor must set the variables before Create,
 * build the Command by reflection, and set the static Model before any test builds its
 * MainViewModel.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Xunit;

namespace ValteMex.NTM.BootstrapperBA.Tests
{
    /// <summary>
    /// The bootstrapper application as the engine's host creates it, with the model that its Run sets up before any
    /// window (Run itself shows the WPF window, which cannot open here), driven through the engine's callbacks.
    /// </summary>
    public class BootstrapperBaTests
    {
        private readonly BurnEngine engine = new BurnEngine();
        private readonly BootstrapperBa bootstrapper;

        public BootstrapperBaTests()
        {
            engine.Strings["WixBundleName"] = "ValteMex Network Topology Mapper";
            engine.Strings["InstallFolder"] = @"[ProgramFilesFolder]ValteMex\Network Topology Mapper";
            engine.Strings["BuildTime"] = "2024-05-01T00:00:00Z";
            engine.Strings["LicenseProductName"] = "NTM";
            engine.Versions["ProductVersion"] = new Version(2, 4, 0, 0);
            engine.Numerics["LicenseVersion"] = 2;

            // Filled through a boxed object so that SetValue changes the same instance the cast
            // then unpacks; on a struct, setting fields of an unboxed copy would be lost.
            object command = new Command();
            typeof(Command).GetField("action", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(command, LaunchAction.Install);
            typeof(Command).GetField("display", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(command, Display.Full);
            // The command line carries InstallFolder=custom, which the detect-complete test
            // expects to become the install folder under the current directory.
            typeof(Command).GetField("wzCommandLine", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(command, "-log setup.log InstallFolder=custom");
            var unboxed = (Command)command;

            bootstrapper = (BootstrapperBa)new BootstrapperApplicationFactory().Create(engine, ref unboxed);
            // Model is static, so each new test class instance replaces the model left by the
            // previous test.
            typeof(BootstrapperBa).GetProperty("Model").SetValue(null, new InstallaionModel(bootstrapper));
        }

        [Fact]
        public void PreChecks_BlockSetupWithTheFirstFailingChecksMessage()
        {
            // Each view model fails a single pre-check; the expected block message is that check's
            // own, with the bundle name filled into the OS message.
            var unsupportedOs = new MainViewModel(bootstrapper, false, true, false);
            var noPrivileges = new MainViewModel(bootstrapper, true, false, false);

            Assert.False(unsupportedOs.PreInstallViewModel.CanContinue);
            Assert.True(unsupportedOs.ShowOS);
            Assert.Equal(Resources.MainViewModel_Operating_System_Validation, unsupportedOs.SubHeader);
            Assert.Equal(string.Format(Resources.PreInstallViewModel_OSValidation, "ValteMex Network Topology Mapper"), unsupportedOs.PreInstallViewModel.BlockMessage);
            Assert.False(noPrivileges.PreInstallViewModel.CanContinue);
            Assert.False(noPrivileges.ShowOS);
            Assert.Equal(Resources.PreInstallViewModel_PreInstallViewModel_AdminAccountRequiered, noPrivileges.PreInstallViewModel.BlockMessage);
        }

        [Fact]
        public void CheckPrivileges_WithoutSplitToken_LetsSetupContinue()
        {
            // Linux tokens are never split by UAC: the elevation type is the default one.
            var privilegesFit = (bool)typeof(BootstrapperBa).GetMethod("CheckPrivileges", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(bootstrapper, null);

            Assert.True(privilegesFit);
            Assert.Contains("Elevation type for new system 1", engine.Log);
        }

        [Fact]
        public void DetectComplete_TakesInstallFolderFromTheCommandLine()
        {
            var viewModel = new MainViewModel(bootstrapper, true, true, false);

            ((IBootstrapperApplication)bootstrapper).OnDetectPackageComplete("NTMPackageId", 0, PackageState.Absent);
            ((IBootstrapperApplication)bootstrapper).OnDetectComplete(0);

            Assert.Equal(Path.Combine(Environment.CurrentDirectory, "custom"), engine.Strings["InstallFolder"]);
            Assert.Equal(InstallationState.DetectedAbsent, viewModel.State);
            Assert.True(viewModel.PreInstallViewModel.CanInstall);
        }

        [Fact]
        public void ApplyComplete_WithoutLicence_FinishesAsNoEvaluation()
        {
            var viewModel = new MainViewModel(bootstrapper, true, true, false) { RequestedAction = LaunchAction.Install };

            ((IBootstrapperApplication)bootstrapper).OnApplyComplete(0, ApplyRestart.None);

            Assert.True(viewModel.IsFinish);
            Assert.False(viewModel.IsEval);
            Assert.False(viewModel.FinishViewModel.ShowRun);
            Assert.Contains(engine.Log, line => line.StartsWith("Failed to get license") && line.Contains("NoValidLicense"));
            Assert.Equal(string.Format(Resources.FinishViewModel_Message_CompletedSuccessfuly, "ValteMex Network Topology Mapper"), viewModel.FinishViewModel.Message);
        }
    }
}
