/*
 * Marks failures caused by a missing job assembly. Every message starts with the full type name,
 * so IsOwnMessage can still recognise this exception when only its text is left.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.JobEngine
{
    [Serializable]
    public class MissingJobAssemblyException : JobEngineException
    {
        private static readonly string MessagePrefix = typeof(MissingJobAssemblyException).FullName + ": ";

        public MissingJobAssemblyException()
            : base("A job assembly is missing for the job engine")
        {
        }

        public MissingJobAssemblyException(string message) : base(message)
        {
        }

        public MissingJobAssemblyException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected MissingJobAssemblyException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// The prefix is added each time Message is read, so the text passed to the constructor is
        /// stored as given.
        /// </summary>
        public override string Message => $"{MessagePrefix}{base.Message}";

        public override string ToString()
        {
            // Only the prefixed message and stack trace are written, with no inner exception
            // details.
            return $"{Message}\r\n{StackTrace}";
        }

        public static bool IsOwnMessage(string message)
        {
            // Null or empty text never counts as one of these messages.
            if (string.IsNullOrEmpty(message))
            {
                return false;
            }

            return message.StartsWith(MessagePrefix);
        }
    }
}
