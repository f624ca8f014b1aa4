using System;

using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Memory.SNMP
{
    public class MemoryAlaxala6600s : AlaxalaMemoryPollerBase
    {
        public const string PollerType = "N.Memory.SNMP.Alaxala6600s";
        public override string SysObjectID { get { return "1.3.6.1.4.1.21839.1.2.12."; } }

        /// <summary>
        /// Both OID prefixes sit under model arc 12, the same arc that ends the sysObjectID prefix
        /// above.
        /// </summary>
        public MemoryAlaxala6600s() :base("N.Memory.SNMP.Alaxala6600s",
            "1.3.6.1.4.1.21839.2.2.12.2.2.1.1.12.", "1.3.6.1.4.1.21839.2.2.12.2.2.1.1.13.")
        {
        }
    }
}
