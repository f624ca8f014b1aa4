/*
 * Exception in the Response category for a problem with one named field. Its error number is
 * always UnspecifiedError, so the inherited Message adds at most the scope, and this class appends
 * the field name after that when one is given.
 */
using System;
using System.Management;

namespace ValteMex.Net.WMI
{
  public class WmiInvalidFieldException : WmiExceptionBase
  {
    public override WmiExceptionBase.WmiExceptionCategory ErrorCategory
    {
      get
      {
        return WmiExceptionBase.WmiExceptionCategory.Response;
      }
    }

    public string FieldName { get; private set; }

    public override string Message
    {
      get
      {
        return string.IsNullOrEmpty(this.FieldName) ? base.Message : string.Format("{0} fieldName: {1}", (object) base.Message, (object) this.FieldName);
      }
    }

    public WmiInvalidFieldException(string message, string fieldName, Exception ex)
      : base(message, 4294967295U, ex)
    {
      this.FieldName = fieldName;
    }

    public WmiInvalidFieldException(string message, string fieldName, Exception ex, ManagementScope scope)
      : base(message, 4294967295U, ex, scope)
    {
      this.FieldName = fieldName;
    }
  }
}
