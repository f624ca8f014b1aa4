using System.Collections;
using System.Collections.Generic;

namespace ValteMex.Licensing.Analysis.TestRun
{
	/// <summary>
	/// Ordered record of test outcomes for one run, used both for reporting and as the prerequisite
	/// lookup.
	/// </summary>
	public class TestRunResults
	{
		private List<TestResult> results = new List<TestResult>();

		/// <summary>
		/// Gets the results.
		/// </summary>
		/// <value>The results.</value>
		public IEnumerable<TestResult> Results => this.results;

		/// <summary>
		/// Adds the result.
		/// </summary>
		/// <param name="testType">Type of the test.</param>
		/// <param name="result">The result.</param>
		/// <param name="test">The test.</param>
		internal void AddResult(DiagnosticTest testType, TestRunResult result, TestRunBase test)
		{
			this.results.Add(new TestResult(testType, result, test));
		}

		/// <summary>
		/// Gets the result.
		/// </summary>
		/// <param name="testType">Type of the test.</param>
		/// <returns></returns>
		public TestRunResult GetResult(DiagnosticTest testType)
		{
			// Returns the first entry for the type; a test not yet recorded, or one that threw,
			// reads as NotExecuted.
			foreach (var rslt in this.results)
			{
				if (rslt.TestRunType == testType)
				{
					return rslt.Result;
				}
			}

			return TestRunResult.NotExecuted;
		}

		/// <summary>
		/// Checks whether any test has the specified result.
		/// </summary>
		/// <param name="result">The result.</param>
		/// <returns></returns>
		public bool Exists(TestRunResult result)
		{
			// Linear scan; stops at the first entry with the given result.
			foreach (var testResult in results)
			{
				if (testResult.Result == result)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// One test's outcome, keeping the test object so its name can be shown in reports.
		/// </summary>
		public class TestResult
		{
			internal DiagnosticTest TestRunType { get; set; }
			public TestRunResult Result { get; set; }

			public string TestName
			{
				get
				{
					return Test.TestName;
				}
			}

			internal TestRunBase Test { get; set; }

			internal TestResult(DiagnosticTest testRunType, TestRunResult result,
				TestRunBase test)
			{
				this.TestRunType = testRunType;
				this.Result = result;
				this.Test = test;
			}
		}
	}
}
