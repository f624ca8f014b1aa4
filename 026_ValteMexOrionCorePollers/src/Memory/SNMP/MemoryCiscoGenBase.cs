/*
 * Shared base for the Cisco memory pollers. It provides a default single-result factory and a
 * helper that adds six Cisco buffer counters to an existing memory result.
 */
using System;
using System.Collections.Generic;

using ValteMex.Net.SNMP;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Memory.SNMP
{
    public abstract class MemoryCiscoGenBase : MemoryPollerBase
    {

        protected override PollerResultBase CreateResultInstance()
        {
            return new CiscoMemoryResult();
        }

        /// <summary>
        /// Reads all six scalars in one GetOids call and maps the replies by position, so the
        /// request list order must match the indexes 0 to 5 below. The same instance is returned;
        /// with error 31002 it comes back with Buffers left unassigned.
        /// </summary>
        public CiscoMemoryResult PollBuffers(CiscoMemoryResult result)
        {
            // A null argument is rejected before any SNMP traffic happens.
            if (result == null)
                throw new ArgumentNullException("result");

            try
            {
                List<COID> oidOuts = GetOids(new List<string>
                {
                    Oids.CiscoBufferBgMiss,
                    Oids.CiscoBufferHgMiss,
                    Oids.CiscoBufferLgMiss,
                    Oids.CiscoBufferMdMiss,
                    Oids.CiscoBufferNoMem,
                    Oids.CiscoBufferSmMiss
                });
                result.Buffers = new CiscoBufferResult
                {
                    BufferBgMiss = (double)oidOuts[0].NumberValue,
                    BufferHgMiss = (double)oidOuts[1].NumberValue,
                    BufferLgMiss = (double)oidOuts[2].NumberValue,
                    BufferMdMiss = (double)oidOuts[3].NumberValue,
                    BufferNoMem = (double)oidOuts[4].NumberValue,
                    BufferSmMiss = (double)oidOuts[5].NumberValue
                };
            }
            catch (SnmpResponseException snmpex)
            {
                if (snmpex.ErrorNumber != 31002) /* Expected error, don't rethrow */
                    throw;
            }

            return result;
        }

        /// <summary>
        /// Scalar OIDs ending in .0, so each one is fetched with a plain get rather than a walk.
        /// </summary>
        public static class Oids
        {
            public const string CiscoBufferNoMem = "1.3.6.1.4.1.9.2.1.47.0";
            public const string CiscoBufferSmMiss = "1.3.6.1.4.1.9.2.1.19.0";
            public const string CiscoBufferMdMiss = "1.3.6.1.4.1.9.2.1.27.0";
            public const string CiscoBufferBgMiss = "1.3.6.1.4.1.9.2.1.35.0";
            public const string CiscoBufferLgMiss = "1.3.6.1.4.1.9.2.1.43.0";
            public const string CiscoBufferHgMiss = "1.3.6.1.4.1.9.2.1.67.0";
        }
    }
}
