/*
 * Guard helpers that throw argument exceptions; null paramName or errorText values are replaced
 * with empty strings so the exception can still be built.
 */
using System;

namespace ValteMex.Common.Utility
{
    public static class ParameterCheck
    {
        public static void IsNotNull<T>(T input, string paramName, string errorText) where T : class
        {
            if (ReferenceEquals(null, input))
            {
                throw new ArgumentNullException(paramName ?? string.Empty, errorText ?? string.Empty);
            }
        }

        /// <summary>
        /// Both null and "" fail; a string of only spaces passes.
        /// </summary>
        public static void IsNonEmptyString(string input, string paramName)
        {
            if (string.IsNullOrEmpty(input))
            {
                throw new ArgumentException("String must be non-null and non-empty.", paramName ?? string.Empty);
            }
        }
    }
}
