/*
 * Shared SNMP base for topology pollers. It supplies the inventory entry point, VLAN-scoped
 * querying and three lazily loaded static switches. Per-VLAN reads follow a fixed order:
 * SaveOriginalCommunityOrContext swaps in a copy of the credentials and remembers the v2 community
 * or v3 context. InjectVlanInfo then rewrites that copy for each VLAN, and restores the original
 * for null or non-positive IDs. DetectOIDSupportForVLANs probes an OID VLAN by VLAN, with the
 * fast-inventory settings limiting how many misses it tolerates, and GetPortIDs decodes hex port
 * strings through caller-supplied callbacks.
 */
using System;
using System.Collections.Generic;
using ValteMex.Logging;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Models.Credentials;
using ValteMex.Orion.Core.Pollers.Topology.Results;
using ValteMex.Orion.Core.Pollers.Topology.Settings;
using ValteMex.Orion.Core.SharedCredentials;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Topology.SNMP
{
    public abstract class TopologyPollerBase : SnmpPollerBase, IInventory
    {
        /// <summary>
        /// These hold the remembered community or context and whether it was saved. They are per
        /// instance and shared by the save and inject methods.
        /// </summary>
        private string originalCommunityOrContext;
        private bool saved;

        #region Configuration

        /// <summary>
        /// Null until the first read of any of the three properties, which loads all three at once.
        /// The fields are static, so every poller in the process shares them.
        /// </summary>
        private static bool? enableFastTopologyInventory;
        private static int? fastTopologyInventoryMaxRetries;
        private static bool? fullL2Inventory;

        /// <summary>
        /// Enable Fast Topology Inventory
        /// </summary>
        public static bool EnableFastTopologyInventory
        {
            get
            {
                if (!enableFastTopologyInventory.HasValue)
                {
                    LoadConfiguration();
                }

                return enableFastTopologyInventory.Value;
            }
            // Internal setters override configuration. LoadConfiguration still overwrites all
            // three fields if another property is read first while its own field is null.
            internal set { enableFastTopologyInventory = value; }
        }

        /// <summary>
        /// Fast Topology Inventory Max Retries
        /// </summary>
        public static int FastTopologyInventoryMaxRetries
        {
            get
            {
                if (!fastTopologyInventoryMaxRetries.HasValue)
                {
                    LoadConfiguration();
                }

                return fastTopologyInventoryMaxRetries.Value;
            }
            internal set { fastTopologyInventoryMaxRetries = value; }
        }

        /// <summary>
        /// Full L2 Inventory
        /// </summary>
        public static bool FullL2Inventory
        {
            get
            {
                if (!fullL2Inventory.HasValue)
                {
                    LoadConfiguration();
                }

                return fullL2Inventory.Value;
            }
            internal set { fullL2Inventory = value; }
        }

        /// <summary>
        /// Reads the calling assembly's configuration, with defaults of true, 9 and true for the
        /// three settings.
        /// </summary>
        private static void LoadConfiguration()
        {
            var configuration = ValteMex.Orion.Core.Common.ConfigurationHelper.GetCallingAssemblyConfiguration();

            var enableFastTopology = configuration.GetBool("EnableFastTopologyInventory", true);
            var fastTopologyMaxRetries = configuration.GetInt("FastTopologyInventoryMaxRetries", 9);
            var fullL2 = configuration.GetBool("FullL2Inventory", true);

            // A zero or negative retry limit means no limit: Int32.MaxValue makes every i < limit
            // check in DetectOIDSupportForVLANs pass.
            if (fastTopologyMaxRetries <= 0)
            {
                fastTopologyMaxRetries = Int32.MaxValue;
            }

            enableFastTopologyInventory = enableFastTopology;
            fastTopologyInventoryMaxRetries = fastTopologyMaxRetries;
            fullL2Inventory = fullL2;
        }

        #endregion

        /// <summary>
        /// Validates and stores the global settings, node settings and credentials before the
        /// abstract DoInventory runs, so subclasses can rely on Globals, Settings and Credentials.
        /// </summary>
        public InventoryResultBase DoInventory(GlobalSettingsBase globalSettings, SettingsBase nodeSettings,
            InventorySettingsBase inventorySettings, Credential credentials)
        {
            Globals = SettingsHelper.ValidateGlobalSettings<SnmpGlobalSettings>(globalSettings);
            Settings = SettingsHelper.ValidateSettings<SnmpSettings>(nodeSettings);
            Credentials = SettingsHelper.ValidateCredentials<SnmpCredentials>(credentials);
            try
            {
                var result = DoInventory(inventorySettings);
                return result;
            }
            catch (SnmpResponseException ex)
            {
                return new InventoryPollerResult
                {
                    Outcome = ResultState.Failed,
                    Error = new ResultError(ex.ErrorNumber, ex.Message)
                };
            }
        }

        protected void LogDebugMessage(string message)
        {
            // Appends the poller type, target IP, agent port and protocol version. Settings must
            // already be assigned, as the public DoInventory does.
            if (log.IsDebugEnabled)
            {
                log.DebugFormat("{0} (PollerType:{1} on IP:{2}, Port:{3}, ProtocolVersion:{4})", message,
                    Description.PollerType, Settings.TargetIP, Settings.AgentPort, Settings.ProtocolVersion);
            }
        }

        /// <summary>
        /// Returns supported as soon as one VLAN answers a get-next inside getNextOid. It also
        /// writes SupportsIndexing back into the caller's settings, and a NotSupported value stored
        /// there makes a later call with the same settings return at once.
        /// </summary>
        protected InventoryPollerResult DetectOIDSupportForVLANs(string getNextOid, VlanIDsInventorySettings settings)
        {
            if (settings.SupportsIndexing == VlanIDsInventorySettings.IndexingSupportOptions.NotSupported)
            {
                return InventoryPollerResult.NotSupportedResult;
            }
            
            if (settings.VlanIDs.Length == 0)
            {
                return InventoryPollerResult.NotSupportedResult;
            }

            try
            {
                // From here InjectVlanInfo may run. The finally block puts back the original
                // community or context, however the loop ends.
                SaveOriginalCommunityOrContext();

                var getNextOidWithMissingDotCorrected = SnmpHelper.CorrectMissingDotInOID(getNextOid);
                for (var i = 0; i < settings.VlanIDs.Length; i++)
                {
                    var vlanId = settings.VlanIDs[i];
                    if (log.IsDebugEnabled)
                    {
                        log.DebugFormat("Detecting OID {0} support on VLAN {1}", getNextOidWithMissingDotCorrected,
                            vlanId);
                    }

                    try
                    {
                        InjectVlanInfo(vlanId);

                        var ret = GetNextOid(getNextOidWithMissingDotCorrected);

                        // Any SNMP answer, even one outside the subtree, shows that the device
                        // accepts the VLAN-scoped credentials.
                        settings.SupportsIndexing =
                            VlanIDsInventorySettings.IndexingSupportOptions.Supported;

                        if (ret.Count == 1 &&
                            ret[0].OID.StartsWith(getNextOidWithMissingDotCorrected, StringComparison.OrdinalIgnoreCase))
                        {
                            if (log.IsDebugEnabled)
                            {
                                log.DebugFormat("Topology OID {0} is supported on VLAN {1}",
                                    getNextOidWithMissingDotCorrected, vlanId);
                            }

                            return InventoryPollerResult.SupportedResult;
                        }

                        if (log.IsDebugEnabled)
                        {
                            log.DebugFormat("Topology OID {0} is NOT supported on VLAN {1}, missing",
                                getNextOidWithMissingDotCorrected, vlanId);
                        }

                        // With fast inventory on, misses are tolerated while i <
                        // FastTopologyInventoryMaxRetries. With the default of 9, VLANs at indexes
                        // 0 to 8 may miss and a miss at index 9 returns not supported, so at most
                        // ten VLANs are probed. With fast inventory off, every VLAN is tried.
                        if (EnableFastTopologyInventory)
                        {
                            if (i < FastTopologyInventoryMaxRetries)
                            {
                                continue;
                            }

                            log.Debug("Fast Topology Inventory Max Retries limit reached");

                            return InventoryPollerResult.NotSupportedResult;
                        }
                    }
                    catch (SnmpResponseException ex)
                    {
                        if (log.IsDebugEnabled)
                        {
                            log.DebugFormat("Topology OID {0} is NOT supported on VLAN {1}, SNMP Error {2}",
                                getNextOidWithMissingDotCorrected, vlanId, ex.ErrorNumber);
                        }

                        // With fast inventory off, every SNMP error just moves on to the next
                        // VLAN.
                        if (!EnableFastTopologyInventory)
                        {
                            continue;
                        }

                        // NoSuchName counts as a miss on a working VLAN context, so indexing is
                        // still marked supported. Any other error marks indexing not supported and
                        // ends the probe.
                        if (ex.ErrorNumber == ValteMex.Common.Snmp.ErrorCode.ERROR_CODE_NO_SUCH_NAME)
                        {
                            if (i < FastTopologyInventoryMaxRetries)
                            {
                                settings.SupportsIndexing =
                                    VlanIDsInventorySettings.IndexingSupportOptions.Supported;

                                continue;
                            }

                            log.Debug("Fast Topology Inventory Max Retries limit reached");

                            return InventoryPollerResult.NotSupportedResult;
                        }
                        
                        settings.SupportsIndexing =
                            VlanIDsInventorySettings.IndexingSupportOptions.NotSupported;
                        
                        return InventoryPollerResult.NotSupportedResult;
                    }
                }

                // Reached when every VLAN was tried without a hit.
                return InventoryPollerResult.NotSupportedResult;
            }
            finally
            {
                InjectVlanInfo(null);
            }
        }

        /// <summary>
        /// Must run before any InjectVlanInfo. saved becomes true only for v2 or v3 credentials,
        /// and a later call then throws, so each instance gets one VLAN pass. The credentials are
        /// replaced by a new object built from the current one, so later VLAN rewrites change that
        /// new object, not the one set before.
        /// </summary>
        protected void SaveOriginalCommunityOrContext()
        {
            if (saved)
            {
                throw new InvalidOperationException("SaveOriginalCommunityOrContext() was called already");
            }

            originalCommunityOrContext = null;
            if (Credentials is SnmpCredentialsV2)
            {
                var credentials = new SnmpCredentialsV2((SnmpCredentialsV2) Credentials);

                originalCommunityOrContext = credentials.Community;
                Credentials = credentials;
                saved = true;
            }
            else if (Credentials is SnmpCredentialsV3)
            {
                var credentials = new SnmpCredentialsV3((SnmpCredentialsV3) Credentials);

                originalCommunityOrContext = credentials.Context;
                Credentials = credentials;
                saved = true;
            }
        }

        /// <summary>
        /// Throws unless a save succeeded. For v2, community abc with VLAN 10 becomes abc@10; for
        /// v3, the context becomes vlan-10. A null, zero or negative ID puts back the saved
        /// community or context.
        /// </summary>
        protected void InjectVlanInfo(int? vlanId)
        {
            if (!saved)
            {
                throw new InvalidOperationException("Need to call SaveOriginalCommunityOrContext() before InjectVlanInfo()");
            }

            if (Credentials is SnmpCredentialsV2)
            {
                var credentials = (SnmpCredentialsV2) Credentials;
                if (vlanId.HasValue && vlanId.Value > 0)
                {
                    credentials.Community = String.Format("{0}@{1}", originalCommunityOrContext, vlanId.Value);
                }
                else
                {
                    credentials.Community = originalCommunityOrContext;
                }
            }
            else if (Credentials is SnmpCredentialsV3)
            {
                var credentials = (SnmpCredentialsV3) Credentials;
                if (vlanId.HasValue && vlanId.Value > 0)
                {
                    credentials.Context = String.Format("vlan-{0}", vlanId.Value);
                }
                else
                {
                    credentials.Context = originalCommunityOrContext;
                }
            }
        }

        protected abstract InventoryResultBase DoInventory(InventorySettingsBase inventorySettings);

        /// <summary>
        /// Decodes a hex string one digit at a time. Each non-'0' digit's value (0 to 15, or -1 for
        /// a non-hex character) is passed to portIdAddAction with the current port ID. After each
        /// digit, portId grows by portIdIncrementFunction of the new position. Example: input A0,
        /// initial ID 1 and an increment of 4 call the action once, with port 1 and value 10. Null
        /// or empty input returns an empty list, and exceptions are logged and rethrown.
        /// </summary>
        protected List<Int32> GetPortIDs(string input, int initialPortId, Func<int, int> portIdIncrementFunction, Action<List<int>, int, int> portIdAddAction)
        {
            var result = new List<Int32>();

            if (log.IsDebugEnabled) log.DebugFormat("GetPortIDs({0})", input);
            if (String.IsNullOrEmpty(input)) return result;

            try
            {
                var idx = 0;
                int portId = initialPortId;
                while (idx < input.Length)
                {
                    if (input[idx] != '0')
                    {
                        int i = "0123456789ABCDEF".IndexOf(Char.ToUpper(input[idx]));
                        portIdAddAction(result, portId, i);
                    }
                    idx++;
                    portId += portIdIncrementFunction(idx);
                }
            }
            catch (Exception ex)
            {
                log.ErrorFormat("GetPortIDs({0}) failed. Details: {1}", input, ex.Message);
                throw;
            }

            return result;
        }
    }
}
