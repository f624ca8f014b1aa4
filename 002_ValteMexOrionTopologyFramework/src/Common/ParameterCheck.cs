/*
 * Guard helpers that throw ArgumentNullException for a null reference or ArgumentException for a
 * null or empty string; a null paramName or message becomes an empty string.
 */
using System;

namespace ValteMex.Orion.Topology.Framework.Common
{
	internal static class ParameterCheck
	{
		public static void IsNotNull<T>(T input, string paramName, string errorText) where T : class
		{
			if(null == input)
			{
				throw new ArgumentNullException(paramName ?? string.Empty, errorText ?? string.Empty);
			}
		}

		public static void IsNotNull<T>(T input, string paramName) where T : class
		{
			IsNotNull(input, paramName, null);
		}

		public static void IsNonEmptyString(string input, string paramName)
		{
			if(string.IsNullOrEmpty(input))
			{
				throw new ArgumentException("String must be non-null and non-empty.", paramName ?? string.Empty);
			}
		}
	}
}
