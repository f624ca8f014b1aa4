/*
 * Exception type for alerting that adds no state of its own; every constructor passes its message,
 * message delegate, inner exception or serialization data straight to LocalizedExceptionBase.
 */
namespace ValteMex.Orion.Core.Models.Alerting
{
	using System;
	using System.Runtime.Serialization;

	using ValteMex.Internationalization.Exceptions;

	[Serializable]
	public class AlertingException : LocalizedExceptionBase
	{
	    public AlertingException()
	    {
	    }

		public AlertingException(string message) : base(message)
		{
		}

		public AlertingException(string message, Exception inner) : base(message, inner)
		{
		}

		public AlertingException(Func<string> messageFn) : base(messageFn)
		{
		}

		public AlertingException(Func<string> messageFn, Exception ex) : base(messageFn, ex)
		{
		}

        /// <summary>
        /// Serialization constructor, used when a serialized instance is rebuilt; it leaves all
        /// restoring to the base class.
        /// </summary>
        protected AlertingException(SerializationInfo info, StreamingContext context) : base(info, context)
        {            
        }
	}
}
