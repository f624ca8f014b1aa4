/*
 * Immutable Layer 3 link from a source node toward a target node, tied to a target subnet;
 * Layer3NextHopLinkTo produces it when inverted. Inverting this link always gives None, so it
 * cannot be turned back into a forward link. Equality needs the same source, target and subnet,
 * while the hash uses only the two node IDs.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;

namespace ValteMex.Orion.Topology.Framework.Links
{
    [DataContract]
    public sealed class Layer3NextHopFromLinkTo : ILayer3LinkTo, IEquatable<ILinkTo>, IEquatable<Layer3NextHopFromLinkTo>
    {
        public Layer3NextHopFromLinkTo(NID sourceNodeId, NID targetNodeId, Subnet subnet)
        {
            // The subnet is required; the node IDs are stored as given.
            ParameterCheck.IsNotNull(subnet, "subnet");

            this.SourceNodeId = sourceNodeId;
            this.TargetNodeId = targetNodeId;
            this.TargetSubnet = subnet;
        }

        public bool Equals(ILinkTo other)
        {
            return Equals(other as Layer3NextHopFromLinkTo);
        }

        [DataMember]
        public NID SourceNodeId { get; private set; }

        [DataMember]
        public NID TargetNodeId { get; private set; }

        public string Generator { get { return "Layer3NextHopFrom"; } }

        [DataMember]
        public Subnet TargetSubnet { get; private set; }

        public ILinkTo Copy()
        {
            return this; //this class is immutable, just return it
        }

        /// <summary>
        /// Creates inverted version of this link, ie. where Port and NodeId are swapped
        /// As this special Link is ONLY designed to obtain next hop, there is no reason to invert it thus returning None
        /// </summary>
        public Maybe<ILinkTo> CreateInverted()
        {
            return Maybe.None<ILinkTo>();
        }

        public bool Equals(Layer3NextHopFromLinkTo other)
        {
            if (other == null) return false;

            if (SourceNodeId.Equals(other.SourceNodeId))
            {
                if(TargetNodeId.Equals(other.TargetNodeId))
                {
                    return TargetSubnet.IsEqual(other.TargetSubnet);
                }
            }
            return false;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Layer3NextHopFromLinkTo);
        }

        public override int GetHashCode()
        {
            // The subnet is left out of the hash, so links between the same nodes on different
            // subnets share a hash and Equals tells them apart. Swapping source and target usually
            // changes the hash, because only the target hash is shifted by 16 bits.
            return SourceNodeId.GetHashCode() ^ (TargetNodeId.GetHashCode()<<16);
        }

        public override string ToString()
        {
            return string.Format("Target of hop from {0} to {1}.", TargetNodeId, SourceNodeId);
        }
    }
}
