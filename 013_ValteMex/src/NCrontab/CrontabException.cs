/*
 * The exception type for crontab errors; the parameterless form uses the message "Crontab error.",
 * and the protected constructor supports serialization.
 */
using System;
using System.Runtime.Serialization;

namespace NCrontab
{
    [ Serializable ]
    public class CrontabException : Exception
    {
        public CrontabException() : 
            base("Crontab error.") { } 
        
        public CrontabException(string message) :
            base(message) { }
        
        public CrontabException(string message, Exception innerException) :
            base(message, innerException) { }

        protected CrontabException(SerializationInfo info, StreamingContext context) :
            base(info, context) { }
    }
}
