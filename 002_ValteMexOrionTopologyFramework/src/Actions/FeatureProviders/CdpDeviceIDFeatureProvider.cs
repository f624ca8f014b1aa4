/*
 * Builds three node enrichers that attach CDP device IDs to topology nodes, each backed by a
 * lookup table that a factory method fills once from caller-supplied items through the passed
 * getter delegates. The providers differ in what they read from a node. The sysname and IP
 * providers read a BidirectionalMap in both directions: they add device IDs found for the node's
 * Sysname or IPs to its CdpDeviceIDList, then derive the other side back from those IDs. The
 * NodeID provider uses a plain Dictionary. Each AddFeatures returns whether it reported a change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Logging;
using ValteMex.Orion.Topology.Framework.Common.Collections;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;

namespace ValteMex.Orion.Topology.Framework.Actions.FeatureProviders
{
	public static class CdpDeviceIDFeatureProvider
	{
		private sealed class CdpDeviceIdBySysname : IFeatureProvider
		{
			private readonly BidirectionalMap<CdpDeviceID, Sysname> deviceIdToSysname;

			public CdpDeviceIdBySysname(BidirectionalMap<CdpDeviceID, Sysname> deviceIdToSysname)
			{
				this.deviceIdToSysname = deviceIdToSysname;
			}

			/// <summary>
			/// Works in two passes whose order matters. First a Sysname is derived from the node's
			/// device IDs. Then device IDs are derived from the node's Sysname, which at that point
			/// may be the one just set, so both directions settle in a single call.
			/// </summary>
			public bool AddFeatures(INode node)
			{
				var changed = false;

				// Try use Sysname obtained from CdpDeviceID
				var cdpDevIdList = node.GetFeature<CdpDeviceIDList>();
				var sysnamesByDevIds = deviceIdToSysname.GetDistinctValuesForSourceKeys(
					cdpDevIdList.ToSequence());
				if (sysnamesByDevIds.Count > 0)
				{
					// With several candidate sysnames only the first one the lookup yields is
					// used, and the per-ID associations are written at debug level.
					if (sysnamesByDevIds.Count > 1)
					{
						log.WarnFormat("Found more than one Sysname by CdpDeviceID for node {0}", node.Id);
						LogMoreSysnames(cdpDevIdList.ToSequence());
					}
					// SetFeatureIfMissing leaves an existing Sysname alone, so a conflicting
					// lookup result does not replace it.
					changed |= node.SetFeatureIfMissing(sysnamesByDevIds.FirstOrDefault());
				}

				// Obtain CdpDeviceIDs from Sysname
				var existingSysname = node.GetFeature<Sysname>();
				var feasibleDevIds = deviceIdToSysname.GetValuesForDestination(existingSysname);

				// Modify only if needed
				cdpDevIdList = cdpDevIdList.MakeIfNone();
				if (cdpDevIdList.Value.AddRange(feasibleDevIds))
				{
					node.SetFeature(cdpDevIdList.Value);
					changed = true;
				}

				return changed;
			}

			private void LogMoreSysnames(IEnumerable<CdpDeviceID> ids)
			{
				// Returning early keeps the nested lookups from running when debug output would be
				// discarded.
				if (!log.IsDebugEnabled) return;

				foreach (var id in ids)
				{
					foreach (var s in deviceIdToSysname.GetValuesForSource(id))
					{
						log.DebugFormat("CdpDeviceID {0} associated with Sysname {1}.", id.ToString(), s.ToString());
					}
				}
			}
		}

		private sealed class CdpDeviceIdByIp : IFeatureProvider
		{
			private readonly BidirectionalMap<IpAddress, CdpDeviceID> ipToDeviceId;

			public CdpDeviceIdByIp(BidirectionalMap<IpAddress, CdpDeviceID> ipToDeviceId)
			{
				this.ipToDeviceId = ipToDeviceId;
			}

			/// <summary>
			/// Facts: device IDs mapped from the node's own IPs are merged into its
			/// CdpDeviceIDList, which is stored back only if that added something. Guesses: every
			/// IP mapped to any resulting device ID is then added to the list read from
			/// IpAddressList, and that result also counts toward the return value. For example,
			/// with node IPs {A} and pairs A→D1 and B→D1, D1 is added first and then B.
			/// </summary>
			public bool AddFeatures(INode node)
			{
				var modified = false;
				var ips = node.GetFeature<IpAddressList>().Value;

				// First process facts
				var devIds = node.GetFeature<CdpDeviceIDList>();
				var feasibleDevIds = ipToDeviceId.GetDistinctValuesForSourceKeys(ips);
				devIds = devIds.MakeIfNone();
				modified |= devIds.Value.AddRange(feasibleDevIds);
				if (modified) node.SetFeature(devIds.Value);

				// Then process guesses
				var feasibleIps = ipToDeviceId.GetValuesForDestinationKeys(devIds.Value);
				modified |= ips.AddRange(feasibleIps);

				return modified;
			}
		}

		private sealed class CdpDeviceIDByNodeID : IFeatureProvider
		{
			private readonly Dictionary<NodeID, CdpDeviceID> idToDeviceId;

			public CdpDeviceIDByNodeID(Dictionary<NodeID, CdpDeviceID> idToDeviceId)
			{
				this.idToDeviceId = idToDeviceId;
			}

			public bool AddFeatures(INode node)
			{
				var id = node.GetFeature<NodeID>();
				if (id.IsNone)
				{
					return false;
				}

				// A NodeID that is absent from the table yields null and falls through to false.
				var devId = idToDeviceId.GetValueOrNull(id.Value);
				if (devId != null)
				{
					var devIds = node.GetFeature<CdpDeviceIDList>();
					devIds = devIds.MakeIfNone();
					// A device ID already in the list leaves the node unchanged and the method
					// reports false.
					if (devIds.Value.AddAndCheck(devId))
					{
						node.SetFeature(devIds.Value);
						return true;
					}
				}
				return false;
			}
		}

		public static IFeatureProvider CreateBySysname<T>(
			IEnumerable<T> items,
			Func<T, CdpDeviceID> getDeviceIdFunc,
			Func<T, Sysname> getSysnameFunc)
		{
			// Both sides of this map are read later as collections, so one device ID may yield
			// several sysnames and one sysname several device IDs.
			var deviceIdToSysname = new BidirectionalMap<CdpDeviceID, Sysname>();
			foreach (var item in items)
			{
				var id = getDeviceIdFunc(item);
				var sysname = getSysnameFunc(item);
				deviceIdToSysname.AddSrcToDestWithNullCheck(id, sysname);
			}
			return new CdpDeviceIdBySysname(deviceIdToSysname);
		}

		public static IFeatureProvider CreateByIpAddress<T>(
			IEnumerable<T> items,
			Func<T, IpAddress> getIpFunc,
			Func<T, CdpDeviceID> getDeviceIDFunc)
		{
			var ipToDeviceId = new BidirectionalMap<IpAddress, CdpDeviceID>();
			foreach (var item in items)
			{
				var ip = getIpFunc(item);
				var devId = getDeviceIDFunc(item);
				ipToDeviceId.AddSrcToDestWithNullCheck(ip, devId);
			}
			return new CdpDeviceIdByIp(ipToDeviceId);
		}

		public static IFeatureProvider CreateByNodeID<T>(
			IEnumerable<T> items,
			Func<T, NodeID> getNodeIDFunc,
			Func<T, CdpDeviceID> getDeviceIDFunc)
		{
			var idToDeviceId = new Dictionary<NodeID, CdpDeviceID>();
			foreach (var item in items)
			{
				var id = getNodeIDFunc(item);
				var devId = getDeviceIDFunc(item);
				// Items missing either part are skipped. For a repeated NodeID the first device ID
				// is kept. For example, (N1, D1) then (N1, D2) keeps D1 and logs a warning, while
				// (N1, D1) twice is silent.
				if (id != null && devId != null)
				{
					if (idToDeviceId.ContainsKey(id))
					{
						var originalValue = idToDeviceId[id];
						if (!originalValue.IsEqual(devId))
						{
							log.WarnFormat("There is already CdpDeviceID for NodeID {0}. Current value {1}. New value {2}.", id, originalValue, devId);
						}
					}
					else
					{
						idToDeviceId.Add(id, devId);
					}
				}
			}
			return new CdpDeviceIDByNodeID(idToDeviceId);
		}

		/// <summary>
		/// Shared by the nested providers and the factory methods.
		/// </summary>
		private static readonly Log log = new Log();
	}
}
