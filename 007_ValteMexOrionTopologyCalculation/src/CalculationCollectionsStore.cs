/*
 * Keeps calculation input collections grouped by element type, each stored as a list of objects
 * and handed back typed on request. Inserts append to the list for T and skip entries already
 * present, judged either by a given comparer or by reference. Repeated inserts therefore
 * accumulate without duplicates. Reads build a new list, which is empty when nothing was
 * registered for T.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ValteMex.Orion.Topology.Calculation {
	
	public class CalculationCollectionsStore : ICollectionsStore {
		private readonly Dictionary<Type, IList<object>> data;

		public CalculationCollectionsStore() {
			data = new Dictionary<Type, IList<object>>();
		}

		public void InsertDataIntoStore<T>(IList<T> collection, IEqualityComparer<T> comparer) where T : class {
			// Null or empty input returns before T is registered, so IsDataLoaded<T> stays false
			// in that case.
			if ((collection == null) || !collection.Any()) {
				return;
			}
			if (comparer == null) {
				InsertDataIntoStore(collection);
				return;
			}
			if (!data.ContainsKey(typeof(T))) {
				data.Add(typeof(T), new List<object>());
			}
			foreach (var entry in collection) {
				// Each new entry is compared against every stored item, so cost grows with stored
				// count times input count.
				if (!data[typeof(T)].Any(i => comparer.Equals((T)i, entry))) {
					data[typeof(T)].Add(entry);
				}
			}
		}

		public void InsertDataIntoStore<T>(IEnumerable<T> collection) where T : class {
			if (collection == null) {
				return;
			}
			// Unlike the comparer overload, an empty non-null sequence still registers T here, so
			// IsDataLoaded<T> becomes true with an empty list.
			if (!data.ContainsKey(typeof(T))) {
				data.Add(typeof(T), new List<object>());
			}
			foreach (var entry in collection) {
				// With T constrained to class, == compares references, so distinct objects with
				// equal values are both kept.
				if (!data[typeof(T)].Any(i => (T)i == entry)) {
					data[typeof(T)].Add(entry);
				}
			}
		}

		/// <summary>
		/// Reports registration only; the list for T may still be empty.
		/// </summary>
		public bool IsDataLoaded<T>() where T : class {
			return data.ContainsKey(typeof(T));
		}

		public List<T> GetCalculationData<T>() where T : class {
			if (!data.ContainsKey(typeof(T))) {
				return new List<T>();
			}
			return data[typeof(T)].Cast<T>().ToList();
		}
		public List<T> GetCalculationData<T>(Func<T, bool> filter) where T : class {
			if (!data.ContainsKey(typeof(T))) {
				return new List<T>();
			}
			return data[typeof(T)].Where(i => filter((T)i)).Cast<T>().ToList();
		}

		public void Clear() {
			data.Clear();
		}

	}
}
