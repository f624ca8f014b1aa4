/*
 * Exception that always carries a message and the underlying cause, and can be rebuilt after
 * serialization.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Cryptography.X509Certificates
{
    /// <summary>
    /// A certificate could not be created or stored.
    /// </summary>
    [Serializable]
    public class CertificateException : Exception
    {
        public CertificateException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// The runtime serializer calls this to rebuild the exception, and the base class restores
        /// the message and inner exception.
        /// </summary>
        protected CertificateException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
