/*
 * Polls any SNMP node for its standard system values and, when asked, its MAC addresses, filling a
 * NodeDetailsResult. DoPoll reads six scalar OIDs in one TryGetOids call and maps them to fields
 * by OID prefix. It reports NotSupported with error 31002 when no sysObjectID is returned.
 * DoInventory reports every node as supported. This generic poller type is the assignment
 * F5NodeDetailsBackgroundInventory deletes and replaces with the F5 type when an F5 device is
 * found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Net;
using ValteMex.Net.SNMP;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Pollers.Node.Results;
using ValteMex.Orion.Core.Pollers.Node.Settings;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Node.SNMP
{
    public class NodeDetailsPoller : NodePollerBase
    {
        private static PollerDescription _description = new PollerDescription
                                                           {
                                                               PollerType = PollerType,
                                                               ResultType = typeof (NodeDetailsResult).Name
                                                           };

        public const string PollerType = "N.Details.SNMP.Generic";

        public override PollerDescription Description
        {
            get { return _description; }
        }

        private InventoryPollerSettings InventorySettings { get; set; }
        private NodeDetailsPollerSettings PollerSettings { get; set; }

        protected override PollerResultBase CreateResultInstance()
        {
            return new NodeDetailsResult();
        }

        protected override PollerResultBase DoPoll(PollerSettingsBase pollerSettings)
        {
            // CollectMAC is read from this property after the scalar values are mapped.
            PollerSettings = pollerSettings.ValidatePollerSettings<NodeDetailsPollerSettings>();				

            if (log.IsDebugEnabled)
            {
                log.DebugFormat("Job for {0} starting.", Settings.TargetIP);
            }

            var result = new NodeDetailsResult();
            var supported = false;

            // Only a returned sysObjectID sets supported. Any other OID that is missing just
            // leaves its field at the default.
            var coidss = TryGetOids(
                new List<string>
                    {
                        "1.3.6.1.2.1.1.2.0", 
                        "1.3.6.1.2.1.1.1.0", 
                        "1.3.6.1.2.1.1.5.0", 
                        "1.3.6.1.2.1.1.6.0",
                        "1.3.6.1.2.1.1.4.0", 
                        "1.3.6.1.2.1.1.7.0", 
                    });

            foreach (var coid in coidss)
            {
                if (coid.OID.StartsWith("1.3.6.1.2.1.1.2.0"))
                {
                    supported = true;
                    result.VendorOID = coid.Value;
                }
                else if (coid.OID.StartsWith("1.3.6.1.2.1.1.1.0"))
                {
                    result.Description = SecureString(coid.Value);
                }
                else if (coid.OID.StartsWith("1.3.6.1.2.1.1.5.0"))
                {
                    result.SysName = SecureString(coid.Value);
                }
                else if (coid.OID.StartsWith("1.3.6.1.2.1.1.6.0"))
                {
                    // A null value becomes an empty string before trailing CR and LF are trimmed,
                    // so a returned location is never stored as null.
                    result.Location = (SecureString(coid.Value) ?? string.Empty).TrimEnd(new []{'\n', '\r'});
                }
                else if (coid.OID.StartsWith("1.3.6.1.2.1.1.4.0"))
                {
                    result.Contact = SecureString(coid.Value);
                }
                else if (coid.OID.StartsWith("1.3.6.1.2.1.1.7.0"))
                {
                    int value;
                    // Text that does not parse leaves SysServices at its default rather than
                    // failing the poll.
                    if(int.TryParse(coid.Value, out value))
                    {
                        result.SysServices = value;
                    }
                }
            }

            // Returning early here skips the MAC walk and leaves Outcome as NotSupported. The
            // Success below is reached only after this check passes.
            if (!supported)
            {
                if (log.IsDebugEnabled)
                {
                    log.DebugFormat("Job for {0} failed, missing SysObjectID in device MIB.", Settings.TargetIP);
                }

                result.Outcome = ResultState.NotSupported;
                result.Error = new ResultError(31002, "Missing SysObjectID in device MIB");

                return result;
            }

			// if MAC poller is disabled, we are collecting MAC addresses during Details & MAC addresses poll
			if (PollerSettings.CollectMAC)
			{
				try
				{
					// MAC addresses

					var oids = GetSubTree("1.3.6.1.2.1.2.2.1.6");
					// Entries whose hex value MacAddressesHelper.TryParse turns into null or empty
					// are dropped, so MAC holds only parsed addresses.
					result.MAC = oids
						.Select(n => MacAddressesHelper.TryParse(n.HexValue))
						.Where(n => !string.IsNullOrEmpty(n))
						.ToArray();
				}
				catch (SnmpResponseException ex)
				{
					// An SNMP error during the walk is logged at debug level and swallowed, and
					// the details still come back as Success.
					log.Debug(string.Format("Job for {0} failed to poll MAC addresses", Settings.TargetIP), ex);
				}
			}
			else
			{
				if (log.IsDebugEnabled)
				{
					log.DebugFormat("Job for {0} skipping MAC addresses poll", Settings.TargetIP);
				}
			}

            result.Outcome = ResultState.Success;

            if (log.IsDebugEnabled)
            {
                log.DebugFormat("Job for {0} finished.", Settings.TargetIP);
            }

            return result;
        }

        protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
        {
            // Reports the node as supported without sending any SNMP request.
            return new InventoryPollerResult { IsSupported = true, Outcome = ResultState.Success, };
        }
    }
}
