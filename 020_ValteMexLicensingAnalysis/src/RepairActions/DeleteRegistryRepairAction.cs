/*
 * Removes the whole license subkey under the HKLM root, with all its values, child keys and access
 * rules.
 */
using ValteMex.Licensing.Framework;

using Microsoft.Win32;


namespace ValteMex.Licensing.Analysis.RepairActions
{
    /// <summary>
    /// Clears registry data, including registry rights
    /// </summary>
    class DeleteRegistryRepairAction : RepairActionBase
    {
        public override string ActionName
        {
            get { return "Delete registry key"; }
        }

        /// <summary>
        /// Deletes registry data.
        /// </summary>
        internal override void Run()
        {
            string rootKeyName = RegistryUtil.RegRoot;
            string key = "{15119A76-31E3-4C58-AD65-5BCCF704B5C5}";
            RegistryKey swrootKey = Registry.LocalMachine.OpenSubKey(rootKeyName, true);
            RegistryKey swKey = swrootKey != null ? swrootKey.OpenSubKey(key, true) : null;
            
            // The subkey is opened only to confirm it exists, and deletion goes through the
            // parent. If the root or subkey is missing, nothing is deleted, though success is
            // still logged.
            if (swKey != null)
            {
                swrootKey.DeleteSubKeyTree(key);
                swKey.Close();
            }

            if (swrootKey != null)
            {
                swrootKey.Close();
            }

            Print("Registry data deleted successfully");
        }
    }
}
