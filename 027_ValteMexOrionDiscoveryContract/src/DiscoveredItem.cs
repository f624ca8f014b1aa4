/*
 * Base for discovered items. Each item carries a fixed type label and a table of named properties,
 * which subclasses fill in their constructors and read through typed accessors or the internal
 * indexer.
 */
using System;
using System.Collections.Generic;
using System.CodeDom;

namespace ValteMex.Orion.Discovery.Contract
{
    public abstract class DiscoveredItem
    {
        private readonly string itemType;


        public abstract string ElementName { get; }
                        
		protected Dictionary<string,DiscoveredProperty> InternalProperties{ get; private set; }

        protected DiscoveredItem(string itemType)
        {
			if (itemType == null)
				throw new ArgumentNullException("itemType");
				
            this.itemType = itemType;			
			// Keys ignore case, so "FQDN" and "fqdn" are the same entry, and adding both throws.
			InternalProperties = new Dictionary<string,DiscoveredProperty>(StringComparer.OrdinalIgnoreCase);
        }
		
		public IEnumerable<DiscoveredProperty> Properties{ get{return InternalProperties.Values;} }
		
        /// <summary>
        /// An unregistered name throws KeyNotFoundException on both get and set.
        /// </summary>
        internal object this[string name]
        {
			get{ return InternalProperties[name].Value; }
			set{ InternalProperties[name].Value = value; }
        }

        public string ItemType
        {
            get { return itemType; }
        }
    }
}
