/*
 * Builds a PortID-to-IfIndex map by reading the same two-column SNMP table once for each VLAN in
 * PollerSettings.VlanIDs. Before that, it reads a trunk table once to classify interfaces. Each
 * entry is tagged Trunk, Hybrid or Access by looking its IfIndex up in that classification. An
 * empty map yields a Failed result carrying EmptyResultErrorCode, which includes the case of an
 * empty VlanIDs list. Inventory checks per-VLAN support for the IfIndex column through
 * DetectOIDSupportForVLANs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

using ValteMex.Net.SNMP;
using ValteMex.Orion.Core.Pollers.Topology.Results;
using ValteMex.Orion.Core.Pollers.Topology.Settings;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Topology.SNMP
{
    public class PortsDot1dBase : PortsPollerBase
    {
        public const string PollerType = "N.Topology_PortsMap.SNMP.Dot1dBase";

        private const uint EmptyResultErrorCode = 4000;

        public PortsDot1dBase()
            : base(PollerType)
        { }

        protected override NodePortsMapResult DoPoll()
        {
            NodePortsMapResult pollResult = new NodePortsMapResult() { Outcome = ResultState.Failed };

            List<PortInterfaceMapItem> PortInterfaceMap = new List<PortInterfaceMapItem>();
            Dictionary<int, bool> trunkInterfaces = GetCiscoVlanTrunkInterfaces();

            // Runs once, before the loop and ahead of every per-VLAN InjectVlanInfo call.
            SaveOriginalCommunityOrContext();

            foreach (int vlanID in PollerSettings.VlanIDs)
            {
                InjectVlanInfo(vlanID);
                // Rows are appended, so an interface seen under several VLANs yields one item per
                // VLAN, each tagged with that VlanID. The first OID is read as IfIndex and the
                // second as PortID.
                GetPortMappings(ref PortInterfaceMap, vlanID, "1.3.6.1.2.1.17.1.4.1.2", "1.3.6.1.2.1.17.1.4.1.1");
            }

            //Mark trunk ports
            foreach (PortInterfaceMapItem portItem in PortInterfaceMap)
            {
                // An interface classified true becomes Trunk and one classified false becomes
                // Hybrid. An interface missing from the trunk table becomes Access, and so does
                // every interface when that read returned nothing.
                if (trunkInterfaces.ContainsKey(portItem.IfIndex))
                {
                    portItem.PortType = (trunkInterfaces[portItem.IfIndex] == true) ? Core.Models.Enums.VlanPortType.Trunk : Core.Models.Enums.VlanPortType.Hybrid;
                }
                else
                {
                    portItem.PortType = Core.Models.Enums.VlanPortType.Access;
                }
            }

            pollResult.Map = PortInterfaceMap.ToArray();
            if (pollResult.Map.Length > 0)
            {
                pollResult.Outcome = ResultState.Success;

            }
            else
            {
                pollResult.Error = new ResultError(EmptyResultErrorCode, "No PortID to IfIndex mappings were collected from device");
            }

            return pollResult;
        }

        protected override InventoryPollerResult DoInventory()
        {
            return DetectOIDSupportForVLANs("1.3.6.1.2.1.17.1.4.1.2", InventorySettings);
        }

        /// <summary>
        /// Returns a map from IfIndex to isTrunk built from a two-column table. If the table read
        /// throws SnmpTableResponseException, or the result is not three arrays, the dictionary
        /// comes back empty and every port later falls back to Access.
        /// </summary>
        private Dictionary<int, bool> GetCiscoVlanTrunkInterfaces()
        {
            Dictionary<int, bool> trunkInterfaces = new Dictionary<int, bool>();

            try
            {
                COID[][] cResult = GetTable(new[] 
                {
                        "1.3.6.1.4.1.9.9.46.1.6.1.1.13",
                        "1.3.6.1.4.1.9.9.46.1.6.1.1.14"
                });

                if (cResult != null && cResult.Length == 3)
                {
                    for (int i = 0; i < cResult[0].Length; i++)
                    {
                        if (cResult[1][i] == null)
                        {
                            continue;
                        }

                        decimal portNativeEncapsulation = cResult[1][i].NumberValue;
                        // A missing second cell counts as 0. Worked case: first value 3 with
                        // second value 1 gives true; first value 3 with the second cell missing
                        // gives false; a first value of 1 or 5 gives true whatever the second is.
                        decimal nativeValue = cResult[2][i] != null ? cResult[2][i].NumberValue : 0;

                        bool isTrunk = portNativeEncapsulation == 1
                            || portNativeEncapsulation == 5
                                || ((portNativeEncapsulation == 3 || portNativeEncapsulation == 4) && nativeValue == 1);

                        // The key is parsed from the OID of the row's entry in the first array.
                        // Rows whose first requested column is missing were skipped above.
                        trunkInterfaces.Add(int.Parse(cResult[0][i].OID), isTrunk);
                    }
                }
            }
            catch (SnmpTableResponseException)
            {
            }
            
            return trunkInterfaces;
        }
        
    }
}
