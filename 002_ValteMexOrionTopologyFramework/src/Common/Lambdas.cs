using System;

namespace ValteMex.Orion.Topology.Framework.Common
{
	public static class Lambdas
	{
		public static T Identity<T>(T item)
		{
			return item;
		}

		/// <summary>
		/// The returned function ignores its input and always gives the captured value.
		/// </summary>
		public static Func<TInput, TOutput> Fixed<TInput, TOutput>(TOutput value)
		{
			return it => value;
		}
	}
}
