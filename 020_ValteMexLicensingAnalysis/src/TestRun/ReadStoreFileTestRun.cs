/*
 * Reads the whole license store file into memory once OpenStoreFile has succeeded. The test fails
 * if the read throws or the file has zero bytes.
 */
using System;
using ValteMex.Licensing.Analysis.Tasks;
using System.IO;

namespace ValteMex.Licensing.Analysis.TestRun
{
    class ReadStoreFileTestRun : TestRunBase
    {
        public override string TestName
        {
            get { return "Read store file"; }
        }

        public override DiagnosticTest Test
        {
            get { return DiagnosticTest.ReadStoreFile; }
        }

        internal override TestRunResult Run(TestRunResults previousResults)
        {
            TestRunResult? prevResult = previousResults.GetResult(DiagnosticTest.OpenStoreFile);
            // Without a Success result for OpenStoreFile, the file is not touched and NotExecuted
            // is returned.
            if (!prevResult.HasValue || prevResult.Value != TestRunResult.Success)
            {
                Log.Warn("Not executing because prerequisite was not successfull");
                return TestRunResult.NotExecuted;
            }

            TestRunResult result = TestRunResult.NotExecuted;
            string fileName = LicenseStoreTask.LicenseStoreFileName;

            try
            {
                // ReadAllBytes loads the full file. An I/O or access error occurring after
                // OpenStoreFile passed is caught below as Failure.
                byte[] rawData = File.ReadAllBytes(fileName);
                Log.InfoFormat("Read license store successfull - {0} bytes", rawData.Length);

                // An empty file reads without error but still counts as Failure.
                if (rawData.Length == 0)
                {
                    Print("License store is empty");
                    result = TestRunResult.Failure;
                }
                else
                {
                    result = TestRunResult.Success;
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
