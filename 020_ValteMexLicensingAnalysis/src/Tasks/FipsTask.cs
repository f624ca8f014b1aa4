/*
 * Logs the FIPS algorithm policy values from both registry locations under HKLM: the older value
 * on the Lsa key and the newer Enabled value on its FIPSAlgorithmPolicy subkey. Each location is
 * checked on its own, so a machine may log one, both or neither.
 */
using Microsoft.Win32;

namespace ValteMex.Licensing.Analysis.Tasks
{
    /// <summary>
    /// Logs the FIPS algorithm policy settings.
    /// </summary>
    class FipsTask : TaskBase
    {
        /// <summary>
        /// Newer layout: a subkey holding an "Enabled" value.
        /// </summary>
        private const string Win2008RegKey = @"System\CurrentControlSet\Control\Lsa\FIPSAlgorithmPolicy";
        private const string Win2008RegValueName = "Enabled";

        /// <summary>
        /// Older layout: a value named FIPSAlgorithmPolicy directly on the Lsa key.
        /// </summary>
        private const string Win2003RegKey = @"System\CurrentControlSet\Control\Lsa";
        private const string Win2003RegValueName = "FIPSAlgorithmPolicy";

        public override string TaskName
        {
            get { return "FIPS Task"; }
        }

        internal override void Run()
        {
            // 2003
            RegistryKey key = Registry.LocalMachine.OpenSubKey(Win2003RegKey);
            if (key != null)
            {
                string[] valueNames = key.GetValueNames();
                foreach (string name in valueNames)
                {
                    // Names are compared ignoring case, as registry value names are
                    // case-insensitive; the raw value object is logged as found.
                    if (string.Compare(name, Win2003RegValueName, true) == 0)
                    {
                        object value = key.GetValue(name);
                        Print(
                            string.Format(@"FIPS Policy Enabled (HKLM\{0}\{1})", Win2003RegKey, Win2003RegValueName),
                            value);
                    }
                }
            }

            // 2008
            key = Registry.LocalMachine.OpenSubKey(Win2008RegKey);
            // A missing key gives null and that location is skipped without a message.
            if (key != null)
            {
                string[] valueNames = key.GetValueNames();
                foreach (string name in valueNames)
                {
                    if (string.Compare(name, Win2008RegValueName, true) == 0)
                    {
                        object value = key.GetValue(name);
                        Print(
                            string.Format(@"FIPS Policy Enabled (HKLM\{0}\{1})", Win2008RegKey, Win2008RegValueName),
                            value);
                    }
                }
            }        
        }
    }
}
