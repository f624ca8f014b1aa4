using System;
using System.Collections.Generic;
using System.Net;

using ValteMex.Common.Net;
using ValteMex.Logging;
using ValteMex.Net.SNMP;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.SharedCredentials;
using ValteMex.Orion.Core.Pollers.Node.Results;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Node.SNMP
{
    /// <summary>
    /// Subnets are read only when the device forwards IP. A non-router gets an empty list instead
    /// of null.
    /// </summary>
    public class RouterSnmpInventory : SnmpInventoryBase, IInventory
    {
        private static readonly Log log = new Log();

        /// <summary>
        /// The error number for a missing OID. Only this error is swallowed; any other
        /// SnmpResponseException is rethrown.
        /// </summary>
        private const uint SnmpNoSuchNameError = 31002;

        protected override InventoryResultBase DoInventory(
            InventorySettingsBase inventorySettings)
        {
            var result = new RouterInventoryResult();

            result.IpForwarding = GetIpForwarding();

            if (result.IpForwarding)
            {
                result.Subnets = GetSubnets();
            }
            else
            {
                result.Subnets = new List<Subnet>(0);
            }

            result.Outcome = ResultState.Success;

            return result;
        }

        private List<Subnet> GetSubnets()
        {
            var result = new List<Subnet>();
            try
            {
                // Retrieves IP network interfaces from IPv4 address table
                var subtree = "1.3.6.1.2.1.4.20.1.3";

                var coids = base.GetSubTree(subtree);
                
                foreach (var coid in coids)
                {
                    var ip = coid.OID.Substring(subtree.Length + 1);
                    var mask = coid.Value;

                    IPAddress addr;

                    // Host masks (/32), zero masks, unparsable or loopback addresses, and values
                    // HostHelper rejects are skipped, so only real networks are kept.
                    if (mask == "255.255.255.255"
                        || mask == "0.0.0.0"
                        || !IPAddress.TryParse(ip, out addr)
                        || IPAddress.IsLoopback(addr)
                        || !HostHelper.IsIpAddress(ip)
                        || !HostHelper.IsIpAddress(mask))
                        continue;
                        result.Add(new Subnet(ip, mask));
                }
            }
            catch (SnmpResponseException e)
            {
                if (e.ErrorNumber == SnmpNoSuchNameError)
                {
                    // certain OSes do not have IP table OID whatsoever
                    // returning empty IP mask list to make log less verbose
                    // and to avoid unnecessary calls
                    return result;
                }
                throw;
            }
            return result;
        }

        private bool GetIpForwarding()
        {
            try
            {
                var coid = base.GetOid(Oids.ipForwarding);
                // Only an Integer value of exactly 1 counts as forwarding. Any other value or type
                // means not a router.
                return coid.ValueType == SNMPValueType.Integer && coid.NumberValue == 1;
            }
            catch (SnmpResponseException e)
            {
                if (e.ErrorNumber == SnmpNoSuchNameError)
                {
                    // certain OSes do not have IP forwarding OID whatsoever
                    // assuming that SNMP responds with true empty response
                    // so we're not interested why the OID is not responding
                    // and returning false without notification
                    return false;
                }
                throw;
            }
        }

        // ReSharper disable once InconsistentNaming
        public static class Oids
        {
            public const string ipForwarding = "1.3.6.1.2.1.4.1.0";
            /// <summary>
            /// Same subtree literal that GetSubnets uses; the two must stay in sync.
            /// </summary>
            public const string ipEntNetMask = "1.3.6.1.2.1.4.20.1.3";
        }

        protected override InventoryResultBase CreateResultInstance()
        {
            return new RouterInventoryResult();
        }
    }
}
