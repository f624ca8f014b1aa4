/*
 * Reports whether the license registry key can be opened: Success when RegistryTask.GetSwKey
 * returns a key, Failure when it returns null or throws. ReadRegistryKeyTestRun and
 * ValidateRegistryDataFormatTestRun run only after this result is Success.
 */
using System;
using Microsoft.Win32;
using ValteMex.Licensing.Analysis.Tasks;

namespace ValteMex.Licensing.Analysis.TestRun
{
    class OpenRegistryKeyTestRun : TestRunBase
    {
        public override string TestName
        {
            get { return "Open registry key"; }
        }

        public override DiagnosticTest Test
        {
            get { return DiagnosticTest.OpenRegistryKey; }
        }

        internal override TestRunResult Run(TestRunResults previousResults)
        {
            // Every path below overwrites this initial NotExecuted, so this test never returns it.
            TestRunResult result = TestRunResult.NotExecuted;

            try
            {
                RegistryKey swKey = RegistryTask.GetSwKey();
                if (swKey == null)
                {
                    Log.Warn("Registry key does not exists");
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
