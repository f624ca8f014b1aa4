using System;
using System.Collections.Generic;

namespace ValteMex.Orion.Topology.Framework.Actions.Converters
{
	/// <summary>
	/// Converts each distinct input once and hands back the stored result afterwards. A null input
	/// gives the default output.
	/// </summary>
	public sealed class Memoize<TInput, TOutput>
	{
		private readonly Dictionary<TInput, TOutput> results = new Dictionary<TInput, TOutput>();
		private readonly Func<TInput, TOutput> convert;

		public Memoize(Func<TInput, TOutput> convert)
		{
			this.convert = convert;
		}

		public TOutput Get(TInput input)
		{
			if (input == null)
			{
				return default(TOutput);
			}

			TOutput result;
			if (!results.TryGetValue(input, out result))
			{
				result = convert(input);
				results.Add(input, result);
			}

			return result;
		}
	}
}
