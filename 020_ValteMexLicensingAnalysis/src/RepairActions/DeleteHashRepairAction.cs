/*
 * Deletes only the "Data" value under the license subkey in HKLM, leaving the key and its access
 * rules in place.
 */
using ValteMex.Licensing.Framework;

using Microsoft.Win32;


namespace ValteMex.Licensing.Analysis.RepairActions
{
    /// <summary>
    /// Deletes the hash value from registry. The action does not clear registry rights.
    /// </summary>
    class DeleteHashRepairAction : RepairActionBase
    {
        public override string ActionName
        {
            get { return "Delete hash"; }
        }

        internal override void Run()
        {
            string rootKeyName = RegistryUtil.RegRoot;
            string key = "{15119A76-31E3-4C58-AD65-5BCCF704B5C5}";
            // Both keys are opened writable; a missing root or subkey yields null, which is
            // checked before use.
            RegistryKey swrootKey = Registry.LocalMachine.OpenSubKey(rootKeyName, true);
            RegistryKey swKey = swrootKey != null ? swrootKey.OpenSubKey(key, true) : null;
            
            if (swKey != null)
            {
                // Passing false means a missing value is not an error.
                swKey.DeleteValue("Data", false);
                swKey.Close();
            }
            else
            {
                Print("SW Key does not exist");
            }            

            if (swrootKey != null)
            {
                swrootKey.Close();
            }

            // Logged even when the subkey was not found.
            Print("Registry hash data deleted successfully");
        }
    }
}
