/*
 * Groups links into hash sets keyed by each link's runtime type, so a node's links can be read all
 * together or by exact type. Adding creates a type's set on first use, and duplicates collapse
 * according to the link's own equality. Removing leaves an emptied set in place, so IsEmpty stays
 * false once any type has been added, until Clear is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValteMex.Orion.Topology.Framework.Engine
{
	public sealed class LinksStorage
	{
		readonly Dictionary<Type, HashSet<ILinkTo>> linksByType = new Dictionary<Type, HashSet<ILinkTo>>();

		public bool IsEmpty()
		{
			return linksByType.Count == 0;
		}

		internal void Clear()
		{
			linksByType.Clear();			
		}

		public void AddLinkTo(ILinkTo linkTo)
		{
			var type = linkTo.GetType();
			if (!linksByType.ContainsKey(type))
				linksByType[type] = new HashSet<ILinkTo>();
		
			linksByType[type].Add(linkTo);
		}

		public void RemoveLink(ILinkTo linkTo)
		{
			var type = linkTo.GetType();
			if (linksByType.ContainsKey(type))
				linksByType[type].Remove(linkTo);
		}

		public void AddRange(IEnumerable<ILinkTo> links)
		{
			foreach (var linkTo in links) 
				AddLinkTo(linkTo);
		}

		public IEnumerable<ILinkTo> GetLinks()
		{
			return linksByType.Values.SelectMany(it => it);
		}

		/// <summary>
		/// Lookup uses the exact runtime type: asking for a base class or interface returns nothing
		/// unless links were stored under that very type.
		/// </summary>
		public IEnumerable<T> GetLinksOfType<T>() where T : class, ILinkTo
		{
			var type = typeof(T);
			if (linksByType.ContainsKey(type))
				return linksByType[type].Cast<T>();
			
			return Enumerable.Empty<T>();
		}

		/// <summary>
		/// Adds up the sizes of all sets; with no types stored it returns 0.
		/// </summary>
		public int GetTotalLinksCount()
		{
			if (linksByType.Any())
				return linksByType.Values.Select(it => it.Count).Sum();

			return 0;
		}
	}
}
