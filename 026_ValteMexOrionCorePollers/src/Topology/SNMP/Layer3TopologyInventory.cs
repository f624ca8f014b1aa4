/*
 * Gathers the poller types a node supports for layer-3 topology by running four SNMP
 * sub-inventories in a fixed order and merging their results. Each sub-inventory gets the same
 * Globals, Settings, validated InventorySettings and Credentials. Successful ones add their
 * PollerTypes to one combined InventoryPollersResult. An error from a failed one is kept only when
 * its code is neither zero nor SnmpConnectionErrorCode, and a later kept error replaces an earlier
 * one. The combined result is Failed only when such an error exists and all four sub-results came
 * back with no poller types; otherwise it is Success.
 */
using System.Collections.Generic;

using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Topology.SNMP
{
    public class Layer3TopologyInventory : SnmpInventoryBase
    {
        /// <summary>
        /// A failure with this code is treated like one with code 0: no reportable error is kept,
        /// so on its own it cannot make the combined result fail.
        /// </summary>
        private const uint SnmpConnectionErrorCode = 31002;

        public SnmpInventorySettings InventorySettings { get; set; }

        /// <summary>
        /// DoInventory runs these in declaration order. A sub-inventory whose result is not an
        /// InventoryPollersResult is cast to null and contributes neither poller types nor an
        /// error.
        /// </summary>
        internal IInventory layer3Inventory = new Layer3SnmpInventory();
        internal IInventory layer3IpRouteInventory = new Layer3IpRouteSnmpInventory();
        internal IInventory layer3IpForwardInventory = new Layer3IpForwardSnmpInventory();
        internal IInventory layer3IpCidrInventory = new Layer3IpCidrSnmpInventory();


        protected override InventoryResultBase CreateResultInstance()
        {
            return new InventoryPollersResult();
        }

        protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
        {
            // Stored on the property before any sub-inventory runs, because each of them is handed
            // InventorySettings.
            InventorySettings = SettingsHelper.ValidateInventorySettings<SnmpInventorySettings>(inventorySettings);

            // Starts as Failed, but the final check below always sets Outcome explicitly.
            var inventoryPollersResult = new InventoryPollersResult() { Outcome = ResultState.Failed };
            ResultError inventoryError = null;

            var layer3InventoryResult =
                layer3Inventory.DoInventory(Globals, Settings, InventorySettings, Credentials) as InventoryPollersResult;

            if (layer3InventoryResult != null)
            {
                if (layer3InventoryResult.Outcome == ResultState.Success)
                {
                    inventoryPollersResult.PollerTypes.AddRange(layer3InventoryResult.PollerTypes);
                }
                else
                {
                    // A failure with SnmpConnectionErrorCode or code 0, or with no Error, leaves
                    // inventoryError as it was, so an error kept from an earlier sub-inventory
                    // survives.
                    if (layer3InventoryResult.Error != null && layer3InventoryResult.Error.ErrorCode != SnmpConnectionErrorCode && layer3InventoryResult.Error.ErrorCode != 0)
                    {
                        inventoryError = layer3InventoryResult.Error;
                    }
                }
            }

            var layer3IpRouteInventoryResult =
                layer3IpRouteInventory.DoInventory(Globals, Settings, InventorySettings, Credentials) as InventoryPollersResult;
            if (layer3IpRouteInventoryResult != null)
            {
                if (layer3IpRouteInventoryResult.Outcome == ResultState.Success)
                {
                    inventoryPollersResult.PollerTypes.AddRange(layer3IpRouteInventoryResult.PollerTypes);
                }
                else
                {
                    if (layer3IpRouteInventoryResult.Error != null && layer3IpRouteInventoryResult.Error.ErrorCode != SnmpConnectionErrorCode && layer3IpRouteInventoryResult.Error.ErrorCode != 0)
                    {
                        inventoryError = layer3IpRouteInventoryResult.Error;
                    }
                }
            }

            var layer3IpForwardInventoryResult =
                layer3IpForwardInventory.DoInventory(Globals, Settings, InventorySettings, Credentials) as InventoryPollersResult;
            if (layer3IpForwardInventoryResult != null)
            {
                if (layer3IpForwardInventoryResult.Outcome == ResultState.Success)
                {
                    inventoryPollersResult.PollerTypes.AddRange(layer3IpForwardInventoryResult.PollerTypes);
                }
                else
                {
                    if (layer3IpForwardInventoryResult.Error != null && layer3IpForwardInventoryResult.Error.ErrorCode != SnmpConnectionErrorCode && layer3IpForwardInventoryResult.Error.ErrorCode != 0)
                    {
                        inventoryError = layer3IpForwardInventoryResult.Error;
                    }
                }
            }

            var layer3IpCidrInventoryResult =
                layer3IpCidrInventory.DoInventory(Globals, Settings, InventorySettings, Credentials) as InventoryPollersResult;
            if (layer3IpCidrInventoryResult != null)
            {
                if (layer3IpCidrInventoryResult.Outcome == ResultState.Success)
                {
                    inventoryPollersResult.PollerTypes.AddRange(layer3IpCidrInventoryResult.PollerTypes);
                }
                else
                {
                    if (layer3IpCidrInventoryResult.Error != null && layer3IpCidrInventoryResult.Error.ErrorCode != SnmpConnectionErrorCode && layer3IpCidrInventoryResult.Error.ErrorCode != 0)
                    {
                        inventoryError = layer3IpCidrInventoryResult.Error;
                    }
                }
            }

            // Worked case: the base inventory succeeds with two poller types and the IpRoute one
            // fails with a reportable error. The base count is 2, so the result is Success with
            // those two types and the error is dropped. The kept error surfaces only when every
            // sub-result is non-null and empty. A null sub-result also leads to Success.
            if (inventoryError != null && layer3InventoryResult != null && layer3InventoryResult.PollerTypes.Count == 0 && layer3IpRouteInventoryResult != null && layer3IpRouteInventoryResult.PollerTypes.Count == 0 && layer3IpForwardInventoryResult != null && layer3IpForwardInventoryResult.PollerTypes.Count == 0 && layer3IpCidrInventoryResult != null && layer3IpCidrInventoryResult.PollerTypes.Count == 0)
            {
                inventoryPollersResult.Outcome = ResultState.Failed;
                inventoryPollersResult.Error = inventoryError;
            }
            else
            {
                inventoryPollersResult.Outcome = ResultState.Success;
            }

            return inventoryPollersResult;
        }
    }
}
