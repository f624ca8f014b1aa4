using System;
using System.Runtime.Serialization;

namespace ValteMex.Internationalization.Exceptions
{
    /// <summary>
    /// Exception whose message may be given as a function, evaluated when the message is read, so
    /// the text comes in the culture of the reader.
    /// </summary>
    [Serializable]
    public abstract class LocalizedExceptionBase : Exception
    {
        [NonSerialized]
        private readonly Func<string> messageFn;

        protected LocalizedExceptionBase()
        {
        }

        protected LocalizedExceptionBase(string message) : base(message)
        {
        }

        protected LocalizedExceptionBase(string message, Exception inner) : base(message, inner)
        {
        }

        protected LocalizedExceptionBase(Func<string> messageFn)
        {
            this.messageFn = messageFn;
        }

        protected LocalizedExceptionBase(Func<string> messageFn, Exception inner) : base(null, inner)
        {
            this.messageFn = messageFn;
        }

        protected LocalizedExceptionBase(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public override string Message
        {
            get { return messageFn != null ? messageFn() : base.Message; }
        }
    }
}
