/*
 * Checks that the license registry key and every subkey below it can be written. Run opens the key
 * writable; if it is missing, Run creates it under RegistryUtil.RegRoot in HKEY_LOCAL_MACHINE and
 * removes it again afterwards. ReadWriteKeyValues writes each existing value back with its own
 * data and kind, or writes and deletes a probe value in a key that has none, and recurses into
 * subkeys. Unlike the read tests it has no prerequisite, and it succeeds only when every write in
 * the tree succeeds.
 */
using System;
using Microsoft.Win32;
using ValteMex.Licensing.Analysis.Tasks;
using ValteMex.Licensing.Framework;

namespace ValteMex.Licensing.Analysis.TestRun
{
    class WriteRegistryKeyTestRun : TestRunBase
    {
        public override string TestName
        {
            get { return "Write registry key"; }
        }

        public override DiagnosticTest Test
        {
            get { return DiagnosticTest.WriteRegistryKey; }
        }

        internal override TestRunResult Run(TestRunResults previousResults)
        {
            TestRunResult result = TestRunResult.NotExecuted;

            try
            {
                // get our key
                RegistryKey swKey = RegistryTask.GetSwKey(true);
                // Whether the key existed is remembered so that the finally block deletes only a
                // key this run created.
                bool swKeyExists = (swKey != null);
                RegistryKey swRegRoot = null;

                if (!swKeyExists)
                {
                    // we need to create/open parent key (SOFTWARE\[WOW6432Node\]ValteMex\License) and create the SW key temporarily
                    Log.Warn("Registry key does not exists, creating it temporarily");
                    // If the parent key cannot be opened, this returns null and the next call
                    // throws. The outer catch turns that into Failure before any cleanup is
                    // needed.
                    swRegRoot = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(RegistryUtil.RegRoot, true);
                    swKey = swRegRoot.CreateSubKey("{15119A76-31E3-4C58-AD65-5BCCF704B5C5}");
                }

                try
                {
                    bool isSuccess = ReadWriteKeyValues(swKey);

                    if (isSuccess)
                    {
                        result = TestRunResult.Success;
                    }
                    else
                    {
                        result = TestRunResult.Failure;
                    }

                }
                finally
                {
                    if (swKey != null)
                    {
                        swKey.Close();
                    }

                    // The key is deleted only when this run created it. DeleteSubKey refuses a key
                    // that has subkeys, and the new key gets none because the probe only adds and
                    // removes a value. A failed delete is logged without changing the result.
                    if (!swKeyExists && swRegRoot != null)
                    {
                        // remove temporarily-created SW key
                        try
                        {
                            swRegRoot.DeleteSubKey("{15119A76-31E3-4C58-AD65-5BCCF704B5C5}");
                        }
                        catch (Exception ex)
                        {
                            Log.Error("Unable to remove SW key (temporarily created previously)", ex);
                        }
                    }

                    if (swRegRoot != null)
                    {
                        swRegRoot.Close();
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

        private bool ReadWriteKeyValues(RegistryKey regKey)
        {
            // Starts true and becomes false on any failed value write or failed subkey, so one
            // failure anywhere in the tree fails the test.
            bool isSuccess = true;

            // Last Write Time needs P/Invoke call, because key name is sometimes in format COMPUTERNAME\HKEY_LOCAL_MACHINE and we need it in HKEY_LOCAL_MACHINE, which is necessary for reading (open subkey)
            try
            {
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

            // there are keys with no value (they exists for some referencing purposes, i.e. SOFTWARE\ValteMex\License\LicenseObjects points to HKEY_LOCAL_MACHINE\System\CurrentControlSet\Services\NPM\Parameters) - if key has no value, we try to write "WriteTest" value
            string[] valueNames = regKey.GetValueNames();
            // A key with no values is probed by writing a three-byte binary value named WriteTest
            // and then deleting it. An exception here is not caught in this method and ends the
            // whole walk as Failure in Run.
            if (valueNames.Length == 0)
            {
                PrintFormat("There are no values in key {0}, testing write with test value name", RegistryTask.GetPrintableKeyName(regKey));
                regKey.SetValue("WriteTest", new byte[3] { 1, 2, 3 });
                Print("Removing test value");
                regKey.DeleteValue("WriteTest");
            }
            else
            {
                // read value, save (write) it back
                foreach (string valueName in valueNames)
                {
                    try
                    {
                        Log.InfoFormat("Reading value {0}", valueName);
                        object value = regKey.GetValue(valueName);
                        RegistryValueKind valueKind = regKey.GetValueKind(valueName);
                        Log.InfoFormat("Saving value {0}", valueName);
                        // Writing the value back with its original kind keeps the stored data
                        // type. A failure for one value is logged and marks the result false, and
                        // the loop continues with the next value.
                        regKey.SetValue(valueName, value, valueKind);
                    }
                    catch (Exception ex)
                    {
                        Log.Error(string.Format("Exception occurred when trying to read/write value {0}", valueName), ex);
                        isSuccess = false;
                    }

                }
            }

            foreach (string subKeyName in regKey.GetSubKeyNames())
            {
                Log.InfoFormat("Opening sub key {0}", subKeyName);
                // Subkeys are opened writable because the recursive call writes to them, and each
                // one is closed once its subtree is done.
                RegistryKey subKey = regKey.OpenSubKey(subKeyName, true);
                bool isSubKeySuccess = ReadWriteKeyValues(subKey);
                subKey.Close();
                
                // Keeps the first false: true with a failing subkey gives false, and false stays
                // false even if later subkeys succeed. Every subkey is still visited.
                isSuccess = (isSuccess ? isSubKeySuccess : isSuccess);
            }

            return isSuccess;
        }
    }
}
