/*
 * Holds string constants for entity type names, machine type labels, vendor names, vendor icon
 * file names and discovery property names, in separate VM-host and plain-node sets. As const
 * fields, their values are compiled into each assembly that reads them, so changing one requires
 * rebuilding those assemblies.
 */
namespace ValteMex.VIM.Common
{
    public class OrionNodeConstants
    {
        public const string VMHostEntityType = "Orion.VIM.Hosts";
        public const string VMVCenterEntityType = "Orion.VIM.VCenters";
        public const string VmwareVCenterMachineType = "VMware vCenter Server";
        public const string VmwareEsxMachineType = "VMware ESX Server";
        public const string VMNodeVendor = "VMware Inc.";
        public const string VMNodeVendorIcon = "6876.gif";
        public const string NormalNodeEntityType = "Orion.Nodes";
        public const string NormalNodeVendor = "";
        public const string NormalNodeVendorIcon = "Unknown.gif";
        public const string NormalNodeMachineType = "Unknown";
        public const string WindowsMachineType = "Windows";
        public const string DiscoveryIndicationPropertyName = "VimImportProfileID";
        public const string DiscoveryIndicationPropertyNameItems = "VimItems";
    }
}
