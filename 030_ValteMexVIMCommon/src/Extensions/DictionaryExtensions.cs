using System;
using System.Collections.Generic;
using System.Linq;

namespace ValteMex.VIM.Common.Extensions
{
	///<summary>
	/// Extension methods for the Dictionary<TKey, TValue> class.
	///</summary>
	public static class DictionaryExtensions
	{
		public static Dictionary<TKey, TValue> CloneValues<TKey, TValue>(this IDictionary<TKey, TValue> source)
			where TValue : ICloneable
		{
			// Keys are copied as they are. A null value throws NullReferenceException, and Clone
			// must return a TValue or the cast fails.
			return source.ToDictionary(kvp => kvp.Key, kvp => (TValue) kvp.Value.Clone());
		}
	}
}
