/*
 * Describes a one-way layer-2 link learned from the source bridge's forwarding table: the target's
 * hardware address appeared behind a source port. The object is immutable and data-contract
 * serializable, so Copy hands back the same instance, and the link has no inverted form. Equality
 * checks both node ids, the port and the address, while the hash uses only the two node ids.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Engine;
using ValteMex.Orion.Topology.Framework.Features;

namespace ValteMex.Orion.Topology.Framework.Links
{
    /// <summary>
    /// Link found in the forwarding table of the source bridge: the target's hardware address was
    /// seen behind the source port.
    /// </summary>
    [DataContract]
    public sealed class Layer2CamBasedLinkTo : ILayer2LinkTo, IEquatable<ILinkTo>, IEquatable<Layer2CamBasedLinkTo>
    {
        public Layer2CamBasedLinkTo(NID sourceNodeId, NID targetNodeId, Layer2PortInfo sourcePort, MacAddress targetMac)
        {
            // The port and the address are required; the node ids are not checked here.
            ParameterCheck.IsNotNull(sourcePort, "sourcePort");
            ParameterCheck.IsNotNull(targetMac, "targetMac");

            this.SourceNodeId = sourceNodeId;
            this.TargetNodeId = targetNodeId;
            this.SourcePort = sourcePort;
            this.TargetMac = targetMac;
        }

        [DataMember]
        public NID SourceNodeId { get; private set; }

        [DataMember]
        public NID TargetNodeId { get; private set; }

        [DataMember]
        public Layer2PortInfo SourcePort { get; private set; }

        [DataMember]
        public MacAddress TargetMac { get; private set; }

        public string Generator { get { return "Layer2CamBased"; } }

        public ILinkTo Copy()
        {
            return this; //this class is immutable so copy not needed
        }

        /// <summary>
        /// Only the source bridge saw the address, so the link has no reverse form.
        /// </summary>
        public Maybe<ILinkTo> CreateInverted()
        {
            return Maybe.None<ILinkTo>();
        }

        public bool Equals(ILinkTo other)
        {
            // A link of another kind, such as Layer2DirectLinkTo, is never equal to this one, even
            // when it has the same node ids.
            return Equals(other as Layer2CamBasedLinkTo);
        }

        public bool Equals(Layer2CamBasedLinkTo other)
        {
            if (other == null) return false;

            return this.SourceNodeId.Equals(other.SourceNodeId)
                   && this.TargetNodeId.Equals(other.TargetNodeId)
                   && this.SourcePort.IsEqual(other.SourcePort)
                   && this.TargetMac.IsEqual(other.TargetMac);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Layer2CamBasedLinkTo);
        }

        public override int GetHashCode()
        {
            // Shifting the target hash by 16 bits makes the hash depend on direction. For ids
            // hashing to 1 and 2 the result is 1^(2<<16)=131073; swapped, it is 2^(1<<16)=65538.
            // Links that differ only by port or address share a hash, and Equals tells them apart.
            return this.SourceNodeId.GetHashCode() ^ (this.TargetNodeId.GetHashCode() << 16);
        }

        public override string ToString()
        {
            return string.Format("Src: {0} Port: {1} Dest: {2} MAC: {3}", this.SourceNodeId, this.SourcePort, this.TargetNodeId, this.TargetMac);
        }
    }
}
