/*
 * Builds a fixed, ordered list of diagnostic test runs and executes them in that order against one
 * shared TestRunResults. Later tests read that shared object to check their prerequisites. The
 * overall result is Failure if any recorded test failed and Success otherwise, so skipped tests do
 * not count against it. The collected results remain available through DetailedResults after Run
 * returns.
 */
using System.Collections.Generic;
using ValteMex.Licensing.Analysis.TestRun;
using ValteMex.Logging;
using System;

namespace ValteMex.Licensing.Analysis
{
	public class TestRunner
	{
		private static readonly Log log = new Log();

		/// <summary>
		/// Order matters: dependent tests look up earlier results, so each test must be added after
		/// the tests it depends on, for example ListLicensesTestRun after DecryptStoreFileTestRun.
		/// </summary>
		private List<TestRunBase> tests = new List<TestRunBase>();

		/// <summary>
		/// Null before the first Run and while a run is in progress; replaced by the new results
		/// only at the end of each run.
		/// </summary>
		private TestRunResults detailedResults;

		/// <summary>
		/// Gets the detailed results.
		/// </summary>
		/// <value>
		/// The detailed results.
		/// </value>
		public TestRunResults DetailedResults =>
			detailedResults;

		/// <summary>
		/// Initializes a new instance of the <see cref="TestRunner"/> class.
		/// </summary>
		public TestRunner()
		{
			Init();
		}

		/// <summary>
		/// Inits this instance.
		/// </summary>
		private void Init()
		{
			#region persistent store

			this.tests.Add(new LicenseStoreFileExistsTestRun());
			this.tests.Add(new LicenseStoreFileHasNonZeroSizeTestRun());
			this.tests.Add(new OpenStoreFileTestRun());
			this.tests.Add(new ReadStoreFileTestRun());
			
			this.tests.Add(new ProtectedStoreChecksumTestRun());
			this.tests.Add(new UnprotectedStoreChecksumTestRun());
			this.tests.Add(new DecryptStoreFileTestRun());

			#endregion

			#region registry key

			this.tests.Add(new OpenRegistryKeyTestRun());
			this.tests.Add(new RegistryKeyNotEmptyTestRun());
			this.tests.Add(new ReadRegistryKeyTestRun());
			this.tests.Add(new ReadRegistryHashTestRun());

			#endregion
			
			this.tests.Add(new CompareHashesTestRun());

			#region late store/registry manipulation

			// The write tests run after the read and compare checks; WriteStoreFileTestRun
			// rewrites the store file or temporarily creates one.
			this.tests.Add(new WriteStoreFileTestRun());
			this.tests.Add(new WriteRegistryKeyTestRun());

			#endregion

			this.tests.Add(new ValidateRegistryDataFormatTestRun());

			this.tests.Add(new ListLicensesTestRun());

			this.tests.Add(new ObtainMutexTestRun());
		}

		/// <summary>
		/// Runs this instance.
		/// </summary>
		/// <returns></returns>
		public TestRunResult Run()
		{
			this.detailedResults = null;

			log.Info("Running tests runs");
			var testResults = new TestRunResults();

			foreach (var test in this.tests)
			{
				try
				{
					// A test whose PerformTest throws is logged and records no result, so it
					// neither fails the run nor counts as executed, and later prerequisite lookups
					// see NotExecuted for it.
					test.PerformTest(testResults);
				}
				catch (Exception e)
				{
					log.Error(
						string.Format("Exception occurred when executing test {0}",
							test.TestName), e);
				}
			}

			// For example, results of Success, NotExecuted and Success give Success, while a
			// single Failure anywhere gives Failure.
			var result = TestRunResult.Success;

			if (testResults.Exists(TestRunResult.Failure))
			{
				result = TestRunResult.Failure;
			}

			this.detailedResults = testResults;

			return result;
		}
	}
}
