/*
 * Exception that BuildConnection throws for a root namespace containing characters outside word
 * characters and backslashes. It has no scope and no error number, so Message is the plain text
 * plus the namespace.
 */
namespace ValteMex.Net.WMI
{
  public class WmiInvalidNamespaceException : WmiExceptionBase
  {
    public override WmiExceptionBase.WmiExceptionCategory ErrorCategory
    {
      get
      {
        return WmiExceptionBase.WmiExceptionCategory.InvalidNamespace;
      }
    }

    public string NameSpace { get; private set; }

    public override string Message
    {
      get
      {
        return string.IsNullOrEmpty(this.NameSpace) ? base.Message : string.Format("{0} Namespace: {1}", (object) base.Message, (object) this.NameSpace);
      }
    }

    public WmiInvalidNamespaceException(string message, string nameSpace)
      : base(message)
    {
      this.NameSpace = nameSpace;
    }
  }
}
