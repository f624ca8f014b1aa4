// Stands in for System.Management.ManagementException of the framework's System.Management (WMI).
using System.Runtime.Serialization;

namespace System.Management
{
    /// <summary>
    /// Has no ErrorInformation property, unlike the framework's class, which offers the WMI error
    /// object that came with the failure.
    /// </summary>
    [Serializable]
    public class ManagementException : SystemException
    {
        public ManagementException()
            : this(ManagementStatus.Failed, "Generic failure ")
        {
        }

        public ManagementException(string message)
            : this(message, null)
        {
        }

        public ManagementException(string message, Exception innerException)
            : base(message, innerException)
        {
            ErrorCode = ManagementStatus.Failed;
        }

        internal ManagementException(ManagementStatus errorCode, string message)
            : base(message)
        {
            ErrorCode = errorCode;
        }

        protected ManagementException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ErrorCode = (ManagementStatus)info.GetInt32("errorCode");
        }

        public ManagementStatus ErrorCode { get; private set; }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("errorCode", (int)ErrorCode);
        }
    }
}
