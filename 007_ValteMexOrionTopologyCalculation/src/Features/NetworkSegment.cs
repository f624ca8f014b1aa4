/*
 * Topology node feature describing a network segment, either as a subnet or as an explicit IPv4
 * address range, with equality, hashing, intersection and containment tests. Merge combines the
 * segments of duplicate nodes. Intersecting subnets keep the wider mask, and intersecting ranges
 * become their union. A subnet/range pair yields the subnet if it covers the range; otherwise it
 * yields a range spanning all bounds. Addresses are ordered with an IPv4 comparer, and range
 * bounds are parsed from strings each time they are used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

using ValteMex.Logging;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Topology.Common;
using ValteMex.Orion.Topology.Common.Helpers;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;
using Subnet = ValteMex.Orion.Core.Models.Discovery.Subnet;

namespace ValteMex.Orion.Topology.Calculation.Features
{
	public class NetworkSegment : IEquatable<NetworkSegment>, IGetHash, IFeatureMerge, IFeature
	{
		public Subnet Subnet { get; private set; }

		public IpAddressRange Range { get; private set; }

		/// <summary>
		/// The same id is used for lookups in Merge.
		/// </summary>
		public int FeatureID { get => NtmKnownTopologyFeatures.NetworkSegment; }

		/// <summary>
		/// Returns true only when the existing node's segment was set or changed; the duplicate
		/// node is only read.
		/// </summary>
		public bool Merge(INode existingNode, INode duplicate)
		{
			var ownSegment = existingNode.GetFeature<NetworkSegment>(NtmKnownTopologyFeatures.NetworkSegment);
			var duplSegment = duplicate.GetFeature<NetworkSegment>(NtmKnownTopologyFeatures.NetworkSegment);

			if (duplSegment.IsNone)
			{
				return false;
			}

			if(ownSegment.IsNone)
			{
				existingNode.SetFeature(duplSegment.Value);
				return true;
			}

			// Segments that don't intersect are left as they are, with a warning, instead of being
			// stretched into one span.
			if(!ownSegment.Value.IsIntersected(duplSegment.Value))
			{
				log.WarnFormat("Segment {0} does not intersects with {1}. Skipping merge.", ownSegment.Value.ToString(), duplSegment.Value.ToString());
				return false;
			}

			NetworkSegment newSegment;

			if (ownSegment.Value.Type == NetworkSegmentType.Subnet && duplSegment.Value.Type == NetworkSegmentType.Subnet)
			{
				newSegment = HandleSubnetsMerge(ownSegment.Value.Subnet, duplSegment.Value.Subnet);

				existingNode.SetFeature(newSegment);

				// The feature is set even when nothing changed; the return value compares the
				// result with the old segment.
				return !ownSegment.Value.Equals(newSegment);

			}
			else if (ownSegment.Value.Type == NetworkSegmentType.Range && duplSegment.Value.Type == NetworkSegmentType.Range)
			{
				newSegment = HandleRangesMerge(ownSegment.Value.Range, duplSegment.Value.Range);

				existingNode.SetFeature(newSegment);

				return !ownSegment.Value.Equals(newSegment);
			}
			else if (ownSegment.Value.Type == NetworkSegmentType.Subnet)
			{
				// For the subnet/range helper, the subnet is passed first, whichever node owned
				// it.
				newSegment = HandleSubnetVsRangeMerge(ownSegment.Value.Subnet, duplSegment.Value.Range);
			}
			else
			{
				newSegment = HandleSubnetVsRangeMerge(duplSegment.Value.Subnet, ownSegment.Value.Range);
			}

			existingNode.SetFeature(newSegment);

			return !ownSegment.Value.Equals(newSegment);
		}

		public NetworkSegmentType Type
		{
			get
			{
				// Each constructor sets only one of Subnet or Range, so a null Subnet means the
				// segment is a range.
				if (this.Subnet != null) return NetworkSegmentType.Subnet;

				return NetworkSegmentType.Range;
			}
		}

		private readonly IPv4AddressComparer addressComparer = new IPv4AddressComparer();

		public NetworkSegment(Subnet subnet)
		{
			// An empty IP or mask string is rejected with the same exception as a null subnet.
			if (subnet == null || string.IsNullOrEmpty(subnet.SubnetIP) || string.IsNullOrEmpty(subnet.SubnetMask))
			{
				throw new ArgumentNullException("subnet");
			}

			this.Subnet = subnet;
		}

		public NetworkSegment(IpAddressRange range)
		{
			if (range == null)
			{
				throw new ArgumentNullException("range");
			}

			this.Range = range;
		}

		public bool Equals(NetworkSegment other)
		{
			if (other == null)
			{
				return false;
			}

			if (other.Type != this.Type)
			{
				return false;
			}

			switch (this.Type)
			{
				case NetworkSegmentType.Range:
					return this.Range.Equals(other.Range);
				case NetworkSegmentType.Subnet:
					return this.Subnet.Equals(other.Subnet);
				default:
					return true;
			}
		}

		public int GetHash()
		{
			return ComputeHashBySum();
		}

		public bool IsIntersected(NetworkSegment other)
		{
			IPAddress ownStart, ownEnd, otherStart, otherEnd;

			GetSegmentStartAndEnd(this, out ownStart, out ownEnd);

			GetSegmentStartAndEnd(other, out otherStart, out otherEnd);

			// Shared bounds are settled here, before sorting, because equal addresses would make
			// IndexOf positions ambiguous.
			var quickCheck = ownStart.Equals(otherEnd)
						|| ownStart.Equals(otherStart)
						|| ownEnd.Equals(otherStart)
						|| ownEnd.Equals(otherEnd);

			// it's quick check
			if (quickCheck)
			{
				return true;
			}

			var allAddresses = new List<IPAddress> { ownStart, ownEnd, otherStart, otherEnd };

			allAddresses.Sort(addressComparer);

			var adjacentCase = Math.Abs(allAddresses.IndexOf(ownStart) - allAddresses.IndexOf(ownEnd)) == 2;

			var firstIsAfterLast = allAddresses.IndexOf(ownStart) == 0 && allAddresses.IndexOf(ownEnd) == 3;

			var secondIsAfterLast = allAddresses.IndexOf(otherStart) == 0 && allAddresses.IndexOf(otherEnd) == 3;

			return adjacentCase || firstIsAfterLast || secondIsAfterLast;
		}

		/// <summary>
		/// Subnet bounds come from SubnetHelper; range bounds are parsed from strings, and
		/// IPAddress.Parse throws on malformed text.
		/// </summary>
		private void GetSegmentStartAndEnd(NetworkSegment segment, out IPAddress start, out IPAddress end)
		{
			if (segment.Type == NetworkSegmentType.Subnet)
			{
				SubnetHelper.GetStartEndAddressForSubnet(segment.Subnet, out start, out end);
			}
			else
			{
				start = IPAddress.Parse(segment.Range.Start);

				end = IPAddress.Parse(segment.Range.End);
			}
		}		

		/// <summary>
		/// Adds the hash of whichever of Subnet or Range is set.
		/// </summary>
		private int ComputeHashBySum()
		{
			return 0
				+ (Subnet == null ? 0 : Subnet.GetHashCode())
				+ (Range == null ? 0 : Range.GetHashCode());
		}
		
		private NetworkSegment HandleSubnetVsRangeMerge(Subnet subnet, IpAddressRange range)
		{
			var first = IPAddress.Parse(range.Start);
			var second = IPAddress.Parse(range.End);

			if(subnet.AdressInSubnet(first) && subnet.AdressInSubnet(second))
			{
				return new NetworkSegment(subnet);
			}

			IPAddress start, end ;

			SubnetHelper.GetStartEndAddressForSubnet(subnet, out start, out end);

			var allAddresses = new List<IPAddress> { first, second, start, end };

			allAddresses.Sort(addressComparer);

			return new NetworkSegment(new IpAddressRange(allAddresses.First().ToString(), allAddresses.Last().ToString()));
		}

		/// <summary>
		/// The result runs from the lowest to the highest of the four bounds; Merge only calls this
		/// for intersecting ranges.
		/// </summary>
		private NetworkSegment HandleRangesMerge(IpAddressRange rangeA, IpAddressRange rangeB)
		{
			var aStart = IPAddress.Parse(rangeA.Start);
			var aEnd = IPAddress.Parse(rangeA.End);
			var bStart = IPAddress.Parse(rangeB.Start);
			var bEnd = IPAddress.Parse(rangeB.End);

			var allAddresses = new List<IPAddress>
			{
				aStart, aEnd, bStart, bEnd
			};

			allAddresses.Sort(addressComparer);

			return new NetworkSegment(new IpAddressRange(allAddresses.First().ToString(), allAddresses.Last().ToString()));
		}

		private NetworkSegment HandleSubnetsMerge(Subnet subnetA, Subnet subnetB)
		{
			var comparable = addressComparer.Compare(IPAddress.Parse(subnetA.SubnetMask), IPAddress.Parse(subnetB.SubnetMask)) <= 0;

			var newMask = comparable ? subnetA.SubnetMask : subnetB.SubnetMask;

			return new NetworkSegment(new Subnet(subnetA.SubnetIP, newMask));
		}

		public override string ToString()
		{
			return string.Format("NetworkSegment: {0}", (Type == NetworkSegmentType.Subnet ? string.Format("Subnet: [IP - {0};Mask{1}]", Subnet.SubnetIP, Subnet.SubnetMask) : string.Format("Range: [Start - {0}; End - {1}]", Range.Start, Range.End)));
		}

		/// <summary>
		/// Checks if current NetworkSegment contains specified ip
		/// </summary>
		/// <param name="ip">IpAddress</param>
		/// <returns><c>bool</c> Is specified ip contained by current NetworkSegment</returns>
		public bool ContainsIP(IpAddress ip)
		{
			// Any IPv6 address returns false.
			if (ip.IsIPv6)
			{
				return false;
			}

			if (Type == NetworkSegmentType.Subnet)
			{
				return Subnet.AdressInSubnet(ip.ToIP());
			}
			else
			{
				var comparer = new IPv4AddressComparer();

				// Both range bounds are inclusive.
				return comparer.Compare(IPAddress.Parse(Range.Start), ip.ToIP()) <= 0 && comparer.Compare(IPAddress.Parse(Range.End), ip.ToIP()) >= 0;
				
			}
		}

		private static readonly Log log = new Log();
	}
}
