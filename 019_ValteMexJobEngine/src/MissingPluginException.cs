using System;
using System.Runtime.Serialization;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// Represents when a JobEngine requires a plugin but the plugin does not actually exist.
    /// </summary>
    [Serializable]
    public class MissingPluginException : JobEngineException, ISerializable
    {
        /// <summary>
        /// Prefixed to every Message, so the type can be recognised by its message alone once the
        /// exception type is lost in serialization.
        /// </summary>
        private static readonly string MessagePrefix = "MISSINGPLUGIN-";

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the MissingPluginException class.
        /// </summary>
        public MissingPluginException()
            : base("A plugin is missing for the job engine")
        {
        }

        /// <summary>
        /// Initializes a new instance of the MissingPluginException class.
        /// </summary>
        /// <param name="message">The display message to display when the MissingPluginException is thrown.</param>
        public MissingPluginException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the MissingPluginException class.
        /// </summary>
        /// <param name="message">The message to display.</param>
        /// <param name="innerException">The inner exception.</param>
        public MissingPluginException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// A serialization constructor used when handling exceptions thrown from other processes.
        /// </summary>
        /// <param name="info">The information associated with the serialization object.</param>
        /// <param name="context">The streaming context to be used for serialization.</param>
        protected MissingPluginException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion

        /// <summary>
        /// Gets the custom message for this exception.
        /// </summary>
        /// <remarks>
        /// Currently, the only the message will be preserved through a serialization when
        /// this hits IIS or some other application domain where this assembly may not be
        /// registered as an unmanaged resource to reserialize the exception.  This prefix
        /// will help the JobPluginManagerProxy when serializing an instance of this exception
        /// on the other side, to preserve its chain of command.  Should we run into compatiblity
        /// issues with .Net framework versions, we can always revert to this way of serilization.
        /// </remarks>
        public override string Message
        {
            get
            {
                // Message from the serialization constructor already carries the prefix, so
                // reading it again can add the prefix a second time.
                return MissingPluginException.MessagePrefix + base.Message;
            }
        }

        /// <summary>
        /// Checks to see if an exception message was generated from this class
        /// </summary>
        /// <param name="message">The exception message to check</param>
        /// <returns>True if the passed in message was generated from this class</returns>
        public static bool IsOwnMessage(string message)
        {
            // Comparison uses the current culture; an empty or null message is never recognised as
            // this type.
            if (!string.IsNullOrEmpty(message) && message.StartsWith(MessagePrefix))
            {
                return true;
            }
            return false;
        }
    }
}
