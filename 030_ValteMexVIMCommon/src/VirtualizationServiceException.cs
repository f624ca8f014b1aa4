/*
 * Signals errors from the virtualization service engine as an SWException subtype. Each
 * constructor hands its arguments straight to the base, and the parameterless one supplies a fixed
 * default message.
 */
using System;
using System.Runtime.Serialization;

using ValteMex.Orion.Common;

namespace ValteMex.VIM.Common
{
    public class VirtualizationServiceException : SWException
    {
        public VirtualizationServiceException()
            : base("An error occured in the Virtualization Service Engine")
        {

        }
        public VirtualizationServiceException(string message)
            : base(message)
        {

        }

        public VirtualizationServiceException(string message, Exception innerException)
            : base(message, innerException)
        {

        }

        /// <summary>
        /// Used when a serialized instance is rebuilt, passing the stored state to the base.
        /// </summary>
        protected VirtualizationServiceException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }


    }
}
