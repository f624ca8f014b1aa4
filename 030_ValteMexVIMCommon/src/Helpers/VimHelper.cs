/*
 * Maps a product name to a device type label or an entity type name, using case-insensitive
 * substring matches. "ESX" is tested before "vCenter", so a name containing both maps to the ESX
 * result. "ESXi" also matches "ESX". For example, "VMware ESXi 7.0" gives "VMware ESX Server" and
 * "Orion.VIM.Hosts".
 */
using System;
using ValteMex.Logging;
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;
using System.Web.Script.Serialization;
using System.Xml.Schema;

namespace ValteMex.VIM.Common.Helpers
{
    public static class VimHelper
    {
        /// <summary>
        /// Converts vman productName into Device Type. Case-insensitive comparison.
        /// </summary>
        /// <exception cref="ArgumentNullException">vmwareProductName is null</exception>
        /// <param name="vmwareProductName">Vman vmwareProductName</param>
        /// <returns>Device Type</returns>
        public static string GetVmwareDeviceType(string vmwareProductName)
        {
            if (vmwareProductName == null)
            {
                throw new ArgumentNullException("vmwareProductName");
            }

            // IndexOf returns -1 when the text is absent, so any position, including 0, counts as
            // a match.
            if (vmwareProductName.IndexOf("ESX", StringComparison.InvariantCultureIgnoreCase) != -1)
            {
                return "VMware ESX Server";
            }
            else if (vmwareProductName.IndexOf("vCenter", StringComparison.InvariantCultureIgnoreCase) != -1)
            {
                return "VMware vCenter Server";
            }
            else
            {
                // An unrecognized name is returned unchanged as its own device type.
                return vmwareProductName;
            }
        }

        /// <summary>
        /// Converts vman productName into Entity Type. Case-insensitive comparison.
        /// </summary>
        /// <exception cref="ArgumentNullException">vmwareProductName is null</exception>
        /// <param name="vmwareProductName">Vman vmwareProductName</param>
        /// <returns>Entity Type</returns>
        public static string GetVmwareEntityType(string vmwareProductName)
        {
            if (vmwareProductName == null)
            {
                throw new ArgumentNullException("vmwareProductName");
            }

            if (vmwareProductName.IndexOf("ESX", StringComparison.InvariantCultureIgnoreCase) != -1)
            {
                return "Orion.VIM.Hosts";
            }
            else if (vmwareProductName.IndexOf("vCenter", StringComparison.InvariantCultureIgnoreCase) != -1)
            {
                return "Orion.VIM.VCenters";
            }
            else
            {
                // The entity type has no fallback, so callers must handle null for unrecognized
                // products.
                return null;
            }
        }
    }
}
