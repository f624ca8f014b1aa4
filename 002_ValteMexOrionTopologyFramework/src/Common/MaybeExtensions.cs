using System.Collections.Generic;
using System.Linq;

namespace ValteMex.Orion.Topology.Framework.Common
{
	public static class MaybeExtensions
	{
		public static Maybe<T> MakeIfNone<T>(this Maybe<T> maybe) where T : new()
		{
			return maybe.MakeIfNone(() => new T());
		}

		/// <summary>
		/// The items of a collection feature that may be missing; a missing one gives no items.
		/// </summary>
		public static IEnumerable<T> ToSequence<T>(this IEnumerable<IEnumerable<T>> maybe)
		{
			return maybe.SelectMany(it => it);
		}

		public static Maybe<T> FirstOrNone<T>(this IEnumerable<T> items)
		{
			foreach (var item in items)
			{
				return Maybe.Some(item);
			}

			return Maybe.None<T>();
		}
	}
}
