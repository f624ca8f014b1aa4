using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Logging;

namespace ValteMex.VIM.Common.Extensions
{
	/// <summary>
	/// Extension methods for the IEnumerable<T> class.
	/// </summary>
	public static class EnumerableExtensions
	{
		/// <summary>
		/// Split sequence into equal chunks.
		/// </summary>
		public static IEnumerable<IEnumerable<T>> Chunkify<T>(this IEnumerable<T> sequence, int chunkSize)
		{
			// Nothing runs until the result is enumerated. A fresh list follows each yielded
			// chunk, so earlier chunks stay intact; for example, 7 items with size 3 give chunks
			// of 3, 3 and 1.
			var partition = new List<T>(chunkSize);
			foreach (var item in sequence)
			{
				partition.Add(item);
				if (partition.Count == chunkSize)
				{
					yield return partition;
					partition = new List<T>(chunkSize);
				}
			}
			if (partition.Count > 0) yield return partition;
		}

		/// <summary>
		/// Flattens the tree structure. The children of each node are visited recursively and precede the nodes of the given level.
		/// </summary>
		/// <param name="tree">The tree structure.</param>
		/// <param name="childrenFunc">A callback function that fetches a node's children.</param>
		/// <returns>The flattened sequence.</returns>
		public static IEnumerable<T> Flatten<T>(this IEnumerable<T> tree, Func<T, IEnumerable<T>> childrenFunc)
		{
			if (tree == null) return Enumerable.Empty<T>();
			// For roots A and B, the output is A's descendants, then B's descendants, then A and
			// B. A null children result counts as no children.
			return tree
				.SelectMany(c => Flatten(childrenFunc(c), childrenFunc))
				.Concat(tree);
		}

		public static IEnumerable<T> DistinctBy<T, TKey>(this IEnumerable<T> elements, Func<T, TKey> keySelector)
		{
			var knownKeys = new HashSet<TKey>();
			return elements.Where(element => knownKeys.Add(keySelector(element)));
		}

		/// <summary>
		/// Calculates the weighted average based on the weights which has arbitary values.
		/// </summary>
		public static double WeightedAverage<T>(this IEnumerable<T> extensible, Func<T, double> value, Func<T, double> weight)
		{
			var list = extensible as IList<T> ?? extensible.ToList();
			var soWght = list.Sum(weight);
			// Example: values 2 and 4 with weights 1 and 3 give (2 + 12) / 4 = 3.5. A total weight
			// of zero returns 0.
			if (Math.Abs(soWght) < Double.Epsilon) return 0;
			var soProd = list.Sum(x => value(x) * weight(x));
			return soProd / soWght;
		}

		public static IEnumerable<T[]> GetSubsets<T>(IList<T> argList, int argSetSize)
		{
			if (argList == null)
				throw new ArgumentNullException("argList");
			if (argSetSize <= 0)
				throw new ArgumentException("argSetSize Must be greater than 0", "argSetSize");
			// This method is not an iterator, so the argument checks throw at call time.
			// Combinations come in index order: [a,b,c] with size 2 gives [a,b], [a,c], [b,c], and
			// a size above the count yields nothing.
			return CombinationsImpl(argList, 0, argSetSize - 1);
		}

		private static IEnumerable<T[]> CombinationsImpl<T>(IList<T> argList, int argStart, int argIteration, List<int> argIndicies = null)
		{
			argIndicies = argIndicies ?? new List<int>();
			for (int i = argStart; i < argList.Count; i++)
			{
				argIndicies.Add(i);
				if (argIteration > 0)
				{
					foreach (var array in CombinationsImpl(argList, i + 1, argIteration - 1, argIndicies))
					{
						yield return array;
					}
				}
				else
				{
					var array = new T[argIndicies.Count];
					for (int j = 0; j < argIndicies.Count; j++)
					{
						array[j] = argList[argIndicies[j]];
					}
					yield return array;
				}
				argIndicies.RemoveAt(argIndicies.Count - 1);
			}
		}

		public static IEnumerable<T[]> GetAllSubsets<T>(IList<T> set)
		{
			// state acts as a binary counter whose last index is the lowest bit. It yields 2^n
			// subsets, from empty to full, and an empty input yields one empty array.
			var state = new BitArray(set.Count);

			do
			{
				// ToArray is required because state changes before the next subset is produced.
				yield return Enumerable.Range(0, state.Count)
									   .Where(i => state[i])
									   .Select(i => set[i])
									   .ToArray();
			} while (Increment(state));
		}

		/// <summary>
		/// Converts IEnumerable to a dictionary.
		/// </summary>
		/// <remarks>
		/// This method does not throw an exception if a key already exists; use this method instead of ToDictionary if the context doesn't allow a proper validation.
		/// </remarks>
		public static Dictionary<TKey, TSource> ToDictionarySafe<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
		{
			var dictionary = new Dictionary<TKey, TSource>();
			foreach (var item in source)
			{
				var key = keySelector(item);
				// The first item for each key wins, and later ones are logged and dropped. A null
				// key throws ArgumentNullException.
				if (dictionary.ContainsKey(key))
				{
					Log.DebugFormat("Duplicated record found [key: {0}, record: {1}]. Record skipped.", key.ToString(), item.ToString());
				}
				else
				{
					dictionary.Add(key, item);
				}
			}
			return dictionary;
		}

		private static bool Increment(BitArray flags)
		{
			int index = flags.Count - 1;
			// Example: 011 becomes 100. Returns false only after every bit was set, which clears
			// them all and ends the loop.
			while (index >= 0 && flags[index])
				flags[index--] = false;
			if (index >= 0) flags[index] = true;
			return index >= 0;
		}

		private static readonly Log Log = new Log();
	}
}
