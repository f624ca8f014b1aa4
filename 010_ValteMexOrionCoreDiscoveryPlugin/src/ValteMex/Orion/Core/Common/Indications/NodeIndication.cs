/*
 * Builds an Information Service indication about one node. Values are read from the held node each
 * time a getter is called, not when the indication is created. Indication properties add the
 * node's type, its URI and the origin to the base bag.
 */
using ValteMex.InformationService.Contract2;
using ValteMex.Orion.Core.Common.Models;

namespace ValteMex.Orion.Core.Common.Indications
{
    /// <summary>
    /// Tells the subscribers of the Information Service that a node was created or changed.
    /// </summary>
    public class NodeIndication : Indication
    {
        /// <summary>
        /// Origin value for callers that have no other source to name.
        /// </summary>
        public const string DEFAULT_ORIGIN = "Orion";

        private readonly Node node;
        private readonly string origin;

        public NodeIndication(IndicationType indicationType, Node node, string origin)
            : base(indicationType)
        {
            this.node = node;
            this.origin = origin;
        }

        public override PropertyBag GetIndicationProperties()
        {
            PropertyBag properties = base.GetIndicationProperties();
            properties.Add("SourceInstanceType", "Orion.Nodes");
            properties.Add("SourceInstanceUri", string.Format("swis://./Orion/Orion.Nodes/NodeID={0}", node.ID));
            properties.Add("Origin", origin);
            return properties;
        }

        public override PropertyBag GetSourceInstanceProperties()
        {
            // A new bag is built on each call.
            return new PropertyBag
            {
                {"InstanceType", "Orion.Nodes"},
                {"NodeID", node.ID},
                {"EngineID", node.EngineID},
                {"Caption", node.Caption},
                {"IPAddress", node.IpAddress},
                {"ObjectSubType", node.ObjectSubType}
            };
        }
    }
}
