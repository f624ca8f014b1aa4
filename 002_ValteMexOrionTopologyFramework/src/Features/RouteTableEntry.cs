/*
 * Holds one route: target subnet, next hop, outgoing interface index and a local flag. Create
 * returns null instead of throwing when any reference argument is null, so every constructed entry
 * has all three set. The private setters, assigned only in the constructor, keep an entry
 * unchanged afterwards.
 */
namespace ValteMex.Orion.Topology.Framework.Features
{
    using System;
    using ValteMex.Orion.Topology.Framework.Engine;

    public sealed class RouteTableEntry : IEquatable<RouteTableEntry>, IGetHash
    {
        public static RouteTableEntry Create(Subnet subnet, IpAddress nextHop, IfIndex ifIndex, bool isLocal)
        {
            if (subnet == null || nextHop == null || ifIndex == null)
            {
                return null;
            }

            return new RouteTableEntry(subnet, nextHop, ifIndex, isLocal);
        }

        public Subnet TargetSubnet { get; private set; }

        public IpAddress NextHop { get; private set; }

        public bool IsLocal { get; private set; }

        public IfIndex OutgoingIfIndex { get; private set; }

        private RouteTableEntry(Subnet subnet, IpAddress nextHop, IfIndex ifIndex, bool isLocal)
        {
            this.TargetSubnet = subnet;
            this.NextHop = nextHop;
            this.OutgoingIfIndex = ifIndex;
            this.IsLocal = isLocal;
        }

        public bool Equals(RouteTableEntry other)
        {
            if (other == null)
            {
                return false;
            }

            // All four parts must match, each reference part compared through its IsEqual method.
            return this.TargetSubnet.IsEqual(other.TargetSubnet)
                   && this.NextHop.IsEqual(other.NextHop)
                   && this.OutgoingIfIndex.IsEqual(other.OutgoingIfIndex)
                   && this.IsLocal == other.IsLocal;
                                                  
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as RouteTableEntry);
        }

        public override int GetHashCode()
        {
            // Only subnet and interface index feed the hash, so routes that differ just in next
            // hop or local flag share a hash and are told apart by Equals.
            return this.TargetSubnet.GetHashCode() ^ this.OutgoingIfIndex.GetHashCode();
        }

        public int GetHash()
        {
            return this.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("Subnet: {0} NextHop: {1} IfIndex: {2} IsLocal: {3}", this.TargetSubnet, this.NextHop, this.OutgoingIfIndex, this.IsLocal);
        }
    }
}
