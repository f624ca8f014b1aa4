/*
 * Lets a caller choose what happens to an error: when a handler is given, OnError passes it the
 * provider's exception; with a null handler it returns the provider without calling it.
 */
using System;

namespace NCrontab
{
    internal static class ErrorHandling
    {
        public static readonly ExceptionHandler Throw = delegate(Exception e) { throw e; };

        internal static ExceptionProvider OnError(ExceptionProvider provider, ExceptionHandler handler)
        {
            if (handler != null) handler(provider());
            return provider;
        }
    }
}
