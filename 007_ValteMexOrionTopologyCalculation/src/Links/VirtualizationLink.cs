using System;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Common;

namespace ValteMex.Orion.Topology.Calculation.Links
{
    /// <summary>
    /// Topology link between two nodes that is based on VirtualizationRole detection. There is host node on the <see cref="SourceNodeId"/>
    /// side and virtual machine (guest) node on the <see cref="TargetNodeId"/>. These nodes are detected by <see cref="LinkProviders.VirtualizationLinkProvider"/>
    /// from the guest addresses of <see cref="Features.VirtualizationRole"/>s.
    /// </summary>
    public class VirtualizationLink : ILinkTo, IEquatable<ILinkTo>, IEquatable<VirtualizationLink>
    {
        /// <inheritdoc />
        public NID SourceNodeId { get; private set; }

        /// <inheritdoc />
        public NID TargetNodeId { get; private set; }

        /// <summary>
        /// Fixed generator name, reused by ToString to tag the link.
        /// </summary>
        public string Generator 
        {
            get { return "VirtualizationLink"; }
        }

        public VirtualizationLink(NID sourceId, NID targetId)
        {
            SourceNodeId = sourceId;
            TargetNodeId = targetId;
        }

        public ILinkTo Copy()
        {
            // New NID instances are built from the raw values, so the copy shares no NID object
            // with this link.
            return new VirtualizationLink(new NID(SourceNodeId.Value), new NID(TargetNodeId.Value));
        }

        public Maybe<ILinkTo> CreateInverted()
        {
            // After inversion the guest is the source and the host the target.
            return Maybe.Some((ILinkTo)new VirtualizationLink(TargetNodeId, SourceNodeId));
        }

        public bool Equals(ILinkTo other)
        {
            // A null or a different link type fails the cast, and the typed overload then returns
            // false.
            return Equals(other as VirtualizationLink);
        }

        public bool Equals(VirtualizationLink other)
        {
            if (other == null) return false;
           
            return SourceNodeId.Equals(other.SourceNodeId) && TargetNodeId.Equals(other.TargetNodeId);
        }

        public override int GetHashCode()
        {
            // XOR is symmetric, so A to B and B to A share a hash code even though Equals tells
            // them apart by direction.
            return SourceNodeId.GetHashCode() ^ TargetNodeId.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Kept in line with GetHashCode so hashed collections treat equal links as one entry.
            return Equals(obj as VirtualizationLink);
        }

        public override string ToString()
        {
            return "Src: " + SourceNodeId + " Target: " + TargetNodeId + " (" + Generator + ")";
        }
    }
}
