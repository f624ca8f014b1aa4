using System.Runtime.Serialization;
using ValteMex.Internationalization;
using ValteMex.VIM.Strings;

namespace ValteMex.VIM.Common
{
    /// <summary>
    /// Virtualization fault types.
    /// </summary>
    [DataContract(Name = "VirtualizationFaultType", Namespace = "http://schemas.vendor.example/2008/Virtualization")]
    public enum VirtualizationFaultType
    {
        /// <summary>
        /// The EnumMember Value is the serialized name. Renaming a member keeps the wire format,
        /// but changing Value does not.
        /// </summary>
        [EnumMember(Value = "Unknown")] Unknown,
        [EnumMember(Value = "ConnectionFailed")] ConnectionFailed,
        [EnumMember(Value = "License")] License
    }

    /// <summary>
    /// Virtualization platform types.
    /// </summary>
    [DataContract(Name = "VirtualizationPlatform", Namespace = "http://schemas.vendor.example/2008/Virtualization")]
    [LocalizedByResource(typeof(Resources), "VirtualizationPlatform")]
    public enum VirtualizationPlatform
    {
        /// <summary>
        /// Unknown virtualization platform type.
        /// </summary>
        [EnumMember] Unknown,
        /// <summary>
        /// VMware virtualization platform.
        /// </summary>
        [EnumMember] Vmware,
        /// <summary>
        /// Microsoft HyperV virtualization platform.
        /// </summary>
        [EnumMember] HyperV,
        /// <summary>
        /// The aliases have no EnumMember and share their targets' values, so they serialize under
        /// the target's name; for example, VMwareEsx is written as Vmware.
        /// </summary>
        VMware = Vmware,
        VMwareEsx = Vmware,
        Hyper_V = HyperV,
        Hyperv = HyperV,
        /// <summary>
        /// WindowsVirtualMachine is also HyperV, so comparing against it matches HyperV values.
        /// </summary>
        WindowsVirtualMachine = HyperV
    }

    /// <summary>
    /// ValteMex.VirtualizationBll service error codes shared by all Management actions 
    /// related operations and GetConvergedProgress.
    /// </summary>
    [DataContract(Name = "VirtualizationCommonErrorCode",
        Namespace = "StringsVirtualizationServiceNamespace")]
    public enum VirtualizationCommonErrorCode
    {
        /// <summary>
        /// Ok is pinned to 0 and the later codes follow by position, so add new codes only at the
        /// end.
        /// </summary>
        [EnumMember(Value = "Ok")] Ok = 0,
        [EnumMember(Value = "ServerError")] ServerError,
        [EnumMember(Value = "InvalidNodeID")] InvalidNodeID,
        [EnumMember(Value = "EmptyNodeList")] EmptyNodeList,
        [EnumMember(Value = "InvalidTemplateID")] InvalidTemplateID,
        [EnumMember(Value = "EmptyTemplateList")] EmptyTemplateList
    }

    /// <summary>
    /// Virtualization operation result codes.
    /// </summary>
    [DataContract(Name = "VirtualizationResultCode", Namespace = "http://schemas.vendor.example/2008/Virtualization")]
    public enum VirtualizationResultCode
    {
        /// <summary>
        /// Ok is 0 by position, so a default VirtualizationResultCode reads as Ok.
        /// </summary>
        [EnumMember(Value = "Ok")] Ok,
        [EnumMember(Value = "UIError")] UIError,
        [EnumMember(Value = "LogicError")] LogicError,
        [EnumMember(Value = "SecurityError")] SecurityError,
        [EnumMember(Value = "InternalError")] InternalError,
        [EnumMember(Value = "ServerBusy")] ServerBusy
    }
}
