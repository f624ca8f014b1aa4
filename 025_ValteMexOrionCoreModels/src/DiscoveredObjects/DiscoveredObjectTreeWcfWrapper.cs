/*
 * Carries a discovered-object tree over a data-contract service call, along with when it was made
 * and whether it came from a cache. The tree itself serializes through its own XML methods.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
    [Serializable]
    [DataContract(Name = "DiscoveredObjectTreeWcfWrapper", Namespace = "http://schemas.valtemex.com/2008/Orion", IsReference = true)]
    public class DiscoveredObjectTreeWcfWrapper
    {
        [DataMember] public DiscoveredObjectTree Tree { get; private set; }
        [DataMember] public bool IsCached { get; private set; }
        [DataMember] public DateTime Created { get; private set; }

        /// <summary>
        /// When created is omitted it is default(DateTime), which is DateTime.MinValue. A null tree
        /// throws ArgumentNullException.
        /// </summary>
        public DiscoveredObjectTreeWcfWrapper(DiscoveredObjectTree tree, DateTime created = new DateTime(), bool isFromCache = false)
        {
            if (tree == null)
                throw new ArgumentNullException("tree");

            Tree = tree;
            Created = created;
            IsCached = isFromCache;
        }
    }
}
