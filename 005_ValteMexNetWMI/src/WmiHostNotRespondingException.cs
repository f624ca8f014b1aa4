/*
 * Exception for a host that does not answer. DoConnect throws it for two specific COM error codes.
 * Its category is ConnectionError, the same as WmiConnectionException, so callers can tell the two
 * apart only by type. Its constructors only forward to WmiExceptionBase.
 */
using System;
using System.Management;
using System.Runtime.InteropServices;

namespace ValteMex.Net.WMI
{
  public class WmiHostNotRespondingException : WmiExceptionBase
  {
    public override WmiExceptionBase.WmiExceptionCategory ErrorCategory
    {
      get
      {
        return WmiExceptionBase.WmiExceptionCategory.ConnectionError;
      }
    }

    public WmiHostNotRespondingException(string message, COMException comException)
      : base(message, comException)
    {
    }

    public WmiHostNotRespondingException(string message, COMException comException, ManagementScope scope)
      : base(message, comException, scope)
    {
    }

    public WmiHostNotRespondingException(string message, ManagementException mgmtException)
      : base(message, mgmtException)
    {
    }

    public WmiHostNotRespondingException(
      string message,
      ManagementException mgmtException,
      ManagementScope scope)
      : base(message, mgmtException, scope)
    {
    }

    public WmiHostNotRespondingException(string message, uint errorNumber, Exception exception)
      : base(message, errorNumber, exception)
    {
    }

    public WmiHostNotRespondingException(
      string message,
      uint errorNumber,
      Exception exception,
      ManagementScope scope)
      : base(message, errorNumber, exception, scope)
    {
    }
  }
}
