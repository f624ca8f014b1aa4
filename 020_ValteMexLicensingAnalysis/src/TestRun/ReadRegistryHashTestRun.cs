using ValteMex.Licensing.Analysis.Tasks;
using ValteMex.Licensing.Framework;

namespace ValteMex.Licensing.Analysis.TestRun
{
	/// <summary>
	/// Checks that the registry key holds a non-empty binary 'Data' value and logs its bytes.
	/// </summary>
	internal class ReadRegistryHashTestRun : TestRunBase
	{
		/// <summary>
		/// Gets the name of the test run.
		/// </summary>
		/// <value>The name of the test run.</value>
		public override string TestName
		{
			get
			{
				return "Read registry Data value";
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
				return DiagnosticTest.ReadRegistryHashTestRun;
			}
		}

		/// <summary>
		/// Runs this instance.
		/// </summary>
		/// <returns></returns>
		internal override TestRunResult Run(TestRunResults previousResults)
		{
			// this test depends on result from the open registry key test
			var prerequisite = previousResults.GetResult(DiagnosticTest.OpenRegistryKey);

			// Depends only on opening the key, not on the key-not-empty test.
			if (prerequisite != TestRunResult.Success)
			{
				Log.Warn("Not executing because prerequisite was not successfull");
				return TestRunResult.NotExecuted;
			}

			var result = TestRunResult.NotExecuted;

			try
			{
				// The key is reopened here rather than shared with the open-key test, so it can
				// still be missing.
				var key = RegistryTask.GetSwKey();

				if (key == null)
				{
					this.Log.Warn("Registry key does not exists");
					result = TestRunResult.Failure;
				}
				else
				{
					var valueName = "Data";
					var value = key.GetValue(valueName);

					// A value of another registry type, such as a string, fails the same way as a
					// missing or zero-length value.
					if (value is byte[] && (value != null) && ((byte[])value).Length > 0)
					{
						var bytes = (byte[])value;
						this.PrintFormat("Value '{0}' is binary - length: {1}", valueName,
							bytes.Length);

						// to a string
						var stringValue = LicenseStoreHelper.GetByteArrayString(bytes);

						// write value to log
						this.PrintFormat("Value '{0}' = {1}", valueName, stringValue);
						result = TestRunResult.Success;
					}
					else
					{
						this.Print("Registry value does not exists or is empty");
						result = TestRunResult.Failure;
					}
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
