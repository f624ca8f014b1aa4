namespace ValteMex.JobEngine.Diagnostics
{
	/// <summary>
	/// Stateless helper that decides whether an exception must be left to propagate instead of
	/// being caught and logged.
	/// </summary>
	internal class ExceptionUtils
	{
        /// <summary>
        /// Ported implementation based on http://referencesource.microsoft.com/#mscorlib/system/runtime/versioning/compatibility/inheritance.cs
        /// Determines whether the exception is complete fatal and should not be catched by the application
        /// (including all inner exceptions).
        /// </summary>
        /// <param name="e">Exception to check</param>
        /// <returns>true if the exception is fatal</returns>
        public static bool IsFatal(System.Exception e)
        {
            // Only wrapper types are unwrapped, so a fatal exception nested inside any other
            // exception is not detected. A null argument returns false.
            while (e != null)
            {
                // List of all the exceptions we try not to catch

                // AccessViolationException indicates a corrupted process state (typically from some unamanaged code
                // that caused some memory corruption)
                if (e is System.AccessViolationException) return true;

                // OOM may cause your state to be corrupt. It's very hard to write programs that are robust against this
                if (e is System.OutOfMemoryException) return true;

                // Too many programs don't know how to deal with this
                if (e is System.Threading.ThreadAbortException) return true;

                // System.StackOverflowException is not really an exception. The process is corrupt. Practically,
                // it is so bad that we can't run managed code. For example, a finally will not be run with this.
                if (e is System.StackOverflowException) return true;

                // An Undocumented SEH exception that represents exception at corrupt state
                if (e is System.Runtime.InteropServices.SEHException) return true;

                // Wrapper exceptions (TypeInitializationException, TargetInvocationException) are checked
                // through their inner exception
                if ((e is System.TypeInitializationException || e is System.Reflection.TargetInvocationException))
                {
                    // A wrapper with no inner exception ends the loop here and counts as
                    // non-fatal.
                    e = e.InnerException;
                    continue;
                }
                
                // e is not one of the pre-defined exceptions, so it can be handled
                break;
            }
            // Reached for null input, for a non-fatal type, or after unwrapping reaches an empty
            // inner exception.
            return false;
        }
		
	}
}
