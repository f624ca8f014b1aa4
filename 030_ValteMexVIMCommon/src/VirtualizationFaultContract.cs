/*
 * Carries a fault's message, fault type and stack trace as a data contract. Either SetFaultDetails
 * overload fills it from an exception, and read-only properties expose the values.
 * FromFaultException reads one back out of a WCF FaultException, returning null unless the detail
 * element is named VirtualizationFaultContract.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;

namespace ValteMex.VIM.Common
{
    [DataContract(Name = "VirtualizationFaultContract", Namespace = "http://schemas.virtualization.example/2008/Virtualization")]
    public class VirtualizationFaultContract
    {
        [DataMemberAttribute(Name = "Message", Order = 1)]
        private string _message;
        [DataMemberAttribute(Name = "FaultType", Order = 1)]
        private VirtualizationFaultType _faultType;
        [DataMemberAttribute(Name = "StackTrace", Order = 1)]
        private string _stackTrace;

        public string Message
        {
            get { return _message; }
        }

        public VirtualizationFaultType FaultType
        {
            get { return _faultType; }
        }

        public string StackTrace
        {
            get { return _stackTrace; }
        }

        public virtual void SetFaultDetails(Exception ex)
        {
            // With no type given, the fault is recorded as Unknown.
            SetExceptionInfo(VirtualizationFaultType.Unknown, ex);
        }

        public virtual void SetFaultDetails(Exception ex, VirtualizationFaultType type)
        {
            SetExceptionInfo(type, ex);
        }


        private void SetExceptionInfo(VirtualizationFaultType faultType, Exception ex)
        {
            _faultType = faultType;
            // ex is dereferenced directly, so callers must pass a non-null exception.
            _message = ex.Message;
            _stackTrace = ex.StackTrace;
        }

        public static VirtualizationFaultContract FromFaultException(FaultException ex)

        {
            MessageFault fault = ex.CreateMessageFault();

            if (fault.HasDetail)
            {
                XmlReader detailReader = fault.GetReaderAtDetailContents();

                // Checking the element name first means details of another contract are never
                // deserialized as this type.
                if (detailReader.Name == "VirtualizationFaultContract")
                {
                    return fault.GetDetail<VirtualizationFaultContract>();
                }

            }

            // Null covers both a fault with no detail and a detail under a different element name.
            return null;
        }

    }
}
