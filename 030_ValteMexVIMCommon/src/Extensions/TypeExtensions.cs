using System;
using System.Collections.Generic;

namespace ValteMex.VIM.Common.Extensions
{
	/// <summary>
	/// Extension methods for the Type class.
	/// </summary>
	public static class TypeExtensions
	{
		/// <summary>
		/// Determines whether the given extensible is a generic nullable extensible.
		/// </summary>
		/// <param name="extensible">The extensible.</param>
		/// <returns>
		/// 	<c>true</c> if the given extensible is generic nullable extensible; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsGenericNullable(this Type extensible)
		{
			// A null type throws inside the try and is reported as false. int? gives true, and int
			// gives false.
			try
			{
				return extensible.IsGenericType && extensible.GetGenericTypeDefinition() == typeof(Nullable<>);
			}
			catch
			{
				return false;
			}
		}

		public static V GetValueOrDefault<K, V>(this IDictionary<K, V> dic, K key, V defaultVal) => dic.TryGetValue(key, out V val) ? val : defaultVal;

		/// <summary>
		/// The caller cannot tell a missing key from a stored default value.
		/// </summary>
		public static V GetValueOrDefault<K, V>(this IDictionary<K, V> dic, K key) => dic.TryGetValue(key, out V val) ? val : default(V);
	}
}
