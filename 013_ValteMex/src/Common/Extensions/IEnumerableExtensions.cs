using System.Collections.Generic;
using System;

namespace ValteMex.Common.Extensions
{
    public static class IEnumerableExtensions
    {
        /// <summary>
        /// Executes provided delegate for each element inside sequence. It takes each element form sequence and calls .action(action) for it
        /// </summary>
        /// <param name="source"></param>
        /// <param name="action"></param>
        public static void Iterate<T>(this IEnumerable<T> source, Action<T> action)
        {

            // Runs eagerly; a null source or action throws when reached.
            foreach (T element in source)
            {
                action(element);

            }
        }


        /// <summary>
        /// Deferred: the action runs only as the result is enumerated, once for each element and
        /// again on each new enumeration.
        /// </summary>
        public static IEnumerable<T> IterateLazy<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T element in source)
            {
                action(element);
                yield return element;
            }
        }
    }

}
