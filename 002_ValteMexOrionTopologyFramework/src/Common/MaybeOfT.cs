using System;
using System.Collections;
using System.Collections.Generic;

namespace ValteMex.Orion.Topology.Framework.Common
{
	/// <summary>
	/// A value that may be missing. It enumerates as a sequence of zero or one item.
	/// </summary>
	public sealed class Maybe<T> : IEnumerable<T>
	{
		public static readonly Maybe<T> None = new Maybe<T>(default(T), false);

		public static Maybe<T> Some(T value)
		{
			if (value == null)
			{
				return None;
			}

			return new Maybe<T>(value, true);
		}

		private readonly T value;

		private Maybe(T value, bool hasValue)
		{
			this.value = value;
			HasValue = hasValue;
		}

		public bool HasValue { get; private set; }

		public bool IsNone
		{
			get { return !HasValue; }
		}

		public T Value
		{
			get
			{
				if (!HasValue)
				{
					throw new InvalidOperationException("Maybe has no value.");
				}

				return value;
			}
		}

		public T GetValueOrDefault(T defaultValue)
		{
			return HasValue ? value : defaultValue;
		}

		/// <summary>
		/// Keeps an existing value; otherwise wraps a value from the factory.
		/// </summary>
		public Maybe<T> MakeIfNone(Func<T> factory)
		{
			return HasValue ? this : Some(factory());
		}

		public IEnumerator<T> GetEnumerator()
		{
			if (HasValue)
			{
				yield return value;
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public override string ToString()
		{
			return HasValue ? "Some(" + value + ")" : "None";
		}
	}
}
