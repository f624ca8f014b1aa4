using System;
using System.Collections.Generic;
using System.Linq;

using ValteMex.Net.SNMP;
using ValteMex.Orion.Core.Pollers.Topology.Results;
using ValteMex.Orion.Core.Pollers.Topology.Settings;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Topology.SNMP
{
    /// <summary>
    /// Generic SNMP Vlan Poller
    /// </summary>
    public abstract class VlansPollerBase : TopologyPollerBase
    {
        private string pollerType;
        /// <summary>
        /// The list is reused across polls and cleared at the start of each one, so one instance
        /// should not poll concurrently.
        /// </summary>
        private readonly List<VlanItem> _vlans;

        protected abstract string[] VlanInventoryOIDs { get; }
        
        /// <summary>
        /// Collect Vlans configuration from device
        /// </summary>
        /// <returns>Results of Vlans Poller discovery according to contextId</returns>
        protected abstract void DoPollInternal(List<VlanItem> resultList);

        /// <summary>
        /// VlanPollerSettings settings
        /// </summary>
        protected VlanPollerSettings PollerSettings { get; private set; }

        /// <summary>
        /// Poller description
        /// </summary>
        public override PollerDescription Description
        {
            get
            {
                return new PollerDescription
                {
                    PollerType = pollerType,
                    ResultType = typeof(NodeVlansResult).Name
                };
            }
        }

        /// <summary>
        /// Inventory Settings
        /// </summary>
        protected SnmpInventorySettings InventorySettings { get; set; }

        /// <summary>
        /// Constructor for each poller where need stance
        /// </summary>
        /// <param name="pollerType">Poller type</param>
        protected VlansPollerBase(string pollerType)
        {
            if (String.IsNullOrEmpty(pollerType))
            {
                throw new ArgumentNullException("pollerType");
            }

            this.pollerType = pollerType;
            _vlans = new List<VlanItem>();
        }

        /// <summary>
        /// Create VlanPollerResult instance
        /// </summary>
        /// <returns>new VlanPollerResult</returns>
        protected override PollerResultBase CreateResultInstance()
        {
            return new NodeVlansResult { };
        }

        /// <summary>
        /// Do Vlan CP poll
        /// </summary>
        /// <param name="pollerSettings">Poller settings</param>
        /// <returns>Result of Vlans poll</returns>
        protected override PollerResultBase DoPoll(PollerSettingsBase pollerSettings)
        {
            // A null settings object means defaults, where CollectAll is false.
            PollerSettings = pollerSettings == null ? new VlanPollerSettings { } : SettingsHelper.ValidatePollerSettings<VlanPollerSettings>(pollerSettings);

            var result = new NodeVlansResult { Outcome = ResultState.Failed };

            // This changes the shared Globals object, not a copy, so later requests made with the
            // same Globals also get 5.
            Globals.MaxReplies = 5;//to protect optimized VLAN discovery

            _vlans.Clear();
            DoPollInternal(_vlans);

            // Invalid IDs are dropped first; without CollectAll only the first valid VLAN is
            // returned.
            result.Vlans = _vlans.Where(p => IsValidVlanID(p.VlanID)).Take(PollerSettings.CollectAll ? _vlans.Count : 1).ToArray();//check that vlanid is valid

            if (result.Vlans.Length > 0)
            {
                result.Outcome = ResultState.Success;
            }
            else
            {
                // An empty valid list gives Failed with error 4000, even when the device answered.
                result.Error = new ResultError(4000u, "No VLAN IDs were collected from device");
            }

            return result;
        }

        /// <summary>
        /// Detect if device support Vlans
        /// </summary>
        protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
        {
            InventorySettings = SettingsHelper.ValidateInventorySettings<SnmpInventorySettings>(inventorySettings);

            try
            {
                var results = GetNextOids(VlanInventoryOIDs.Select(SnmpHelper.CorrectMissingDotInOID).ToList());

                // Each answer is compared by position with the OID requested at that position. A
                // missing answer or one outside its table means the device is not supported.
                if (results.Count != VlanInventoryOIDs.Length || results.Where((t, i) => !t.OID.StartsWith(VlanInventoryOIDs[i])).Any())
                {
                    return InventoryPollerResult.NotSupportedResult;
                }

                return InventoryPollerResult.SupportedResult;
            }
            catch (SnmpResponseException ex)
            {
                // 31002 is treated as not supported; any other SNMP error goes up to the caller.
                if (ex.ErrorNumber == 31002u)
                {
                    return InventoryPollerResult.NotSupportedResult;
                }

                throw;
            }
        }

        /// <summary>
        /// Check that vlanID value is inside VLAN_ID range 
        /// </summary>
        /// <param name="vlanID">Value to check</param>
        /// <returns>true or false</returns>
        public virtual bool IsValidVlanID(int vlanID)
        {
            // Rejects 0 and negative values and the range 1002 to 1005; there is no upper bound
            // here.
            return vlanID > 0 && (vlanID < 1002 || vlanID > 1005);
        }
    }
}
