/*
 * Drives the licence diagnostics (report, test runs and repair actions) against a registry kept in
 * a temp file through MONO_REGISTRY_PATH and against a store file in the store root folder. The
 * constructor deletes the product key and the store file, then routes log4net into a
 * MemoryAppender, so each test starts with no store and can read the report from the captured
 * events. Dispose deletes the store file and resets logging. Parallel runs are disabled for the
 * assembly because every test uses the same registry file, store file and log repository.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using log4net;
using log4net.Appender;
using log4net.Config;
using Microsoft.Win32;
using ValteMex.Licensing.Analysis.RepairActions;
using ValteMex.Licensing.Analysis.Tasks;
using ValteMex.Licensing.Analysis.TestRun;
using ValteMex.Licensing.Framework;
using ValteMex.Licensing.Framework.Store;
using ValteMex.Logging;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ValteMex.Licensing.Analysis.Tests
{
    /// <summary>
    /// The licence report, store tests and repair actions on the store folder and licence key of an installed
    /// product (in a registry of the test's own), with no store in it or with a store that holds no licence.
    /// </summary>
    public class LicensingAnalysisTests : IDisposable
    {
        /// <summary>
        /// The licence key that MakeStore fills with the Alg and Data values and that the clearing
        /// repair is expected to remove.
        /// </summary>
        private const string StoreKey = RegistryUtil.RegRoot + @"\{15119A76-31E3-4C58-AD65-5BCCF704B5C5}";

        private readonly MemoryAppender log = new MemoryAppender();

        public LicensingAnalysisTests()
        {
            // Points Mono's file-based registry at a temp file, and is set before the
            // constructor's first registry call.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "ValteMex.Licensing.Analysis.Tests.registry"));
            // Passing false makes deletion of an absent key quiet, as on a first run.
            Registry.LocalMachine.DeleteSubKeyTree(StoreKey, false);
            // Only the root is created; the product key below it stays absent until MakeStore
            // runs.
            Registry.LocalMachine.CreateSubKey(RegistryUtil.RegRoot).Close();
            Directory.CreateDirectory(LicenseStoreDAL.StoreRootPath);
            File.Delete(LicenseStoreTask.LicenseStoreFileName);
            // Configured on the repository of the assembly that holds Log, so messages logged
            // through that class reach the MemoryAppender.
            BasicConfigurator.Configure(LogManager.GetRepository(typeof(Log).Assembly), log);
        }

        public void Dispose()
        {
            File.Delete(LicenseStoreTask.LicenseStoreFileName);
            LogManager.GetRepository(typeof(Log).Assembly).ResetConfiguration();
        }

        [Fact]
        public void DiagnosticTaskRunner_Run_ReportsTheMachineAndTheMissingStore()
        {
            new DiagnosticTaskRunner().Run();

            string report = string.Join("\n", log.GetEvents().Select(e => e.RenderedMessage));
            Assert.Contains("License store exists: False", report);
            Assert.Contains("Registry SW root exists: False", report);
            Assert.Contains("Chosen algorithm: AES", report);
            Assert.Contains("0 MSI packages found", report);
        }

        [Fact]
        public void TestRunner_Run_OnMissingStore_FailsAndSkipsWhatNeedsTheStore()
        {
            var runner = new TestRunner();

            // With no store file, the store-file test fails, the tests that need the store are
            // NotExecuted, and the write tests succeed but leave neither file nor key behind.
            Assert.Equal(TestRunResult.Failure, runner.Run());

            TestRunResults results = runner.DetailedResults;
            Assert.Equal(TestRunResult.Failure, results.GetResult(DiagnosticTest.LicenseStoreFileExists));
            Assert.Equal(TestRunResult.NotExecuted, results.GetResult(DiagnosticTest.DecryptStore));
            Assert.Equal(TestRunResult.NotExecuted, results.GetResult(DiagnosticTest.ListLicenses));
            Assert.Equal(TestRunResult.Success, results.GetResult(DiagnosticTest.WriteStoreFile));
            Assert.Equal(TestRunResult.Success, results.GetResult(DiagnosticTest.WriteRegistryKey));
            Assert.False(File.Exists(LicenseStoreTask.LicenseStoreFileName));
            Assert.Null(Registry.LocalMachine.OpenSubKey(StoreKey));
        }

        [Fact]
        public void TestRunner_Run_OnStoreWithoutLicences_PassesAndListsNone()
        {
            MakeStore();

            Assert.Equal(TestRunResult.Success, new TestRunner().Run());

            // Matches the whole rendered message exactly, unlike the substring checks in the
            // report test.
            Assert.Contains(log.GetEvents(), e => e.RenderedMessage == "0 licences found");
        }

        [Fact]
        public void RepairActions_DeleteAndFixTheHashAndClearTheStore()
        {
            MakeStore();

            // Deleting the hash makes the comparison fail and writing it again makes it pass;
            // clearing then removes both the file and the key.
            new DeleteHashRepairAction().PerformRepair();
            Assert.Equal(TestRunResult.Failure, new CompareHashesTestRun().Run(new TestRunResults()));
            new FixRegistryHashRepairAction().PerformRepair();
            Assert.Equal(TestRunResult.Success, new CompareHashesTestRun().Run(new TestRunResults()));
            new ClearLicenseStoreRepairAction().PerformRepair();

            Assert.False(File.Exists(LicenseStoreTask.LicenseStoreFileName));
            Assert.Null(Registry.LocalMachine.OpenSubKey(StoreKey));
        }

        [Fact]
        public void RepairAction_WithoutStoreKey_FailsWithRepairActionFailedException()
        {
            // The product key is absent here, so the repair is expected to wrap the "key not
            // found" failure in RepairActionFailedException and keep it as the InnerException.
            var exception = Assert.Throws<RepairActionFailedException>(() => new SetRegistryPrivilegesRepairAction().PerformRepair());

            Assert.Equal("ValteMex key not found", exception.InnerException.Message);
        }

        /// <summary>
        /// A machine-protected store document that holds no licence, its algorithm and its hash in the licence key.
        /// </summary>
        private static void MakeStore()
        {
            // DPAPI with machine scope and no extra entropy, so the protected bytes are tied to
            // this machine rather than to one user.
            byte[] store = ProtectedData.Protect(Encoding.UTF8.GetBytes("<LicenseStore />"), null, DataProtectionScope.LocalMachine);
            File.WriteAllBytes(LicenseStoreTask.LicenseStoreFileName, store);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(StoreKey))
            {
                // The algorithm name goes in as UTF-8 bytes in a binary value, not as a string
                // value.
                key.SetValue("Alg", Encoding.UTF8.GetBytes("AES"), RegistryValueKind.Binary);
                // The hash is taken over the protected bytes as written, not over the plain XML,
                // so it matches the file on disk.
                key.SetValue("Data", LicenseStoreDAL.CalculateHash(store), RegistryValueKind.Binary);
            }
        }
    }
}
