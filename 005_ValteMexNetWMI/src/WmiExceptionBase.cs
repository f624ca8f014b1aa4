/*
 * Base of every WMI exception in this library: it stores an error number and, when a scope is
 * known, a text form of it, and adds both to Message. Subclasses supply only ErrorCategory and
 * their own Message additions. The error number comes from a COM or management exception, from an
 * explicit value, or is UnspecifiedError.
 */
using System;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;

namespace ValteMex.Net.WMI
{
  public abstract class WmiExceptionBase : ApplicationException
  {
    /// <summary>
    /// uint.MaxValue; casting it to int gives -1, which is why Message compares against -1.
    /// </summary>
    public const uint UnspecifiedError = 4294967295;

    public abstract WmiExceptionBase.WmiExceptionCategory ErrorCategory { get; }

    public uint ErrorNumber { get; private set; }

    public string Scope { get; private set; }

    public override string Message
    {
      get
      {
        // With no scope and an unspecified number, the message is returned unchanged.
        if (this.Scope == null && (int) this.ErrorNumber == -1)
          return base.Message;
        StringBuilder stringBuilder = new StringBuilder(base.Message);
        if (this.Scope != null)
          stringBuilder.AppendFormat(" Scope: {0}", (object) this.Scope);
        // For example, error number 5 appends " ErrorCode: 0x5".
        if ((int) this.ErrorNumber != -1)
          stringBuilder.AppendFormat(" ErrorCode: 0x{0:X}", (object) this.ErrorNumber);
        return stringBuilder.ToString();
      }
    }

    protected WmiExceptionBase(string message)
      : base(message)
    {
      this.ErrorNumber = 4294967295U;
    }

    protected WmiExceptionBase(string message, COMException comException)
      : base(message, (Exception) comException)
    {
      // The signed code is reinterpreted as uint; a code of -1 becomes 4294967295, which Message
      // then treats as unspecified.
      this.ErrorNumber = (uint) comException.ErrorCode;
    }

    protected WmiExceptionBase(string message, COMException comException, ManagementScope scope)
      : base(message, (Exception) comException)
    {
      this.ErrorNumber = (uint) comException.ErrorCode;
      this.Scope = WmiExceptionBase.ComposeScope(scope);
    }

    protected WmiExceptionBase(string message, ManagementException mgmtException)
      : base(message, (Exception) mgmtException)
    {
      this.ErrorNumber = (uint) mgmtException.ErrorCode;
    }

    protected WmiExceptionBase(string message, ManagementException mgmtException, ManagementScope scope)
      : base(message, (Exception) mgmtException)
    {
      this.ErrorNumber = (uint) mgmtException.ErrorCode;
      this.Scope = WmiExceptionBase.ComposeScope(scope);
    }

    protected WmiExceptionBase(string message, uint errorNumber, Exception exception)
      : base(message, exception)
    {
      this.ErrorNumber = errorNumber;
    }

    protected WmiExceptionBase(string message, uint errorNumber, Exception exception, ManagementScope scope)
      : base(message, exception)
    {
      this.ErrorNumber = errorNumber;
      this.Scope = WmiExceptionBase.ComposeScope(scope);
    }

    public static string ComposeScope(ManagementScope scope)
    {
      if (scope != null)
      {
        StringBuilder stringBuilder = new StringBuilder();
        if (scope.Path != null)
          stringBuilder.AppendFormat("{0}\\{1}", (object) scope.Path.Server, (object) scope.Path.NamespacePath);
        if (scope.Options != null)
          stringBuilder.AppendFormat("[{0}\\{1}]", (object) scope.Options.Authority, (object) scope.Options.Username);
        return stringBuilder.ToString();
      }
      // A null scope yields null, so Message adds no scope part.
      return (string) null;
    }

    public enum WmiExceptionCategory
    {
      InvalidNamespace,
      SecurityError,
      ConnectionError,
      Response,
    }
  }
}
