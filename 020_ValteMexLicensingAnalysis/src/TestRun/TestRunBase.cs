namespace ValteMex.Licensing.Analysis.TestRun
{
	/// <summary>
	/// Base for each diagnostic; subclasses supply the name, the result key and the check itself.
	/// </summary>
	internal abstract class TestRunBase : LogBase
	{
		public TestRunBase()
		{
			// TestName is virtual and read from the constructor, so overrides must not depend on
			// instance fields.
			InitLog(TestName);
		}

		/// <summary>
		/// Gets the name of the test.
		/// </summary>
		/// <value>The name of the test.</value>
		public abstract string TestName { get; }

		public abstract DiagnosticTest Test { get; }


		/// <summary>
		/// Runs this instance.
		/// </summary>
		/// <returns></returns>
		internal abstract TestRunResult Run(TestRunResults previousResults);

		public void PerformTest(TestRunResults results)
		{
			this.PrintFormat("Running test {0}...", this.TestName);
			var result = Run(results);

			this.PrintFormat("Test {0} result: {1}", this.TestName, result);

			results.AddResult(Test, result, this);
		}
	}
}
