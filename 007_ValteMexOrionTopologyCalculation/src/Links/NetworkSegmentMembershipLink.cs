using System;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Common;

namespace ValteMex.Orion.Topology.Calculation.Links
{
    /// <summary>
    /// Link which connects a node with specified id with another ones, which belongs to the node's segment
    /// </summary>
    public class NetworkSegmentMembershipLink : ILinkTo, IEquatable<ILinkTo>, IEquatable<NetworkSegmentMembershipLink>
    {
        /// <summary>
        /// Create a new instance of the <see cref="NetworkSegmentMembershipLink"/> class with the specified source and target node id's
        /// </summary>
        /// <param name="sourceNodeId"><see cref="NID"/> of the first node</param>
        /// <param name="targetNodeId"><see cref="NID"/> of the second node</param>
        public NetworkSegmentMembershipLink(NID sourceNodeId, NID targetNodeId)
        {
            TargetNodeId = targetNodeId;
            SourceNodeId = sourceNodeId;
        }

        /// <inheritdoc />
        public bool Equals(ILinkTo other)
        {
            // Any other link type, or null, is never equal, even with the same two node ids.
            if (!(other is NetworkSegmentMembershipLink)) return false;
            return Equals(other as NetworkSegmentMembershipLink);
        }

        /// <inheritdoc />
        public ILinkTo Copy()
        {
            // Builds fresh NID instances from the raw values, so the copy shares no NID object
            // with this link.
            return new NetworkSegmentMembershipLink(new NID(SourceNodeId.Value), new NID(TargetNodeId.Value));
        }

        /// <inheritdoc />
        public Maybe<ILinkTo> CreateInverted()
        {
            // The inverse swaps the ends: a link from A to B inverts to one from B to A.
            return Maybe.Some((ILinkTo) new NetworkSegmentMembershipLink(TargetNodeId, SourceNodeId));
        }

        /// <inheritdoc />
        public NID SourceNodeId { get; private set; }

        /// <inheritdoc />
        public NID TargetNodeId { get; private set; }

        /// <inheritdoc />
        public bool Equals(NetworkSegmentMembershipLink other)
        {
            if (other == null) return false;
            // Direction matters: a link from A to B does not equal one from B to A.
            return SourceNodeId.Equals(other.SourceNodeId) && TargetNodeId.Equals(other.TargetNodeId);
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            return Equals(obj as NetworkSegmentMembershipLink);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            unchecked
            {
                return (SourceNodeId.GetHashCode() * 397) ^ TargetNodeId.GetHashCode();
            }
        }

        /// <inheritdoc />
        public string Generator
        {
            // The generator name is a fixed literal, so every instance reports the same generator.
            get { return "NetworkSegmentMembershipLink"; }
        }
    }
}
