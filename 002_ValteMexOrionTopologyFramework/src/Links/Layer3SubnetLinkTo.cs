/*
 * Immutable Layer 3 link between two nodes that share a subnet. The subnet is required and is part
 * of equality, while the node IDs are stored as given. Inverting swaps the nodes but keeps the
 * same subnet and the same link type.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;

namespace ValteMex.Orion.Topology.Framework.Links
{
    [DataContract]
    public sealed class Layer3SubnetLinkTo : ILayer3LinkTo, IEquatable<ILinkTo>, IEquatable<Layer3SubnetLinkTo>
    {
        public Layer3SubnetLinkTo(NID sourceId, NID targetId, Subnet subnet)
        {
            ParameterCheck.IsNotNull(subnet,"subnet");

            this.SourceNodeId = sourceId;
            this.TargetNodeId = targetId;
            this.Subnet = subnet;
        }

        public bool Equals(ILinkTo other)
        {
            return Equals(other as Layer3SubnetLinkTo);
        }

        [DataMember]
        public Subnet Subnet { get; private set; }

        [DataMember]
        public NID SourceNodeId { get; private set; }

        [DataMember]
        public NID TargetNodeId { get; private set; }

        public string Generator { get { return "Layer3Subnet"; } }

        public ILinkTo Copy()
        {
            return this; //this class is immutable, just return it
        }

        /// <summary>
        /// Creates inverted version of this link, ie. where Port and NodeId are swapped
        /// </summary>
        public Maybe<ILinkTo> CreateInverted()
        {
            // Unlike the next-hop link, the inverse keeps this type, so inverting twice yields a
            // link equal to the original.
            return Maybe.Some<ILinkTo>(new Layer3SubnetLinkTo(this.TargetNodeId, this.SourceNodeId, this.Subnet));
        }

        /// <summary>
        /// Two Layer3SubnetLinkTo are equal if they connect the same nodes on exactly the same subnet
        /// </summary>
        public bool Equals(Layer3SubnetLinkTo other)
        {
            if (other == null) return false;

            if (this.SourceNodeId.Equals(other.SourceNodeId))
            {
                if (this.TargetNodeId.Equals(other.TargetNodeId))
                {
                    // The same pair of nodes in the same direction is not enough; the subnets must
                    // match too, so one pair of nodes can have one link per shared subnet.
                    return this.Subnet.IsEqual(other.Subnet);
                }
            }
            return false;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Layer3SubnetLinkTo);
        }

        public override int GetHashCode()
        {
            // The subnet is not hashed, so links between the same nodes on different subnets share
            // a hash and only Equals separates them. Direction matters: A to B and B to A
            // generally hash differently, because only the target hash is shifted by 16 bits.
            return this.SourceNodeId.GetHashCode() ^ (this.TargetNodeId.GetHashCode() << 16);
        }

        public override string ToString()
        {
            return string.Format("From {0} to {1} on subnet {2}", this.SourceNodeId, this.TargetNodeId, this.Subnet);
        }
    }
}
