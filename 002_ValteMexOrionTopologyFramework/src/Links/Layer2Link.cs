using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Topology.Framework.Common;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Framework.Links
{
    /// <summary>
    /// ILayer2Link interface is implemented by any Layer2 link (traditional ports 2 ports as well as any of the layer 2 and layer3 hybrid connections such as port to subnet)
    /// </summary>
    public interface ILayer2LinkTo : ILinkTo { }

    /// <summary>
    /// Port-to-port link between two nodes; both port descriptions must be non-null, and the node
    /// ids are not checked.
    /// </summary>
    [DataContract]
    public sealed class Layer2PortToPortLinkTo : ILayer2LinkTo, IEquatable<ILinkTo>, IEquatable<Layer2PortToPortLinkTo>
    {
        [DataMember]
        public NID SourceNodeId { get; private set; }

        [DataMember]
        public NID TargetNodeId { get; private set; }

        [DataMember]
        public Layer2PortInfo SourcePort { get; private set; }
        
        [DataMember]
        public Layer2PortInfo TargetPort { get; private set; }


        /// <summary>
        /// Not a DataMember, so it is lost in serialization and is null on a deserialized instance.
        /// </summary>
        public string Generator { get; private set; }

        public Layer2PortToPortLinkTo(NID sourceId, NID targetId, Layer2PortInfo sourcePort, Layer2PortInfo targetPort)
            : this(sourceId, targetId, sourcePort, targetPort, typeof(Layer2PortToPortLinkTo).Name)
        { }

        public Layer2PortToPortLinkTo(NID sourceId, NID targetId, Layer2PortInfo sourcePort, Layer2PortInfo targetPort, string generator)
        {
            ParameterCheck.IsNotNull(sourcePort, "sourcePort");
            ParameterCheck.IsNotNull(targetPort, "targetPort");

            this.SourceNodeId = sourceId;
            this.TargetNodeId = targetId;
            this.SourcePort = sourcePort;
            this.TargetPort = targetPort;
            this.Generator = generator;
        }

        #region ILink Members

        /// <summary>
        /// All setters are private, so returning the same instance is enough for a copy.
        /// </summary>
        public ILinkTo Copy()
        {
            return this; //this class is immutable anyway, so copy not needed
        }


        /// <summary>
        /// Creates inverted version of this link, ie. where Port and NodeId are swapped
        /// </summary>
        public Maybe<ILinkTo> CreateInverted()
        {
            // Swaps both nodes and ports and keeps the Generator, so inverting twice gives a link
            // equal to the original.
            return Maybe.Some<ILinkTo>(new Layer2PortToPortLinkTo(this.TargetNodeId, this.SourceNodeId, this.TargetPort, this.SourcePort, this.Generator));
        }

        #endregion

        public bool Equals(ILinkTo other)
        {
            return Equals(other as Layer2PortToPortLinkTo);
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        /// <param name="other">An object to compare with this object.</param>
        public bool Equals(Layer2PortToPortLinkTo other)
        {
            if (other == null) return false;
            if (this.SourceNodeId.Equals(other.SourceNodeId))
            {
                if (this.TargetNodeId.Equals(other.TargetNodeId))
                {
                    // Port comparison uses IsEqual rather than Equals; the node ids have to match
                    // exactly.
                    if (this.SourcePort.IsEqual(other.SourcePort))
                    {
                        return this.TargetPort.IsEqual(other.TargetPort);
                    }
                }
            }

            return false;
        }


        public override bool Equals(object obj)
        {
            return Equals(obj as Layer2PortToPortLinkTo);
        }

        public override int GetHashCode()
        {
            // The hash uses only the node ids, so links between the same nodes on different ports
            // fall into the same bucket and are told apart by Equals. Shifting the target hash
            // keeps A->B and B->A from being certain to collide.
            return this.SourceNodeId.GetHashCode() ^ (this.TargetNodeId.GetHashCode() << 16);
        }

        public override string ToString()
        {
            return string.Format(@"Src: {0} Port: {1} Dest: {2} Port {3}", this.SourceNodeId, this.SourcePort, this.TargetNodeId, this.TargetPort);
        }
    }
}
