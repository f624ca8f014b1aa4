/*
 * Stores which hardware addresses a bridge saw behind each port, grouped per port in a
 * multi-dictionary. When two nodes are found to be the same device, it merges those records: Merge
 * reads this feature from both nodes and unions the duplicate's port and address pairs into the
 * existing node's table. If the existing node has no table, Merge creates a fresh one there.
 */
using System;
using System.Collections.Generic;
using ValteMex.Orion.Topology.Framework.Common.Collections;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Features
{
	/// <summary>
	/// Forwarding table of a bridge: the hardware addresses seen behind each port, FeatureID 310.
	/// </summary>
	public sealed class CamTable : IFeature, IFeatureMerge
	{
		private readonly MultiDictionary<PortID, MacAddress> macsByPort = new MultiDictionary<PortID, MacAddress>();

		public int FeatureID
		{
			get { return FeatureId.CamTable; }
		}

		/// <summary>
		/// True when a new port and address pair was added.
		/// </summary>
		public bool AddRange<T>(IEnumerable<T> items, Func<T, PortID> getPort, Func<T, MacAddress> getMac)
		{
			return macsByPort.AddRangeAndCheckNew(items, getPort, getMac);
		}

		public int GetRecordsCount()
		{
			return macsByPort.GetValuesCount();
		}

		public IEnumerable<PortID> GetPorts()
		{
			return macsByPort.GetKeys();
		}

		public IReadOnlySet<MacAddress> GetAddressesOnPort(PortID port)
		{
			return macsByPort.GetValuesForKey(port);
		}

		/// <summary>
		/// Merge ignores this instance and works only on the tables of the two nodes passed in. It
		/// returns true when the existing node gained a table or at least one new pair.
		/// </summary>
		public bool Merge(INode existingNode, INode duplicate)
		{
			var existing = existingNode.GetFeature<CamTable>(FeatureId.CamTable);
			var other = duplicate.GetFeature<CamTable>(FeatureId.CamTable);

			if (other.IsNone)
				return false;

			if (existing.IsNone)
			{
				// The pairs are copied into a new table, so the existing node does not share the
				// duplicate's table object.
				var copy = new CamTable();
				copy.macsByPort.AddRange(other.Value.macsByPort.EnumeratePairs(), it => it.Key, it => it.Value);
				existingNode.SetFeature(copy);
				return true;
			}

			return existing.Value.macsByPort.AddRangeAndCheckNew(other.Value.macsByPort.EnumeratePairs(), it => it.Key, it => it.Value);
		}

		public override string ToString()
		{
			return "Records: " + GetRecordsCount();
		}
	}
}
