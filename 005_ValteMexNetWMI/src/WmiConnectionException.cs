/*
 * Exception for a failed WMI connection, always in the ConnectionError category. Each constructor
 * only forwards to WmiExceptionBase, which takes the error number from a COM or management
 * exception, or from an explicit value; the overloads with a scope also record it as composed text
 * for Message.
 */
using System;
using System.Management;
using System.Runtime.InteropServices;

namespace ValteMex.Net.WMI
{
  public class WmiConnectionException : WmiExceptionBase
  {
    public override WmiExceptionBase.WmiExceptionCategory ErrorCategory
    {
      get
      {
        return WmiExceptionBase.WmiExceptionCategory.ConnectionError;
      }
    }

    public WmiConnectionException(string message, COMException comException)
      : base(message, comException)
    {
    }

    public WmiConnectionException(string message, COMException comException, ManagementScope scope)
      : base(message, comException, scope)
    {
    }

    public WmiConnectionException(string message, ManagementException mgmtException)
      : base(message, mgmtException)
    {
    }

    public WmiConnectionException(
      string message,
      ManagementException mgmtException,
      ManagementScope scope)
      : base(message, mgmtException, scope)
    {
    }

    /// <summary>
    /// Used with UnspecifiedError when OpenConnection wraps an unexpected failure.
    /// </summary>
    public WmiConnectionException(string message, uint errorNumber, Exception exception)
      : base(message, errorNumber, exception)
    {
    }

    public WmiConnectionException(
      string message,
      uint errorNumber,
      Exception exception,
      ManagementScope scope)
      : base(message, errorNumber, exception, scope)
    {
    }
  }
}
