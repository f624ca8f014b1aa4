using System;

namespace ValteMex.Orion.Common
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// The first exception of type T in the chain of inner exceptions, starting with the
        /// exception itself; null when there is none.
        /// </summary>
        public static T GetInnerException<T>(this Exception exception) where T : Exception
        {
            for (Exception current = exception; current != null; current = current.InnerException)
            {
                T match = current as T;
                if (match != null)
                    return match;
            }
            return null;
        }
    }
}
