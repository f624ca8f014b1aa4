/*
 * Carries an error code, a result code and a message over a data contract, and the message is
 * filled in when the error is constructed.
 */
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common
{
    [DataContract(Name = "VirtualizationError", Namespace = Strings.VirtualizationServiceNamespace)]
    public class VirtualizationError
    {
        [DataMember(Name = "Code", Order = 1)]
        public VirtualizationCommonErrorCode code;

        [DataMember(Name = "Result", Order = 1)]
        public VirtualizationResultCode result;

        [DataMember(Name = "Message", Order = 1)]
        public string message;

        public VirtualizationError(VirtualizationCommonErrorCode code, VirtualizationResultCode result, params object[] args)
        {
            this.code = code;
            this.result = result;
            // Arguments "disk" and 3 give "disk 3"; null or no arguments give the error code's
            // name.
            message = args != null && args.Length > 0 ? string.Join(" ", args) : code.ToString();
        }
    }
}
