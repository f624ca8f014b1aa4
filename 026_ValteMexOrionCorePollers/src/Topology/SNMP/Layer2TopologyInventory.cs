/*
 * Works out which layer-2 topology pollers an SNMP device supports and merges their poller types
 * into one Layer2TopologyInventoryResult. VLAN support is checked first; if it is found, a VLAN
 * poller is run once to get the device's VLAN IDs. VLAN 1 is moved to the front of that list, the
 * rest are shuffled, and the list is stored in vlanInventorySettings. The layer-2 and port-map
 * inventories then run with vlanInventorySettings, while CDP, LLDP and STP run with the plain
 * settings. Their error results decide whether the whole inventory fails, and if it does not,
 * port-to-VLAN mapping is collected.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Core.Pollers.Topology.Results;
using ValteMex.Orion.Core.Pollers.Topology.Settings;
using ValteMex.Orion.Core.SharedCredentials;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Topology.SNMP
{
    /// <summary>
    /// SNMP Collection of Layer2 data
    /// </summary>
    public class Layer2TopologyInventory : SnmpInventoryBase
    {
        /// <summary>
        /// Each sub-inventory object is created once per instance and reused on every DoInventory
        /// call.
        /// </summary>
        internal IInventory layer2Inventory = new Layer2SnmpInventory();
        internal IInventory vlansInventory = new VlanSnmpInventory();
        internal IInventory portsMapInventory = new PortsSnmpInventory();
        internal IInventory cdpInventory = new CdpSnmpInventory();
        internal IInventory lldpInventory = new LldpSnmpInventory();
        internal IInventory stpInventory = new StpSnmpInventory();
        /// <summary>
        /// The VLAN poller is created on first use from the first poller type that the VLAN
        /// inventory reports. After that it is kept, so later calls reuse the same poller even if
        /// the reported types differ.
        /// </summary>
        internal IPoller vlanPoller = null;
        internal IPoller portPoller = null;

        /// <summary>
        /// Layer2TopologyInventorySettings
        /// </summary>
        public Layer2TopologyInventorySettings InventorySettings { get; set; }

        /// <summary>
        /// Overrides if need to initialize specific InventoryResult object.
        /// </summary>
        /// <returns>new Layer2TopologyInventoryResult object</returns>
        protected override InventoryResultBase CreateResultInstance()
        {
            return new Layer2TopologyInventoryResult { };
        }

        /// <summary>
        /// Overrides if need to do some actions for collection of layer2 topology inventory
        /// </summary>
        /// <param name="inventorySettings">Inventory settings</param>
        protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
        {
            // Stored in the property because later steps read SysObjectID and IsOneShotInventory
            // from it.
            InventorySettings = SettingsHelper.ValidateInventorySettings<Layer2TopologyInventorySettings>(inventorySettings);

            // Starts as Success and is changed only by the all-topology-failed branch or by the
            // VLAN-only cleanup branch.
            var inventoryResult = new Layer2TopologyInventoryResult { Outcome = ResultState.Success, };
            ResultError vlanInventoryError = null;

            // VlanIDs stays an empty array with NotDetected indexing unless the VLAN poll returns
            // IDs. The layer-2 and port-map inventories then run with that empty list.
            VlanIDsInventorySettings vlanInventorySettings = new VlanIDsInventorySettings()
            {
                SysObjectID = InventorySettings.SysObjectID,
                VlanIDs = new int[0],
                SupportsIndexing = VlanIDsInventorySettings.IndexingSupportOptions.NotDetected
            };

            #region discover vlans

            InventoryPollersResult vlansInventoryResult = vlansInventory.DoInventory(Globals, Settings, InventorySettings, Credentials) as InventoryPollersResult;

            // A non-empty PollerTypes list is required because the poller is built from
            // PollerTypes[0].
            if (vlansInventoryResult != null && vlansInventoryResult.Outcome == ResultState.Success && vlansInventoryResult.PollerTypes.Count > 0)
            {
                inventoryResult.PollerTypes.AddRange(vlansInventoryResult.PollerTypes);

                #region VLAN list

                try
                {
                    if (vlanPoller == null)
                    {
                        //Regular polling cycle in real Orion platform is not available, so create vlanPoller expliciately for known poller type
                        vlanPoller = PollerFactory.GetInstance().CreatePoller(vlansInventoryResult.PollerTypes[0]);
                    }

                    var vlanPollerSettings = new VlanPollerSettings()
                    {
                        CollectAll = TopologyPollerBase.FullL2Inventory && !InventorySettings.IsOneShotInventory,
                        InventoryPoll = true
                    };

                    // The as cast yields null for any other result type, and the check below
                    // treats that the same as a failed poll.
                    NodeVlansResult vlanIDsResult = vlanPoller.DoPoll(Globals, Settings, vlanPollerSettings, Credentials) as NodeVlansResult;

                    if (vlanIDsResult != null && vlanIDsResult.Outcome == ResultState.Success && vlanIDsResult.Vlans != null && vlanIDsResult.Vlans.Length > 0)
                    {
                        var vlanIDs = vlanIDsResult.Vlans.Select(n => n.VlanID).ToArray();
                        // The array is reordered in place, so vlanInventorySettings receives VLAN
                        // 1 first when the device reports it.
                        ShuffleVlanIDs(vlanIDs);//shuffling vlan IDs
                        vlanInventorySettings.VlanIDs = vlanIDs;

                        if (TopologyPollerBase.FullL2Inventory)
                        {
                            // VLAN names are kept only in full layer-2 mode.
                            inventoryResult.Vlans.VlanItems = vlanIDsResult.Vlans.Select(p => new VLANItem { Id = p.VlanID, Name = p.VlanName }).ToList();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception from creating or running the poller is logged and swallowed.
                    // VlanIDs stays empty and the topology inventories below still run.
                    log.Error("Failed to collect list of VLANs available on device", ex);
                }

                #endregion
            }

            #endregion

            #region discover network topology

            /*
             * Unfortunately, we have to repeat inventory with updated VlanIDsInventorySettings.VlanIDs parameter value, 
             * because some configurations aren't available until default search context isn't set.
             */
            InventoryPollersResult layer2Result = layer2Inventory.DoInventory(Globals, Settings, vlanInventorySettings, Credentials) as InventoryPollersResult;
            if (layer2Result != null)
            {
                if (layer2Result.Outcome == ResultState.Success)
                {
                    inventoryResult.PollerTypes.AddRange(layer2Result.PollerTypes);
                }
                else
                {
                    // Errors with code 31002 or 0 are ignored. Any other error is remembered, and
                    // because each later failure overwrites it, the last failing inventory in the
                    // order layer-2, CDP, LLDP, STP supplies the error.
                    if (layer2Result.Error != null && layer2Result.Error.ErrorCode != 31002u
                        && layer2Result.Error.ErrorCode != 0u)
                    {
                        vlanInventoryError = layer2Result.Error;
                    }
                }
            }

            // CDP, LLDP and STP get the original settings, not the VLAN ID list.
            InventoryPollersResult cdpResult = cdpInventory.DoInventory(Globals, Settings, InventorySettings, Credentials) as InventoryPollersResult;
            if (cdpResult != null)
            {
                if (cdpResult.Outcome == ResultState.Success)
                {
                    inventoryResult.PollerTypes.AddRange(cdpResult.PollerTypes);
                }
                else
                {
                    if (cdpResult.Error != null && cdpResult.Error.ErrorCode != 31002u
                        && cdpResult.Error.ErrorCode != 0u)
                    {
                        vlanInventoryError = cdpResult.Error;
                    }
                }
            }

            InventoryPollersResult lldpResult = lldpInventory.DoInventory(Globals, Settings, InventorySettings, Credentials) as InventoryPollersResult;
            if (lldpResult != null)
            {
                if (lldpResult.Outcome == ResultState.Success)
                {
                    inventoryResult.PollerTypes.AddRange(lldpResult.PollerTypes);
                }
                else
                {
                    if (lldpResult.Error != null && lldpResult.Error.ErrorCode != 31002u
                        && lldpResult.Error.ErrorCode != 0u)
                    {
                        vlanInventoryError = lldpResult.Error;
                    }
                }
            }

            InventoryPollersResult stpResult = stpInventory.DoInventory(Globals, Settings, InventorySettings, Credentials) as InventoryPollersResult;
            if (stpResult != null)
            {
                if (stpResult.Outcome == ResultState.Success)
                {
                    inventoryResult.PollerTypes.AddRange(stpResult.PollerTypes);
                }
                else
                {
                    if (stpResult.Error != null && stpResult.Error.ErrorCode != 31002u
                        && stpResult.Error.ErrorCode != 0u)
                    {
                        vlanInventoryError = stpResult.Error;
                    }
                }
            }

            // Failure needs a remembered error and no poller types from layer-2, CDP and LLDP,
            // with none of those three results null. Poller types already added, such as VLAN or
            // STP ones, remain in the list even though the outcome is Failed.
            if (vlanInventoryError != null && layer2Result != null && layer2Result.PollerTypes.Count == 0 && cdpResult != null && cdpResult.PollerTypes.Count == 0 &&
                lldpResult != null && lldpResult.PollerTypes.Count == 0)//if all three network topology algorithm failed
            {
                inventoryResult.Outcome = ResultState.Failed;
                inventoryResult.Error = vlanInventoryError;
            }
            else //the errors and unsupported results aren't prefered results by definition, so ignore them
            {
                #endregion

                #region skip 1004 VLANs

                // The port-map inventory runs only when the failure branch is not taken. It gets
                // the same VLAN ID list as the layer-2 inventory.
                InventoryPollersResult portMapResult = portsMapInventory.DoInventory(Globals, Settings, vlanInventorySettings, Credentials) as InventoryPollersResult;
                if (portMapResult != null && portMapResult.Outcome == ResultState.Success && portMapResult.PollerTypes.Count > 0)
                {
                    inventoryResult.PollerTypes.AddRange(portMapResult.PollerTypes);

                    // The port-to-VLAN map is polled only in full layer-2 mode outside one-shot
                    // inventories.
                    if (!InventorySettings.IsOneShotInventory && TopologyPollerBase.FullL2Inventory)
                    {
                        //must collect only VLANs available on target node before
                        try
                        {
                            if (portPoller == null)
                            {
                                //Regular polling cycle in real Orion platform is not available, so create portPoller expliciately for known poller type
                                portPoller = PollerFactory.GetInstance().CreatePoller(portMapResult.PollerTypes[0]);
                            }

                            // The poller receives the shuffled order, with VLAN 1 leading when
                            // present.
                            var portPollerSettings = new VlanIDsPollerSettings
                            {
                                VlanIDs = vlanInventorySettings.VlanIDs
                            };

                            NodePortsMapResult portsMapResult = portPoller.DoPoll(Globals, Settings, portPollerSettings, Credentials) as NodePortsMapResult;

                            if (portsMapResult != null && portsMapResult.Outcome == ResultState.Success && portsMapResult.Map != null && portsMapResult.Map.Length > 0)
                            {
                                // Map entries without a VLAN ID are dropped.
                                inventoryResult.Vlans.PortMapItems = portsMapResult.Map.Where(p => p.VlanID != null).Select(p => new PortMapItem { VlanId = p.VlanID.Value, InterfaceIndex = p.IfIndex, PortType = p.PortType }).ToList();
                            }
                        }
                        catch (Exception ex)
                        {
                            log.Error("Failed to collect list of VLANs available on device", ex);
                        }
                    }
                }
                else if (inventoryResult.PollerTypes.All(p => p.Contains("Topology_Vlans")))//if all Vlan pollers failed
                {
                    inventoryResult.PollerTypes.RemoveAll(p => p.Contains("Topology_Vlans"));
                    inventoryResult.Outcome = portMapResult == null ? inventoryResult.Outcome : portMapResult.Outcome;
                }

                #endregion
            }

            return inventoryResult;
        }

        /// <summary>
        /// Forced initialization of start index (1) for search context - 1002-1005 VLANs are reserved for lagacy FDDI and Token Ring networks
        /// </summary>
        /// <param name="vlanIDs"></param>
        internal static void ShuffleVlanIDs(int[] vlanIDs)
        {
            // Arrays of length 0 or 1 are left as they are. A null array throws when Length is
            // read.
            if (vlanIDs.Length < 2) return;

            Random _rnd = new Random();

            //VLANID 1 must be first
            if (vlanIDs[0] != 1)
            {
                // The first occurrence of 1 is swapped with element 0. For example, [10, 1, 20]
                // becomes [1, 10, 20], and an array without 1 keeps its first element.
                for (int i = 0; i < vlanIDs.Length; i++)
                {
                    if (vlanIDs[i] == 1)
                    {
                        vlanIDs[i] = vlanIDs[0];
                        vlanIDs[0] = 1;
                        break;
                    }
                }
            }

            //shaffling other
            for (int i = 1; i < vlanIDs.Length; i++)
            {
                var curr = vlanIDs[i];
                // Random.Next(1, Length) returns an index from 1 to Length-1, so element 0 never
                // moves. With four elements, every swap partner is 1, 2 or 3.
                int swapIndex = _rnd.Next(1, vlanIDs.Length);
                vlanIDs[i] = vlanIDs[swapIndex];
                vlanIDs[swapIndex] = curr;
            }
        }
    }
}
