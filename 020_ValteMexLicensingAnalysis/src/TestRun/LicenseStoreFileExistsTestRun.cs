using ValteMex.Licensing.Analysis.Tasks;
using System.IO;

namespace ValteMex.Licensing.Analysis.TestRun
{
	/// <summary>
	/// Passes only when the license store file is present at the configured path.
	/// </summary>
	internal class LicenseStoreFileExistsTestRun : TestRunBase
	{
		/// <summary>
		/// Gets the name of the test run.
		/// </summary>
		/// <value>The name of the test run.</value>
		public override string TestName
		{
			get
			{
				return "License store Exists";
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
				return DiagnosticTest.LicenseStoreFileExists;
			}
		}

		/// <summary>
		/// Runs this instance.
		/// </summary>
		/// <returns></returns>
		internal override TestRunResult Run(TestRunResults previousResults)
		{
			// Has no prerequisite, so it always yields Success or Failure and anchors the
			// file-based chain.
			var result = TestRunResult.NotExecuted;
			var fileName = LicenseStoreTask.LicenseStoreFileName;

			try
			{
				var exists = File.Exists(fileName);

				if (exists)
				{
					result = TestRunResult.Success;
				}
				else
				{
					this.Print("License file not found");
					result = TestRunResult.Failure;
				}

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
