using ValteMex.Licensing.Analysis.Tasks;
using System;
using System.Security.Cryptography;

namespace ValteMex.Licensing.Analysis.TestRun
{
	/// <summary>
	/// Logs an SHA-1 checksum of the store after removing DPAPI protection.
	/// </summary>
	internal class UnprotectedStoreChecksumTestRun : TestRunBase
	{
		/// <summary>
		/// Gets the name of the test run.
		/// </summary>
		/// <value>The name of the test run.</value>
		public override string TestName
		{
			get
			{
				return "Unprotected checksum";
			}
		}

		/// <summary>
		/// Gets the test.
		/// </summary>
		/// <value>The test.</value>
		public override DiagnosticTest Test
		{
			get
			{
				return DiagnosticTest.UnprotectedStoreChecksum;
			}
		}

		/// <summary>
		/// Runs this instance.
		/// </summary>
		/// <returns></returns>
		internal override TestRunResult Run(TestRunResults previousResults)
		{
			// this test depends on result from the read store file test
			var prerequisite = previousResults.GetResult(DiagnosticTest.ReadStoreFile);

			// Skipped unless the read test succeeded, giving NotExecuted instead of a second
			// failure.
			if (prerequisite != TestRunResult.Success)
			{
				Log.Warn("Not executing because prerequisite was not successfull");
				return TestRunResult.NotExecuted;
			}

			var result = TestRunResult.NotExecuted;
			var fileName = LicenseStoreTask.LicenseStoreFileName;

			try
			{
				var storeBytes = System.IO.File.ReadAllBytes(fileName);
				// LocalMachine scope ties decryption to this machine; data protected on another
				// machine or with user scope throws here and is reported as Failure.
				var unprotectedBytes = ProtectedData.Unprotect(storeBytes, null,
					DataProtectionScope.LocalMachine);

				var hasher = new SHA1CryptoServiceProvider();
				var sha = hasher.ComputeHash(unprotectedBytes);

				this.Log.InfoFormat("Unprotected license store checksum: {0}", BitConverter.ToString(sha));
				result = TestRunResult.Success;
			}
			catch (System.Exception e)
			{
				this.Log.Error("Exception occurred during test", e);
				result = TestRunResult.Failure;
			}

			return result;
		}
	}
}
