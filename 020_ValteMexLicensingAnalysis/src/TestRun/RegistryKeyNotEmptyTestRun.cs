using ValteMex.Licensing.Analysis.Tasks;

namespace ValteMex.Licensing.Analysis.TestRun
{
	/// <summary>
	/// Passes when the registry key holds at least one value or subkey.
	/// </summary>
	internal class RegistryKeyNotEmptyTestRun : TestRunBase
	{
		/// <summary>
		/// Gets the name of the test run.
		/// </summary>
		/// <value>The name of the test run.</value>
		public override string TestName
		{
			get
			{
				return "Registry key not empty";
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
				return DiagnosticTest.RegistryKeyNotEmpty;
			}
		}

		/// <summary>
		/// Runs this instance.
		/// </summary>
		/// <returns></returns>
		internal override TestRunResult Run(TestRunResults previousResults)
		{
			// The starting value is replaced on every path, so it never decides the outcome.
			var result = TestRunResult.Success;

			try
			{
				var key = RegistryTask.GetSwKey();

				if (key == null)
				{
					this.Log.Warn("Registry key does not exists");
					result = TestRunResult.Failure;
				}
				else
				{
					var values = key.GetValueNames();
					var subKeys = key.GetSubKeyNames();

					// && binds tighter than ||, so each array is tested on its own and either
					// being non-empty is enough.
					if (values != null && values.Length > 0 ||
						subKeys != null && subKeys.Length > 0)
					{
						result = TestRunResult.Success;
					}
					else
					{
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
