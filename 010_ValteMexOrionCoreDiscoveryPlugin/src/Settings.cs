using System.Configuration;

namespace ValteMex.Orion.Core.DiscoveryPlugin
{
    public enum CoreImportObjectType
    {
        Node,
        Volume
    }


    /// <summary>
    /// Duplicate-detection switches read from appSettings on every access; a missing or unparsable
    /// value means false.
    /// </summary>
    static class Settings
    {
        /// <summary>
        /// For debug purposes only. May be used to disable duplicate detection based on IP address.
        /// </summary>
        public static bool DisableIpAddressDuplicateDetector
        {
            get
            {
                bool b;
                // TryParse accepts only "true" or "false", ignoring case, so "1" or "yes" leave
                // the detector on.
                if (bool.TryParse(ConfigurationManager.AppSettings["DisableIpAddressDuplicateDetector"], out b))
                {
                    return b;
                }

                return false;
            }
        }

        /// <summary>
        /// For debug purposes only. May be used to disable duplicate detection based on MAC address.
        /// </summary>
        public static bool DisableMacDuplicateDetector
        {
            get
            {
                bool b;
                if (bool.TryParse(ConfigurationManager.AppSettings["DisableMacDuplicateDetector"], out b))
                {
                    return b;
                }

                return false;
            }
        }

        /// <summary>
        /// For debug purposes only. May be used to disable duplicate detection based on SysName.
        /// </summary>
        public static bool DisableSysNameDuplicateDetector
        {
            get
            {
                bool b;
                if (bool.TryParse(ConfigurationManager.AppSettings["DisableSysNameDuplicateDetector"], out b))
                {
                    return b;
                }

                return false;
            }
        }

        /// <summary>
        /// For debug purposes only. May be used to disable duplicate detection based on DNS name.
        /// </summary>
        public static bool DisableDNSDuplicateDetector
        {
            get
            {
                bool b;
                if (bool.TryParse(ConfigurationManager.AppSettings["DisableDNSDuplicateDetector"], out b))
                {
                    return b;
                }

                return false;
            }
        }
    }
}
