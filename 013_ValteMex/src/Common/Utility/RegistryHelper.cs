using Microsoft.Win32;
using System;

namespace ValteMex.Common.Utility
{
    /// <summary>
    /// Class containg registry helper methods and properties
    /// </summary>
    public class RegistryHelper
    {
        /// <summary>
        /// Registry key for local machine\Software\ or local machine\Software\Wow6432Node\
        /// </summary>
        public static RegistryKey LocalMachineSoftware32
        {
            get
            {
                // An 8-byte pointer means a 64-bit process, whose 32-bit view of Software is under
                // Wow6432Node.
                if (Is64BitProcess)
                {
                    return Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node");//redir to wow6432node
                }
                // The caller owns the returned key and should dispose it; null is returned if the
                // key is missing.
                return Registry.LocalMachine.OpenSubKey(@"Software");
            }
        }

        /// <summary>
        /// Is process running as 64bit process or 32 bit process
        /// </summary>
        private static bool Is64BitProcess
        {
            get
            {
                return IntPtr.Size == 8;
            }
        }
    }
}
