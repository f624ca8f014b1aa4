/*
 * Ties one device family's sysObjectID prefix to a pair of per-model table OID prefixes, columns 7
 * and 8, on the shared Alaxala memory poller base.
 */
using System;

using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Memory.SNMP
{
    public class MemoryAlaxala1240s : AlaxalaMemoryPollerBase
    {
        public const string PollerType = "N.Memory.SNMP.Alaxala1240s";

        public override string SysObjectID { get { return "1.3.6.1.4.1.21839.1.2.13."; } }

        /// <summary>
        /// Both OID prefixes sit under model arc 13, the same arc that ends the sysObjectID prefix
        /// above.
        /// </summary>
        public MemoryAlaxala1240s() : base("N.Memory.SNMP.Alaxala1240s",
            "1.3.6.1.4.1.21839.2.2.13.2.1.2.1.7.", "1.3.6.1.4.1.21839.2.2.13.2.1.2.1.8.")
        {
        }
    }
}
