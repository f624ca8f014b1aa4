/*
 * Prints the contents of the license registry key once OpenRegistryKey has succeeded.
 * ReadKeyValues walks the key depth-first: it prints the key's last write time, then every value,
 * then recurses into each subkey. Binary values are shown as their length and the string from
 * LicenseStoreHelper.GetByteArrayString. Any exception while reading values or subkeys ends the
 * whole walk and fails the test, while a failed last write time lookup is only logged.
 */
using System;
using System.Linq;
using Microsoft.Win32;
using ValteMex.Licensing.Analysis.Tasks;

namespace ValteMex.Licensing.Analysis.TestRun
{
    class ReadRegistryKeyTestRun : TestRunBase
    {
        public override string TestName
        {
            get { return "Read registry key"; }
        }

        public override DiagnosticTest Test
        {
            get { return DiagnosticTest.ReadRegistryKey; }
        }

        internal override TestRunResult Run(TestRunResults previousResults)
        {
            TestRunResult? prevResult = previousResults.GetResult(DiagnosticTest.OpenRegistryKey);
            // A missing or non-Success OpenRegistryKey result skips the test with NotExecuted, so
            // OpenRegistryKey has to run earlier into the same results.
            if (!prevResult.HasValue || prevResult.Value != TestRunResult.Success)
            {
                Log.Warn("Not executing because prerequisite was not successfull");
                return TestRunResult.NotExecuted;
            }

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
                    ReadKeyValues(swKey);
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

        private void ReadKeyValues(RegistryKey regKey)
        {
            // Last Write Time needs P/Invoke call, because key name is sometimes in format COMPUTERNAME\HKEY_LOCAL_MACHINE and we need it in HKEY_LOCAL_MACHINE, which is necessary for reading (open subkey). Simpler version: if we're opening 32bit version, we need tu use RegQueryInfoKeyW, which from .net is not accessible
                try
                {
                    // This lookup has its own catch, so a failure here is logged and the values
                    // and subkeys are still printed.
                    DateTime? lastWriteUtc = WinWrapper.GetRegistryHklmLastWriteTimeUtc(regKey);

                    if (lastWriteUtc.HasValue)
                    {
                        DateTime lastWriteUtcValue = lastWriteUtc.Value;
                        DateTime lastWriteLocal = lastWriteUtc.Value.ToLocalTime();
                        PrintFormat("Last Write Time - key {0} - Local Time: {1}, UTC: {2}", RegistryTask.GetPrintableKeyName(regKey), lastWriteLocal, lastWriteUtcValue);
                    }
                    else
                    {
                        PrintFormat("Unable to get last write time for key {0}", RegistryTask.GetPrintableKeyName(regKey));
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(string.Format("Exception when trying to obtain last write time for key {0}", RegistryTask.GetPrintableKeyName(regKey)), ex);
                }

                // Values are printed before subkeys, so each key's output comes before that of its
                // children.
                foreach (string valueName in regKey.GetValueNames())
                {
                    Log.InfoFormat("Reading value {0}", valueName);
                    object value = regKey.GetValue(valueName);

                    if(value is byte[] && value != null)
                    {
                        byte[] byteValue = (byte[])value;
                        PrintFormat("Value {0} is binary - length: {1}", valueName, byteValue.Length);
                        // The byte array is replaced by its string form because formatting a
                        // byte[] directly would print only its type name.
                        value = LicenseStoreHelper.GetByteArrayString(byteValue);
                    }

                    PrintFormat("Value {0} = {1}", valueName, value);
                }

                foreach (string subKeyName in regKey.GetSubKeyNames())
                {
                    Log.InfoFormat("Opening sub key {0}", subKeyName);
                    // Subkeys are opened read-only, which is enough because this walk never
                    // writes.
                    RegistryKey subKey = regKey.OpenSubKey(subKeyName);
                    // Recursion visits the whole subtree. For key A with subkey B holding C, the
                    // order is A's values, B's values, then C's values.
                    ReadKeyValues(subKey);
                }
        }
    }
}
