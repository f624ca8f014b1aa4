/*
 * Base for discovered elements that keeps a list of discovery methods. The list is held in a
 * private field and also as the value of the "DiscoveryMethods" entry in the inherited
 * InternalProperties, so both views share one list. Additions go through AddDiscoveryMethod and
 * reads through GetDiscoveryMethods, and both take the per-instance lock. Dummy supplies a shared
 * placeholder element.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValteMex.Orion.Discovery.Contract
{
    public abstract class DiscoveredElement : DiscoveredItem
    {
        private class DummyElement : DiscoveredElement
        {
            public DummyElement()
                : base("dummy")
            {
            }

            public override string ElementName
            {
                get { return "dummy"; }
            }
        }

        private static DiscoveredElement dummyElement;

        private readonly object syncRoot = new object();

        protected DiscoveredElement(string elementType)
            : base(elementType)
        {
            InternalProperties.Add("DiscoveryMethods", new DiscoveredPropertyCollectionOfT<DiscoveryMethod>("discoveryMethods"));

            discoveryMethodsItems = new List<DiscoveryMethod>();
            // The same list object becomes the property value, so items added through the field
            // also appear in the property.
            InternalProperties["DiscoveryMethods"].Value = discoveryMethodsItems;
        }
        
        public static DiscoveredElement Dummy
        {
            get
            {
                if (dummyElement == null)
                    dummyElement = new DummyElement();

                return dummyElement;
            }
        }

        private List<DiscoveryMethod> discoveryMethodsItems;

        [Obsolete("It's not thread safe")]
        public List<DiscoveryMethod> DiscoveryMethods
        {
            get
            {
                return discoveryMethodsItems;
            }
        }

        /// <summary>
        /// Returns a copy made under the lock, so callers can enumerate it while other threads keep
        /// adding methods.
        /// </summary>
        public IEnumerable<DiscoveryMethod> GetDiscoveryMethods()
        {
            lock (syncRoot)
                return discoveryMethodsItems.ToList();
        }

        public void AddDiscoveryMethod(DiscoveryMethod method)
        {
            if (method == null)
                throw new ArgumentNullException("method");

            lock (syncRoot)
                discoveryMethodsItems.Add(method);
        }
    }
}
