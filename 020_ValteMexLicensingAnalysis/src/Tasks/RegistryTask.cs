/*
 * Inspects the license registry subkey under HKLM and logs whether it exists, whether its Data and
 * Alg values are present, when it was last written, and its access rules. Its static helpers open
 * that subkey, read its access rules and shorten its name for display.
 * SetRegistryPrivilegesRepairAction uses the writable variant of GetSwKey.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Security.Principal;
using System.Security.AccessControl;
using ValteMex.Licensing.Framework;


namespace ValteMex.Licensing.Analysis.Tasks
{
    class RegistryTask : TaskBase
    {
        /// <summary>
        /// Shown in place of the fixed subkey name in GetPrintableKeyName output.
        /// </summary>
        private const string NewRootName = "SWRoot";

        public override string TaskName
        {
            get { return "Registry Task"; }
        }

        internal override void Run()
        {           
            // Opened read-only; null means the subkey is absent, and then only the existence line
            // is logged.
            RegistryKey swKey = GetSwKey();

            // for logging purposes
            Print("Registry SW root exists", !(swKey == null));
            if (swKey != null)
            {
                #region Logging code

                string[] valueNames = swKey.GetValueNames();
                bool dataValueExists = false;
                bool algValueExists = false;
                foreach (string valueName in valueNames)
                {
                    // Matching is case-sensitive, so a value stored as "data" is not counted.
                    switch (valueName)
                    {
                        case "Data":
                            dataValueExists = true;
                            break;
                        case "Alg":
                            algValueExists = true;
                            break;
                    }                    
                }

                Print("Registry data value exists", dataValueExists);
                Print("Registry encryption algorithm value exists", algValueExists);

                // now last modified time

                DateTime? lastWriteTime = WinWrapper.GetRegistryHklmLastWriteTimeUtc(swKey);

                // Null means the time could not be read; the value is treated as UTC and converted
                // for the local-time column.
                if (lastWriteTime.HasValue)
                {
                    DateTime lastWriteTimeUtc = lastWriteTime.Value;
                    DateTime lastWriteTimeLocal = lastWriteTime.Value.ToLocalTime();
                    PrintFormat("Last SW Key Write Time - Local Time: {0}, UTC: {1}",
                                lastWriteTimeLocal,
                                lastWriteTimeUtc);
                }
                else
                {
                    Print("Unable to get last write time for SW Key");
                }

                // One line per rule, covering both explicit and inherited entries.
                List<RegistryAccessRule> rules = GetAccessRules(swKey);
                foreach (RegistryAccessRule rule in rules)
                {
                    string identity = rule.IdentityReference.Value;

                    string message =
                        string.Format("Identity: [{0}], Rights: [{1}], Access: [{2}]",
                                      identity, rule.RegistryRights,
                                      rule.AccessControlType);

                    Print("Registry SW root - Privilege", message);
                }

                #endregion
            }
        }

        #region Helper methods

        internal static RegistryKey GetSwKey()
        {
            return GetSwKey(false);
        }       

        /// <summary>
        /// Returns null when the subkey is absent; writable applies only to the subkey, as the root
        /// is always opened read-only.
        /// </summary>
        internal static RegistryKey GetSwKey(bool writable)
        {
            string rootKeyName = RegistryUtil.RegRoot;
            string key = "{15119A76-31E3-4C58-AD65-5BCCF704B5C5}";
            RegistryKey swrootKey = Registry.LocalMachine.OpenSubKey(rootKeyName);
            RegistryKey swKey = swrootKey.OpenSubKey(key, writable);
            return swKey;
        }

        internal static List<RegistryAccessRule> GetAccessRules(RegistryKey regKey)
        {
            List<RegistryAccessRule> rules = new List<RegistryAccessRule>();

            RegistrySecurity security = regKey.GetAccessControl(AccessControlSections.Access);

            // Includes explicit and inherited rules with identities as account names; registry
            // security yields RegistryAccessRule entries, hence the cast.
            AuthorizationRuleCollection col = security.GetAccessRules(true, true, typeof(NTAccount));
            foreach (AuthorizationRule fs in col)
            {
                rules.Add((RegistryAccessRule)fs);
            }

            return rules;
        }

        internal static string GetPrintableKeyName(RegistryKey regKey)
        {
            string key = "{15119A76-31E3-4C58-AD65-5BCCF704B5C5}";
            string name = regKey.Name;

            // replace real swroot name with debug-friendly root
            int keyIndex = name.IndexOf(key);
            if (keyIndex >= 0)
            {
                name = name.Substring(keyIndex);
                name = name.Replace(key, NewRootName);
            }

            return name;
        }
        #endregion
    }
}
