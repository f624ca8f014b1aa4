using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Links
{
    /// <summary>
    /// ILayer3Link interface is implemented by any Layer3/Routing link
    /// </summary>
    public interface ILayer3LinkTo : ILinkTo { }

    /// <summary>
    /// Simplest Layer3 link ever, just a direct connection between two nodeIds
    /// </summary>
    [DataContract]
    public sealed class Layer3DirectLinkTo : ILayer3LinkTo, IEquatable<ILinkTo>, IEquatable<Layer3DirectLinkTo>
    {
        /// <summary>
        /// Node ids are not checked for null, and Equals and GetHashCode dereference them.
        /// </summary>
        public Layer3DirectLinkTo(NID sourceNodeId, NID targetNodeId)
        {
            this.SourceNodeId = sourceNodeId;
            this.TargetNodeId = targetNodeId;
        }

        public bool Equals(ILinkTo other)
        {
            return Equals(other as Layer3DirectLinkTo);
        }

        [DataMember]
        public NID SourceNodeId { get; private set; }

        [DataMember]
        public NID TargetNodeId { get; private set; }

        public string Generator { get { return "Layer3"; } }

        public ILinkTo Copy()
        {
            return this; //this class is immutable so copy not needed
        }

        /// <summary>
        /// Creates inverted version of this link, ie. where Port and NodeId are swapped
        /// </summary>
        public Maybe<ILinkTo> CreateInverted()
        {
            // Reversing only swaps the two node ids; there is no other state to carry over.
            return Maybe.Some<ILinkTo>(new Layer3DirectLinkTo(this.TargetNodeId, this.SourceNodeId));
        }

        public bool Equals(Layer3DirectLinkTo other)
        {
            if (other == null) return false;

            // Direction matters: A->B does not equal B->A.
            if (this.SourceNodeId.Equals(other.SourceNodeId))
            {
                return this.TargetNodeId.Equals(other.TargetNodeId);
            }

            return false;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Layer3DirectLinkTo);
        }

        public override int GetHashCode()
        {
            // The shift makes the hash direction-sensitive, to match Equals.
            return this.SourceNodeId.GetHashCode() ^ (this.TargetNodeId.GetHashCode() << 16);
        }

        public override string ToString()
        {
            return string.Format("Layer3 {0} to {1}", this.SourceNodeId, this.TargetNodeId);
        }
    }
}
