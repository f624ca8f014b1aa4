using ValteMex.Licensing.Analysis.Tasks;
using System.IO;

namespace ValteMex.Licensing.Analysis.TestRun
{
	/// <summary>
	/// Passes only when the store file exists and is longer than zero bytes.
	/// </summary>
	internal class LicenseStoreFileHasNonZeroSizeTestRun : TestRunBase
	{
		/// <summary>
		/// Gets the name of the test run.
		/// </summary>
		/// <value>The name of the test run.</value>
		public override string TestName
		{
			get
			{
				return "License store size greater than 0";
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
				return DiagnosticTest.LicenseStoreFileHasNonZeroSize;
			}
		}

		/// <summary>
		/// Runs this instance.
		/// </summary>
		/// <returns></returns>
		internal override TestRunResult Run(TestRunResults previousResults)
		{
			var result = TestRunResult.NotExecuted;
			var fileName = LicenseStoreTask.LicenseStoreFileName;

			try
			{
				var exists = File.Exists(fileName);
				var hasNonZeroSize = false;

				if (exists)
				{
					var info = new FileInfo(fileName);
					// A zero-byte file exists but would fail later decryption, so it is reported
					// separately here.
					hasNonZeroSize = (info.Length != 0);
				}

				// A missing file also reports Failure here, even though the exists test already
				// covers it.
				if (exists && hasNonZeroSize)
				{
					result = TestRunResult.Success;
				}
				else
				{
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
