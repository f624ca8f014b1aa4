/*
 * Holds SWIS entity names as string constants: VIM virtualization entities, AWS cloud entities
 * under Orion.Cloud.Aws, and core Orion entities. Every value is const, so the compiler copies it
 * into each referencing assembly; a changed value reaches those assemblies only when they are
 * rebuilt.
 */
namespace ValteMex.VIM.Common
{
    public static class VimSwisEntityNames
    {
        public const string VirtualMachines = "Orion.VIM.VirtualMachines";
        public const string Hosts = "Orion.VIM.Hosts";
        public const string VCenters = "Orion.VIM.VCenters";
        public const string DataCenters = "Orion.VIM.DataCenters";
        public const string Clusters = "Orion.VIM.Clusters";
        public const string DataStores = "Orion.VIM.Datastores";
        public const string ResourcePools = "Orion.VIM.ResourcePools";
        public const string Luns = "Orion.VIM.Luns";
        public const string Nas = "Orion.VIM.Nas";
        public const string VirtualDisks = "Orion.VIM.VirtualDisks";
        public const string Volumes = "Orion.VIM.Volumes";
        public const string VManIntegration = "Orion.VIM.VManIntegration";

        public const string CloudAccount = "Orion.Cloud.Aws.Accounts";
        public const string CloudInstance = "Orion.Cloud.Aws.Instances";
        public const string CloudVolume = "Orion.Cloud.Aws.Volumes";
        public const string CloudRegion = "Orion.Cloud.Aws.Regions";
        public const string CloudSecurityGroups = "Orion.Cloud.Aws.SecurityGroups";
        public const string CloudVolumeStatus = "Orion.Cloud.Aws.VolumeStatus";

        /// <summary>
        /// Nesting keeps VimSwisEntityNames.Orion.Volumes separate from the VIM Volumes constant,
        /// even though both are named Volumes.
        /// </summary>
        public static class Orion
        {
            public const string Nodes = "Orion.Nodes";
            public const string Volumes = "Orion.Volumes";
            public const string AlertSuppression = "Orion.AlertSuppression";
        }

    }
}
