/*
 * Exception for WMI failures classed as security errors. It adds nothing but that category, and
 * each constructor hands its arguments to WmiExceptionBase. The overloads take a COM exception, a
 * ManagementException, or a numeric error code with any exception, each with or without the
 * ManagementScope involved.
 */
using System.Management;
using System.Runtime.InteropServices;

namespace ValteMex.Net.WMI
{
    public class WmiSecurityException : WmiExceptionBase
    {
        /// <summary>
        /// Lets handlers tell security failures from response failures through the shared base
        /// type.
        /// </summary>
        public override WmiExceptionCategory ErrorCategory => WmiExceptionCategory.SecurityError;

        public WmiSecurityException(string message, COMException comException) : base(message, comException)
        {
        }

        public WmiSecurityException(string message, COMException comException, ManagementScope scope) : base(message, comException, scope)
        {
        }

        public WmiSecurityException(string message, ManagementException mgmtException) : base(message, mgmtException)
        {
        }

        public WmiSecurityException(string message, ManagementException mgmtException, ManagementScope scope) : base(message, mgmtException, scope)
        {
        }

        public WmiSecurityException(string message, uint errorNumber, System.Exception exception) : base(message, errorNumber, exception)
        {
        }

        public WmiSecurityException(string message, uint errorNumber, System.Exception exception, ManagementScope scope) : base(message, errorNumber, exception, scope)
        {
        }
    }
}
