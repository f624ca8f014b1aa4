/*
 * Reads VLAN entries over SNMP into a list of VlanItem, in one of two modes chosen by the poller
 * settings. Inventory mode walks only the VLAN name column and fills the ID and the name. The
 * other mode reads status, name, tag and interface index as a table and builds a full item for
 * each row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Logging;
using ValteMex.Net.SNMP;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Core.Pollers.Topology.Results;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Topology.SNMP
{
	public class VlansVtpVlan : VlansPollerBase
	{
		public const string PollerType = "N.Topology_Vlans.SNMP.VtpVlan";

		protected override string[] VlanInventoryOIDs => new[]
			{
				"1.3.6.1.4.1.9.9.46.1.3.1"
			};

		public VlansVtpVlan()
			: base(PollerType)
		{ }
		
		protected override void DoPollInternal (List<VlanItem> resultList)
		{
			if (PollerSettings.InventoryPoll)
			{
				Func<COID, bool> isIdValid = null;
				if (!PollerSettings.CollectAll)
				{
					// When CollectAll is false, rows whose OID index fails IsValidVlanID are
					// dropped. Otherwise isIdValid stays null and the Where below keeps every row.
					isIdValid = oid => IsValidVlanID(SnmpHelper.GetIndexFromOid(oid));
				}
				var subtree = GetSubTree(SnmpHelper.CorrectMissingDotInOID(@"1.3.6.1.4.1.9.9.46.1.3.1.1.4")).Where(p => isIdValid == null || isIdValid(p));
				resultList.AddRange(subtree.Select(p => new VlanItem
					                                        {
						                                        VlanID = SnmpHelper.GetIndexFromOid(p),
						                                        VlanName = p.Value
					                                        }));
			}
			else
			{
				var oids = new[] {
						"1.3.6.1.4.1.9.9.46.1.3.1.1.2", // VLAN Status
						"1.3.6.1.4.1.9.9.46.1.3.1.1.4", // Vlan Name
						"1.3.6.1.4.1.9.9.46.1.3.1.1.6", // VLAN Tag
						"1.3.6.1.4.1.9.9.46.1.3.1.1.18", // VLAN IfIndex				
					};
				var table = GetTable(oids);
				if (table != null && table.Length == 5)
				{
					for (int i = 0; i < table[0].Length; i++)
					{
						var splittedOid = table[0][i].OID.Split('.');
						// The VLAN ID is the last OID component of the row, so a row ending in .10
						// gives VLAN 10. int.Parse throws if that component is not numeric.
						int vlanId = int.Parse(splittedOid[splittedOid.Length - 1]);
						int? ifIndex = (table[4][i] != null) ? (int?)int.Parse(table[4][i].Value) : null;
						// Missing cells fall back to defaults: status becomes Created, name and
						// tag become null, and an interface index that is absent or not positive
						// becomes null.
						resultList.Add(new VlanItem
						{
							VlanID = vlanId,
							VlanStatus = (table[1][i] != null) ? TranslateCiscoVlanState((int)table[1][i].NumberValue) : VlanStatus.Created,
							VlanName = (table[2][i] != null) ? table[2][i].Value : null,
							VlanTag = (table[3][i] != null) ? table[3][i].Value : null,
							VlanIfIndex = (ifIndex.HasValue && ifIndex.Value > 0) ? ifIndex : null
						});
					}
				}
			}
		}

		private static VlanStatus TranslateCiscoVlanState(int ciscoStatus)
		{
			switch (ciscoStatus)
			{
				// Any status other than 1 to 4 falls through to Created, which is also the default
				// used when no status cell is present.
				case 1:
					return VlanStatus.Operational;
				case 2:
					return VlanStatus.Suspended;
				case 3:     //  mtuTooBigForTrunk(3)
				case 4:     //  hardwareError(4)
					return VlanStatus.MtuIssues;
			}

			return VlanStatus.Created;
		}
	}
}
