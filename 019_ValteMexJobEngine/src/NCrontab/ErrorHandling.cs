/*
 * Passes the exception built by a provider to an optional handler, such as Throw, which rethrows
 * it, and then returns the provider.
 */
namespace NCrontab
{
    static class ErrorHandling
    {
        public static readonly ExceptionHandler Throw = e => { throw e; };

        internal static ExceptionProvider OnError(ExceptionProvider provider, ExceptionHandler handler)
        {
            if (handler != null) 
                handler(provider());
            
            return provider;
        }
    }
}
