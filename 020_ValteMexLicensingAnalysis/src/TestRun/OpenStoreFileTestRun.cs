/*
 * Reports whether the license store file at LicenseStoreTask.LicenseStoreFileName exists and can
 * be opened for reading. ReadStoreFileTestRun runs only when this returns Success.
 */
using System;
using System.IO;
using ValteMex.Licensing.Analysis.Tasks;

namespace ValteMex.Licensing.Analysis.TestRun
{
    class OpenStoreFileTestRun : TestRunBase
    {
        public override string TestName
        {
            get { return "Open store file"; }
        }

        public override DiagnosticTest Test
        {
            get { return DiagnosticTest.OpenStoreFile; }
        }

        internal override TestRunResult Run(TestRunResults previousResults)
        {
            TestRunResult result = TestRunResult.NotExecuted;
            string fileName = LicenseStoreTask.LicenseStoreFileName;

            try
            {
                // A missing file gives Failure with only a warning and no exception.
                if (!File.Exists(fileName))
                {
                    Log.Warn("License store file does not exists");
                    result = TestRunResult.Failure;
                }
                else
                {
                    // The stream is disposed at once. A sharing or permission error from Open is
                    // caught below and becomes Failure.
                    using (File.Open(fileName, FileMode.Open, FileAccess.Read)) // open it to check if it's possible
                    {
                        result = TestRunResult.Success;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("Exception occurred during test", ex);
                result = TestRunResult.Failure;
            }


            return result;
            
        }

    }
}
