/*
 * Shared names. The const namespace strings are used by data contracts such as
 * VirtualizationResult and are compiled into referencing assemblies. The static readonly fields
 * are read at run time, so only those change without rebuilding callers.
 */
using System.Resources;

namespace ValteMex.VIM.Common
{
    public static class Strings
    {
        #region VMan definitions
        public const string VirtualizationServiceNamespace = "http://schemas.valtemex.com/2008/Virtualization";
        public const string CredentialOwner = "VIM";
       #endregion

        #region Virtualization CloudMonitoring Maintenance Service definitions 
        public const string VirtualizationCloudMonitoringServiceNamespace = "http://schemas.valtemex.com/2008/VirtualizationCloudMonitoring";
        #endregion

        public static readonly string HyperVMachineType = "Hyper-V Server";

        public static readonly string AgentPluginId = "VIM";
    }
}
