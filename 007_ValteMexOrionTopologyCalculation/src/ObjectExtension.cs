/*
 * Small extension helpers for null checks, IEquatable-based equality and sequence emptiness, plus
 * the params-based AllNull check.
 */
using System.Collections.Generic;
using System.Linq;

namespace ValteMex.Orion.Topology.Calculation
{
    public static class ObjectExtension
    {
        public static bool IsNull(this object instance)
        {
            return instance == null;
        }

        public static bool IsNotNull(this object instance)
        {
            return instance != null;
        }

        /// <summary>
        /// An empty argument list yields true, because All is vacuously true.
        /// </summary>
        public static bool AllNull(params object[] items)
        {
            return items.All(it => it == null);
        }

        public static bool IsEqual<T>(this T instance, T other)
            where T : System.IEquatable<T>
        {
            // A null instance gives false even when other is null too.
            if (instance == null)
            {
                return false;
            }

            return instance.Equals(other);
        }

        public static bool IsEmpty<T>(this IEnumerable<T> instance)
        {
            // A null sequence throws instead of counting as empty, because Any rejects a null
            // source.
            return !instance.Any();
        }
    }
}
