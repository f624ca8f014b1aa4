using System;
using System.Collections.Generic;
using System.Linq;

namespace ValteMex.Orion.Topology.Calculation.Data
{
	/// <summary>
	/// Holds the data a calculation starts from, one list per element type, as the caller hands it
	/// over.
	/// </summary>
	public class CalculationDataAccessor : ICalculationDataAccessor
	{
		private readonly Dictionary<Type, List<object>> collections = new Dictionary<Type, List<object>>();

		/// <summary>
		/// A type never added gives an empty list; the list returned is a copy.
		/// </summary>
		public List<T> GetDataCollection<T>()
		{
			List<object> collection;
			if (!collections.TryGetValue(typeof(T), out collection))
			{
				return new List<T>();
			}

			return collection.Cast<T>().ToList();
		}

		public void AddDataCollection<T>(IEnumerable<T> data)
		{
			List<object> collection;
			if (!collections.TryGetValue(typeof(T), out collection))
			{
				collection = new List<object>();
				collections.Add(typeof(T), collection);
			}

			collection.AddRange(data.Cast<object>());
		}

		/// <summary>
		/// Items equal to one already held are not added again.
		/// </summary>
		public void MergeDataCollection<T>(IEnumerable<T> data, IEqualityComparer<T> comparer)
		{
			var existing = GetDataCollection<T>();
			AddDataCollection(data.Where(item => !existing.Contains(item, comparer)).Distinct(comparer).ToList());
		}

		public bool HasDataOfType<T>()
		{
			return collections.ContainsKey(typeof(T));
		}

		public void RemoveDataCollection<T>()
		{
			collections.Remove(typeof(T));
		}

		public void ClearDataCollections()
		{
			collections.Clear();
		}
	}
}
