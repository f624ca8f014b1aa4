using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Text;

namespace ValteMex.Net.SNMP
{
    /// <summary>
    /// Represents an OpenSSL specific error that occured within native code.  You can check 
    /// an <see cref="OpenSslError"/> object for additional OpenSSL error 
    /// details that might have occurred in native code outside the normal .NET exception 
    /// framework.
    /// </summary>
    [Serializable]
    public struct OpenSslError
    {
        private readonly uint err;

        /// <summary>
        /// Creates a new instance of the <see cref="OpenSslError"/> structure.
        /// </summary>
        public OpenSslError(uint err)
        {
            this.err = err;
        }

        /// <summary>
        /// Gets the OpenSSL specific error code.
        /// </summary>
        public uint ErrorCode
        {
            get { return this.err; }
        }

        /// <summary>
        /// Gets the library of the OpenSSL layer.
        /// </summary>
        public string Library
        {
            get
            {
                // A null pointer means OpenSSL has no text for this code, so an empty string is
                // returned.
                IntPtr ptr = OpenSSLWrapper.ERR_lib_error_string(this.err);
                if (ptr != IntPtr.Zero)
                {
                    return Marshal.PtrToStringAnsi(ptr);
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets the reason for the exception.
        /// </summary>
        public string Reason
        {
            get
            {
                IntPtr ptr = OpenSSLWrapper.ERR_reason_error_string(this.err);
                if ( ptr != IntPtr.Zero )
                {
                    return Marshal.PtrToStringAnsi( ptr );
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets the failed function name as reported by the OpenSSL error stack.
        /// </summary>
        public string Function
        {
            get
            {
                IntPtr ptr = OpenSSLWrapper.ERR_func_error_string(this.err);
                if (ptr != IntPtr.Zero)
                {
                    return Marshal.PtrToStringAnsi(ptr);
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets the failed message.
        /// </summary>
        public string Message
        {
            get
            {
                // The error strings are loaded for this call only and are freed in the finally
                // block, even if formatting throws.
                OpenSSLWrapper.ERR_load_crypto_strings();
                int nullterm = 0;
                // ERR_error_string_n writes at most 1024 bytes, including the terminating zero.
                byte[] buf = new byte[1024];

                try
                {
                    buf.Initialize();
                    OpenSSLWrapper.ERR_error_string_n(this.err, buf, 1024);
                    // The scan stops at the first zero byte. If there is no zero byte, the whole
                    // buffer is used.
                    for (; nullterm < buf.Length && buf[nullterm] != '\0'; nullterm++) { }
                }
                finally
                {
                    OpenSSLWrapper.ERR_free_strings();
                }

                // Only the bytes before the terminator are decoded, as ASCII.
                return Encoding.ASCII.GetString(buf, 0, nullterm);
            }
        }
    }
}
