/*
 * Describes one named, typed slot of a discovered item. The generic form takes its declared type
 * from its parameter, and the collection form holds a list of items and answers IsCollection with
 * true.
 */
using System;
using System.Collections.Generic;
using System.CodeDom;

namespace ValteMex.Orion.Discovery.Contract
{
    public class DiscoveredProperty
    {
        public string Name { get; private set; }

        public Type Type { get; private set; }

        /// <summary>
        /// Value is not checked against Type; owners cast it when they read it.
        /// </summary>
        public object Value { get; set; }

		protected DiscoveredProperty(string name, Type type)
		{
			if (name == null)
				throw new ArgumentNullException("name");
			if (name.Length == 0)
				throw new ArgumentException("name is empty", "name");
			if (type == null)
				throw new ArgumentNullException("type");
			
            Name = name;
            Type = type;
		}
		
		public virtual bool IsCollection{ get{ return false; } }
    }
	
	public class DiscoveredPropertyOfT<T> : DiscoveredProperty
	{
		public DiscoveredPropertyOfT(string name):base(name, typeof(T))
		{
			// For value types this stores a boxed default such as TimeSpan.Zero, so unboxing
			// getters work before any set; for a list it stores null.
			Value = default(T);
		}
	}
	
	public class DiscoveredPropertyCollectionOfT<T> : DiscoveredPropertyOfT<List<T>>
      where T : DiscoveredItem
	{
		public Type ItemType{get; private set;}
		
		public DiscoveredPropertyCollectionOfT(string name):base(name)
		{
			ItemType = typeof(T);
		}
		
		public override bool IsCollection{ get{ return true; } }
	}
}
