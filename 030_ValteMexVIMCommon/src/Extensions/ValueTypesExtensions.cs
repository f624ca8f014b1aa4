using System;

namespace ValteMex.VIM.Common.Extensions
{
	/// <summary>
	/// Extension methods for the value types (e.g. double, float, int, ....).
	/// </summary>
	public static class ValueTypesExtensions
	{
		/// <summary>
		/// Clamps negatives to zero, so -3.5 gives 0 and 2 stays 2. A NaN stays NaN.
		/// </summary>
		public static float Saturate(this float value)
		{
			return Math.Max(0, value);
		}

		public static double Saturate(this double value)
		{
			return Math.Max(0, value);
		}

		public static long Saturate(this long value)
		{
			return Math.Max(0, value);
		}
	}
}
