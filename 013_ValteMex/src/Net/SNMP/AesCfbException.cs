/*
 * A serializable exception type whose constructors pass a message and an optional inner exception
 * on to Exception.
 */
using System;

namespace ValteMex.Net.SNMP
{
    [Serializable]
    public class AesCfbException : Exception
    {
        /// <summary>
        /// Without arguments, the message is the literal type name rather than the framework's
        /// default text.
        /// </summary>
        public AesCfbException() : base("AesCfbException") { }
        public AesCfbException(string message) : base(message) { }
        public AesCfbException(string message, Exception inner) : base(message, inner) { }
        protected AesCfbException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) { }
    }
}
