/*
 * Thrown by VMwareVim25Connection.Login when the server rejects the credentials, wrapping the
 * original SOAP fault.
 */
using System;

namespace ValteMex.VIM.VMware.Util.VMwareService
{
    [Serializable]
    public class VmwareLoginFailedException : Exception
    {
        public VmwareLoginFailedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
