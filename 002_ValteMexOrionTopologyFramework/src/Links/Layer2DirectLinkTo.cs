/*
 * Describes a layer-2 link between two nodes by their ids alone. The object is immutable, so Copy
 * returns itself, and CreateInverted builds the same link with source and target swapped. Equality
 * and hash both depend on direction, so a link and its inversion are distinct values.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Links
{
    /// <summary>
    /// Layer2 neighbourship of two nodes known without their ports, e.g. from CDP, STP or LLDP
    /// identities.
    /// </summary>
    [DataContract]
    public sealed class Layer2DirectLinkTo : ILayer2LinkTo, IEquatable<ILinkTo>, IEquatable<Layer2DirectLinkTo>
    {
        public Layer2DirectLinkTo(NID sourceNodeId, NID targetNodeId)
        {
            this.SourceNodeId = sourceNodeId;
            this.TargetNodeId = targetNodeId;
        }

        [DataMember]
        public NID SourceNodeId { get; private set; }

        [DataMember]
        public NID TargetNodeId { get; private set; }

        public string Generator { get { return "Layer2Direct"; } }

        public ILinkTo Copy()
        {
            return this; //this class is immutable so copy not needed
        }

        public Maybe<ILinkTo> CreateInverted()
        {
            // For a link from A to B this gives a new link from B to A, which is not equal to the
            // original.
            return Maybe.Some<ILinkTo>(new Layer2DirectLinkTo(this.TargetNodeId, this.SourceNodeId));
        }

        public bool Equals(ILinkTo other)
        {
            return Equals(other as Layer2DirectLinkTo);
        }

        public bool Equals(Layer2DirectLinkTo other)
        {
            if (other == null) return false;

            return this.SourceNodeId.Equals(other.SourceNodeId) && this.TargetNodeId.Equals(other.TargetNodeId);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Layer2DirectLinkTo);
        }

        public override int GetHashCode()
        {
            // Combines the source hash with the target hash shifted left 16 bits. Ids hashing to 3
            // and 5 give 3^(5<<16)=327683.
            return this.SourceNodeId.GetHashCode() ^ (this.TargetNodeId.GetHashCode() << 16);
        }

        public override string ToString()
        {
            return string.Format("Layer2 direct {0} to {1}", this.SourceNodeId, this.TargetNodeId);
        }
    }
}
