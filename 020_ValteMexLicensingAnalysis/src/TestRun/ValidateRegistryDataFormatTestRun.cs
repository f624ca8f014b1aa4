/*
 * Checks that the license registry key holds values named Alg and Data, both of kind Binary, once
 * OpenRegistryKey has succeeded. Other values are ignored. The test fails when either value is
 * missing, has another kind, or reading the key throws.
 */
using System;
using Microsoft.Win32;
using ValteMex.Licensing.Analysis.Tasks;

namespace ValteMex.Licensing.Analysis.TestRun
{
    class ValidateRegistryDataFormatTestRun : TestRunBase
    {
        public override string TestName
        {
            get { return "Validate registry data format"; }
        }

        public override DiagnosticTest Test
        {
            get { return DiagnosticTest.ValidateRegistryDataFormat; }
        }

        internal override TestRunResult Run(TestRunResults previousResults)
        {
            TestRunResult? prevResult = previousResults.GetResult(DiagnosticTest.OpenRegistryKey);
            if (!prevResult.HasValue || prevResult.Value != TestRunResult.Success)
            {
                Log.Warn("Not executing because prerequisite was not successfull");
                return TestRunResult.NotExecuted;
            }

            TestRunResult result = TestRunResult.NotExecuted;
            
            try
            {
                // The key is opened again rather than taken from the earlier test, so a key
                // removed since then yields Failure here.
                RegistryKey swKey = RegistryTask.GetSwKey();
                if (swKey == null)
                {
                    Log.Warn("Registry key does not exists");
                    result = TestRunResult.Failure;

                }
                else
                {
                    // Both flags start false, so a value that never appears in the enumeration
                    // counts the same as one of the wrong kind.
                    bool algValueCheck = false;
                    bool dataValueCheck = false;

                    Log.Info("Checking registry key values");
                    string[] valueNames = swKey.GetValueNames();
                    foreach (string valueName in valueNames)
                    {
                        // The kind is read for every value, including ignored ones, so a value
                        // that disappears after enumeration throws and fails the whole test.
                        RegistryValueKind valueKind = swKey.GetValueKind(valueName);
                        // Names are matched with ordinal, case-sensitive string equality.
                        if(valueName == "Alg")
                        {
                            algValueCheck = valueKind == RegistryValueKind.Binary;
                            Log.InfoFormat("Check of value {0}: {1}, valueKind: {2}", valueName, algValueCheck, valueKind);
                        }
                        else if(valueName == "Data")
                        {
                            dataValueCheck = valueKind == RegistryValueKind.Binary;
                            Log.InfoFormat("Check of value {0}: {1}, valueKind: {2}", valueName, dataValueCheck, valueKind);
                        }
                    }

                    // For example, Alg stored as Binary and Data stored as String leave
                    // dataValueCheck false, which gives Failure.
                    if (algValueCheck && dataValueCheck)
                    {
                        result = TestRunResult.Success;
                    }
                    else
                    {
                        result = TestRunResult.Failure;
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
