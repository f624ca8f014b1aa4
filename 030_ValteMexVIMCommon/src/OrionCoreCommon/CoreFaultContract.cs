/*
 * Fault data sent in place of an exception; the second constructor copies the exception's message
 * and full type name, but not its stack trace.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Common
{
    [DataContract(Name = "CoreFaultContract", Namespace = "http://schemas.valtemex.com/2008/Core")]
    public class CoreFaultContract
    {
        public CoreFaultContract()
        {
        }

        public CoreFaultContract(Exception ex)
        {
            Message = ex.Message;
            ExceptionType = ex.GetType().FullName;
        }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public string ExceptionType { get; set; }
    }
}
