/*
 * Immutable Layer 3 next-hop link: a source node reaches a target node through one of its own
 * interfaces (SourceIfIndex) on a target subnet. Both the subnet and the ifIndex are required at
 * construction, and all four values take part in Equals. Inverting it yields a
 * Layer3NextHopFromLinkTo, which carries no interface index.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;

namespace ValteMex.Orion.Topology.Framework.Links
{
    [DataContract]
    public sealed class Layer3NextHopLinkTo : ILayer3LinkTo, IEquatable<ILinkTo>, IEquatable<Layer3NextHopLinkTo>
    {
        public Layer3NextHopLinkTo(NID sourceNodeId, NID targetNodeId, Subnet subnet, IfIndex ifIndex)
        {
            ParameterCheck.IsNotNull(subnet, "subnet");
            ParameterCheck.IsNotNull(ifIndex, "ifIndex");

            this.SourceNodeId = sourceNodeId;
            this.TargetNodeId = targetNodeId;
            this.TargetSubnet = subnet;
            this.SourceIfIndex = ifIndex;
        }

        [DataMember]
        public IfIndex SourceIfIndex { get; private set; }

        [DataMember]
        public Subnet TargetSubnet { get; private set; }

        public bool Equals(ILinkTo other)
        {
            return Equals(other as Layer3NextHopLinkTo);
        }

        [DataMember]
        public NID SourceNodeId { get; private set; }

        [DataMember]
        public NID TargetNodeId { get; private set; }

        public string Generator { get { return "Layer3NextHop"; } }

        public ILinkTo Copy()
        {
            return this; //this class is immutable, just return it
        }

        /// <summary>
        /// Creates inverted version of this link, ie. where Port and NodeId are swapped
        /// </summary>
        public Maybe<ILinkTo> CreateInverted()
        {
            // The inverse swaps the nodes, keeps the subnet and drops the ifIndex. Inverting that
            // result again gives None, so a round trip does not come back to a link of this type.
            return Maybe.Some<ILinkTo>(new Layer3NextHopFromLinkTo(this.TargetNodeId, this.SourceNodeId, this.TargetSubnet));
        }

        public bool Equals(Layer3NextHopLinkTo other)
        {
            if (other == null) return false;

            if (this.SourceNodeId.Equals(other.SourceNodeId))
            {
                if (this.TargetNodeId.Equals(other.TargetNodeId))
                {
                    // The interface index is compared before the subnet, so two hops between the
                    // same nodes through different source interfaces are distinct links.
                    if (this.SourceIfIndex.IsEqual(other.SourceIfIndex))
                    {
                        return this.TargetSubnet.IsEqual(other.TargetSubnet);
                    }
                }
            }

            return false;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Layer3NextHopLinkTo);
        }

        public override int GetHashCode()
        {
            // The hash mixes the target node with the source ifIndex shifted left by 16 bits.
            // Source node and subnet are left out, so links that differ only in those share a hash
            // and Equals separates them. SourceIfIndex is never null here because the constructor
            // requires it.
            return TargetNodeId.GetHashCode() ^ (SourceIfIndex.Value << (16));
        }

        public override string ToString()
        {
            return string.Format("From {0} IfIndex: {1} to {2} Subnet: {3}", this.SourceNodeId, this.SourceIfIndex, this.TargetNodeId, this.TargetSubnet);
        }
    }
}
