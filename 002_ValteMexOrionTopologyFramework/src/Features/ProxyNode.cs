/*
 * Marks a node as a proxy through feature 320 and carries no data, so one shared instance serves
 * every node that has it.
 */
namespace ValteMex.Orion.Topology.Framework.Features
{
    using System;
    using ValteMex.Orion.Topology.Framework.Engine;

    public sealed class ProxyNode : IFeature, IEquatable<ProxyNode>, IGetHash
    {
        private static readonly ProxyNode instance = new ProxyNode();

        /// <summary>
        /// Private, so Instance is the only ProxyNode that can exist.
        /// </summary>
        private ProxyNode()
        {
        }

        public static ProxyNode Instance
        {
            get { return instance; }
        }

        public int FeatureID => 320;

        /// <summary>
        /// Any non-null ProxyNode counts as equal, which is consistent with the constant hash of 1.
        /// </summary>
        public bool Equals(ProxyNode other)
        {
            if (other == null)
            {
                return false;
            }

            return true;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as ProxyNode);
        }

        public override int GetHashCode()
        {
            return 1;
        }

        public int GetHash()
        {
            return this.GetHashCode();
        }

        public override string ToString()
        {
            return "Proxy node";
        }
    }
}
