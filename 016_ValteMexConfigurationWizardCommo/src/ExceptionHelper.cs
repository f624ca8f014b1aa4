/*
 * Walks an exception's InnerException chain recursively and returns the first inner exception of
 * the requested type, or null when the chain ends without one.
 */
using System;

namespace ValteMex.ConfigurationWizard.Common
{
    public static class ExceptionHelper
    {
        public static TException GetInnerException<TException>(Exception parentException) where TException : Exception
        {
            if (parentException.InnerException == null)
            {
                return default(TException);
            }
            if (parentException.InnerException is TException)
            {
                // The parent itself is never tested, only the exceptions nested inside it.
                return parentException.InnerException as TException;
            }

            return GetInnerException<TException>(parentException.InnerException);
        }
    }
}
