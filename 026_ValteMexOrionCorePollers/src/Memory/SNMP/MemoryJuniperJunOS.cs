/*
 * Reads JunOS used-percent and total pairs for one mandatory entry and one optional entry, then
 * combines them into a single memory result. Values are scaled from MB to bytes. Inventory only
 * tests that the mandatory pair can be fetched.
 */
using System;
using System.Collections.Generic;

using ValteMex.Net.SNMP;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Memory.SNMP
{
    public class MemoryJuniperJunOS : MemoryPollerBase
    {
        public const string PollerType = "N.Memory.SNMP.JuniperJunOS";

        protected override PollerResultBase DoPoll()
        {
            LogPoll();
            double totalMemory = 0;
            double usedMemory = 0;

            List<COID> oids = GetOids(new List<string>
            {
             "1.3.6.1.4.1.2636.3.1.13.1.15.9.1.0.0", //SysTotalBuffer
             "1.3.6.1.4.1.2636.3.1.13.1.11.9.1.0.0"  //SysBufferUsage
            });

            totalMemory = Convert.ToDouble(oids[0].NumberValue);
            // Used memory is the percent share of this entry's total. For example, 25 percent of
            // 512 gives 128, before the MB scaling.
            usedMemory = Convert.ToDouble(oids[1].NumberValue) / 100 * totalMemory;

            // The second pair is optional. Any SnmpResponseException here is swallowed, and the
            // result then holds only the first pair's values.
            try
            {
                oids = GetOids(new List<string>
                {
                    "1.3.6.1.4.1.2636.3.1.13.1.15.9.2.0.0", //FlashDISKTotalMemory
                    "1.3.6.1.4.1.2636.3.1.13.1.11.9.2.0.0"  //FlashDISKBufferUsage
                });
                
                double diskTotal = Convert.ToDouble(oids[0].NumberValue);
                totalMemory += diskTotal;
                usedMemory += Convert.ToDouble(oids[1].NumberValue) / 100 * diskTotal;
            }
            catch (SnmpResponseException)
            {
            }


            // the JunOS values seem to be in MB not in KB so we must convert it
            return new BasicMemoryResult
            {
                Outcome = ResultState.Success,
                TotalMemory = totalMemory * 1048576,
                UsedMemory = usedMemory * 1048576
            };
        }

        public override PollerDescription Description
        {
            get
            {
                return new PollerDescription
                {
                    PollerType = PollerType,
                    ResultType = typeof(BasicMemoryResult).Name
                };
            }
        }

        protected override PollerResultBase CreateResultInstance()
        {
            return new BasicMemoryResult();
        }

        /// <summary>
        /// Support only depends on whether the first get throws. The values it returns are not
        /// checked.
        /// </summary>
        protected override InventoryPollerResult DoInventory()
        {
            try
            {
                List<COID> oids = GetOids(new List<string>
                {
                 "1.3.6.1.4.1.2636.3.1.13.1.15.9.1.0.0", //SysTotalBuffer
                 "1.3.6.1.4.1.2636.3.1.13.1.11.9.1.0.0"  //SysBufferUsage
                });

                return InventoryPollerResult.SupportedResult;
            }
            catch (SnmpResponseException snmpex)
            {
                // SNMP error 31002 means not supported. Any other SNMP error is rethrown.
                if (snmpex.ErrorNumber == 31002) /* Expected error, don't rethrow */
                    return InventoryPollerResult.NotSupportedResult;

                throw;
            }
        }
    }
}
