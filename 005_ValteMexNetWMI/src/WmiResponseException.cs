/*
 * Exception for WMI failures classed as response errors. It adds nothing but that category, and
 * each constructor passes its arguments straight to WmiExceptionBase. The overloads take a COM
 * exception, a ManagementException, or a numeric error code with any exception, each with or
 * without the ManagementScope in use.
 */
using System.Management;
using System.Runtime.InteropServices;

namespace ValteMex.Net.WMI
{
    public class WmiResponseException : WmiExceptionBase
    {
        /// <summary>
        /// Handlers can branch on this category instead of the concrete type.
        /// </summary>
        public override WmiExceptionCategory ErrorCategory => WmiExceptionCategory.Response;

        public WmiResponseException(string message, COMException comException) : base(message, comException)
        {
        }

        public WmiResponseException(string message, COMException comException, ManagementScope scope) : base(message, comException, scope)
        {
        }

        public WmiResponseException(string message, ManagementException mgmtException) : base(message, mgmtException)
        {
        }

        public WmiResponseException(string message, ManagementException mgmtException, ManagementScope scope) : base(message, mgmtException, scope)
        {
        }

        public WmiResponseException(string message, uint errorNumber, System.Exception exception) : base(message, errorNumber, exception)
        {
        }

        public WmiResponseException(string message, uint errorNumber, System.Exception exception, ManagementScope scope) : base(message, errorNumber, exception, scope)
        {
        }
    }
}
