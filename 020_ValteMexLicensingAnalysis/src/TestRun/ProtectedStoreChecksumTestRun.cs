using ValteMex.Licensing.Analysis.Tasks;
using System;
using System.Security.Cryptography;

namespace ValteMex.Licensing.Analysis.TestRun
{
	/// <summary>
	/// Logs an SHA-1 checksum of the file as stored on disk, still DPAPI-protected.
	/// </summary>
	internal class ProtectedStoreChecksumTestRun : TestRunBase
	{
		/// <summary>
		/// Gets the name of the test run.
		/// </summary>
		/// <value>The name of the test run.</value>
		public override string TestName
		{
			get
			{
				return "Protected checksum";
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
				return DiagnosticTest.ProtectedStoreChecksum;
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

			// Skipped unless the read test succeeded, so a missing or unreadable file yields
			// NotExecuted rather than Failure.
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
				var hasher = new SHA1CryptoServiceProvider();
				// The hash is only logged; success means the file could be read and hashed, not
				// that it matches anything.
				var sha = hasher.ComputeHash(storeBytes);

				this.Log.InfoFormat("Protected license store checksum: {0}", BitConverter.ToString(sha));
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
