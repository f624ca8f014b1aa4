/*
 * A serializable exception of the product that adds nothing to Exception; runtime serialization
 * calls the protected constructor to rebuild it.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Common
{
    [Serializable]
    public class SWException : Exception
    {
        public SWException()
        {
        }

        public SWException(string message) : base(message)
        {
        }

        public SWException(string message, Exception inner) : base(message, inner)
        {
        }

        protected SWException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
