using System;

using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Memory.SNMP
{
    public class MemoryAlaxala6300s : AlaxalaMemoryPollerBase
    {
        public const string PollerType = "N.Memory.SNMP.Alaxala6300s";
        public override string SysObjectID { get { return "1.3.6.1.4.1.21839.1.2.8."; } }

        /// <summary>
        /// Both OID prefixes sit under model arc 8, the same arc that ends the sysObjectID prefix
        /// above.
        /// </summary>
        public MemoryAlaxala6300s() :base("N.Memory.SNMP.Alaxala6300s",
            "1.3.6.1.4.1.21839.2.2.8.2.2.1.1.12.", "1.3.6.1.4.1.21839.2.2.8.2.2.1.1.13.")
        {
        }
    }
}
