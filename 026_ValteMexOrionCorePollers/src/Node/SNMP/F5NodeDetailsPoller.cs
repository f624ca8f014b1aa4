/*
 * Polls F5 devices over SNMP for standard system values plus F5 product and platform values,
 * filling an F5NodeDetailsResult. DoPoll requests all OIDs in one TryGetOids call, maps each
 * returned value to a field by OID prefix, and treats the node as unsupported when no sysObjectID
 * comes back. MAC addresses are walked only when the NodeDetailsPollerSettings ask for them.
 * DoInventory is a smaller check that requests only the product name OID. PollerType is the key
 * F5NodeDetailsBackgroundInventory stores in poller assignments.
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
    public class F5NodeDetailsPoller : NodePollerBase
    {
        /// <summary>
        /// Shared by every instance. PollerType is a const, so it already has its value when this
        /// static initializer runs.
        /// </summary>
        private static PollerDescription _description = new PollerDescription
                                                           {
                                                               PollerType = PollerType,
                                                               ResultType = typeof (F5NodeDetailsResult).Name
                                                           };

        private const string sysProductName = "1.3.6.1.4.1.3375.2.1.4.1.0";
        private const string sysProductVersion = "1.3.6.1.4.1.3375.2.1.4.2.0";
        private const string sysProductBuild = "1.3.6.1.4.1.3375.2.1.4.3.0";
        private const string sysProductEdition = "1.3.6.1.4.1.3375.2.1.4.4.0";
        private const string sysPlatformInfoMarketingName = "1.3.6.1.4.1.3375.2.1.3.5.2.0";

        public const string PollerType = "N.Details.SNMP.F5";

        public override PollerDescription Description
        {
            get { return _description; }
        }

        private InventoryPollerSettings InventorySettings { get; set; }
        private NodeDetailsPollerSettings PollerSettings { get; set; }

        protected override PollerResultBase CreateResultInstance()
        {
            return new F5NodeDetailsResult();
        }

        protected override PollerResultBase DoPoll(PollerSettingsBase pollerSettings)
        {
            // ValidatePollerSettings converts the incoming settings to NodeDetailsPollerSettings,
            // and CollectMAC is read from this property after the scalar values are mapped.
            PollerSettings = pollerSettings.ValidatePollerSettings<NodeDetailsPollerSettings>();				

            if (log.IsDebugEnabled)
            {
                log.DebugFormat("Job for {0} starting.", Settings.TargetIP);
            }

            var result = new F5NodeDetailsResult();
            var supported = false;

            // Fields whose OID is not among the returned entries keep their defaults. Only a
            // returned sysObjectID marks the device as supported.
            var coidss = TryGetOids(
                new List<string>
                    {
                        "1.3.6.1.2.1.1.2.0", 
                        "1.3.6.1.2.1.1.1.0", 
                        "1.3.6.1.2.1.1.5.0", 
                        "1.3.6.1.2.1.1.6.0",
                        "1.3.6.1.2.1.1.4.0", 
                        "1.3.6.1.2.1.1.7.0",
                        sysProductName,
                        sysProductVersion,
                        sysProductBuild,
                        sysProductEdition,
                        sysPlatformInfoMarketingName
                    });

            foreach (var coid in coidss)
            {
                // Matching is by prefix in an else-if chain, so each returned entry fills at most
                // one field. The standard OIDs under 1.3.6.1.2.1 and the product OIDs under
                // 1.3.6.1.4.1 cannot prefix each other.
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
                    // A null value becomes an empty string before trailing CR and LF characters
                    // are trimmed, so Location is never null once this OID is returned.
                    result.Location = (SecureString(coid.Value) ?? string.Empty).TrimEnd(new []{'\n', '\r'});
                }
                else if (coid.OID.StartsWith("1.3.6.1.2.1.1.4.0"))
                {
                    result.Contact = SecureString(coid.Value);
                }
                else if (coid.OID.StartsWith("1.3.6.1.2.1.1.7.0"))
                {
                    int value;
                    // A value that does not parse as an int leaves SysServices unchanged instead
                    // of failing the poll.
                    if(int.TryParse(coid.Value, out value))
                    {
                        result.SysServices = value;
                    }
                }
                else if (coid.OID.StartsWith(sysProductName))
                {
                    result.ProductName = SecureString(coid.Value);
                }
                else if (coid.OID.StartsWith(sysProductVersion))
                {
                    result.ProductVersion = SecureString(coid.Value);
                }
                else if (coid.OID.StartsWith(sysProductBuild))
                {
                    result.ProductBuild = SecureString(coid.Value);
                }
                else if (coid.OID.StartsWith(sysProductEdition))
                {
                    result.ProductEdition = SecureString(coid.Value);
                }
                else if (coid.OID.StartsWith(sysPlatformInfoMarketingName))
                {
                    result.PlatformInfoMarketingName = SecureString(coid.Value);
                }
            }

            // Without sysObjectID the poll stops here with NotSupported and error 31002, and the
            // MAC walk is skipped.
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
					// Each walked entry's hex value goes through MacAddressesHelper.TryParse, and
					// entries it turns into null or empty strings are dropped.
					result.MAC = oids
						.Select(n => MacAddressesHelper.TryParse(n.HexValue))
						.Where(n => !string.IsNullOrEmpty(n))
						.ToArray();
				}
				catch (SnmpResponseException ex)
				{
					// A failed MAC walk is only logged. The poll still ends as Success, just
					// without MAC values from this walk.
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
            // The device counts as supported only when the product name OID returns a non-null
            // value; nothing else is requested.
            var pvalue = GetOid(sysProductName);
            if(pvalue == null )
            {
                return InventoryPollerResult.NotSupportedResult;
            }
            return InventoryPollerResult.SupportedResult;
        }
    }
}
