/*
 * Exception for a scheduled job that fails validation. It offers the usual constructors, including
 * the serialization constructor this [Serializable] type needs, and adds no fields.
 */
using System;

namespace ValteMex.JobEngine.Scheduling
{
    [Serializable]
    public class InvalidScheduledJobException : JobEngineException
    {
        #region Constructors
        /// <summary>
        /// Without a message, a fixed default text is used.
        /// </summary>
        public InvalidScheduledJobException()
            : base("The scheduled job is not valid")
        {
        }

        public InvalidScheduledJobException(string message)
            : base(message)
        {
        }

        public InvalidScheduledJobException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected InvalidScheduledJobException(
            System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Adds nothing to the serialized data; it only passes through to the base.
        /// </summary>
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        #endregion
    }
}
