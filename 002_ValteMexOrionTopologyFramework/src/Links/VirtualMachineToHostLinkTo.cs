/*
 * An immutable link from a virtual machine node to the host node it runs on, held as two node ids
 * and serialized by data contract. Equality and hashing depend only on those two ids, so two
 * separately built links with the same ends count as the same link.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Links
{
    /// <summary>
    /// Link from a virtual machine to the host it runs on.
    /// </summary>
    [DataContract]
    public sealed class VirtualMachineToHostLinkTo : ILinkTo, IEquatable<ILinkTo>, IEquatable<VirtualMachineToHostLinkTo>
    {
        public VirtualMachineToHostLinkTo(NID sourceNodeId, NID targetNodeId)
        {
            this.SourceNodeId = sourceNodeId;
            this.TargetNodeId = targetNodeId;
        }

        [DataMember]
        public NID SourceNodeId { get; private set; }

        [DataMember]
        public NID TargetNodeId { get; private set; }

        /// <summary>
        /// Every link of this type has this fixed generator name; the connection calculators copy a
        /// link's Generator onto the edge they build from it.
        /// </summary>
        public string Generator { get { return "VirtualMachineToHost"; } }

        public ILinkTo Copy()
        {
            return this; //this class is immutable so copy not needed
        }

        public Maybe<ILinkTo> CreateInverted()
        {
            // No host-to-machine link is offered in reverse; callers get an empty Maybe.
            return Maybe.None<ILinkTo>();
        }

        public bool Equals(ILinkTo other)
        {
            // A null argument or any other ILinkTo type becomes null after the cast, so it
            // compares unequal.
            return Equals(other as VirtualMachineToHostLinkTo);
        }

        public bool Equals(VirtualMachineToHostLinkTo other)
        {
            if (other == null) return false;

            return this.SourceNodeId.Equals(other.SourceNodeId) && this.TargetNodeId.Equals(other.TargetNodeId);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as VirtualMachineToHostLinkTo);
        }

        public override int GetHashCode()
        {
            // The shift makes swapped ends usually hash differently: id hashes 1 and 2 give 1 ^
            // 0x20000 = 0x20001, while swapped they give 2 ^ 0x10000 = 0x10002.
            return this.SourceNodeId.GetHashCode() ^ (this.TargetNodeId.GetHashCode() << 16);
        }

        public override string ToString()
        {
            return string.Format("Virtual machine {0} on host {1}", this.SourceNodeId, this.TargetNodeId);
        }
    }
}
