/*
 * Exception for a failed configuration step; it carries either plain text or a function that
 * builds the message text.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Internationalization.Exceptions;

namespace ValteMex.ConfigurationWizard.Common
{
    /// <summary>
    /// A configuration step failed; the message is localized when it is read.
    /// </summary>
    [Serializable]
    public class ConfigurationException : LocalizedExceptionBase
    {
        public ConfigurationException(string message) : base(message)
        {
        }

        public ConfigurationException(Func<string> messageFn) : base(messageFn)
        {
        }

        public ConfigurationException(Func<string> messageFn, Exception inner) : base(messageFn, inner)
        {
        }

        /// <summary>
        /// Serialization constructor, needed so the exception can be rebuilt after it crosses a
        /// serialization boundary.
        /// </summary>
        protected ConfigurationException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
