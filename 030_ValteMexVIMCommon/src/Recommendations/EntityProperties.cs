/*
 * Names the host, virtual machine and datastore properties that are listed as recommendation
 * triggers. Each nested class pairs property-name constants with a RecommendationTriggers array
 * built from those constants.
 */
namespace ValteMex.VIM.Common.Recommendations
{
    public static class EntityProperties
    {
        public static class Host
        {
            /// <summary>
            /// Each constant's value is the same text as its own name.
            /// </summary>
            public const string ClusterID = "ClusterID";
            public const string MemorySize = "MemorySize";
            public const string CpuCoreCount = "CpuCoreCount";
            /// <summary>
            /// Lists every Host constant: ClusterID, MemorySize and CpuCoreCount.
            /// </summary>
            public static readonly string[] RecommendationTriggers = {
                ClusterID,
                MemorySize,
                CpuCoreCount
            };
        }
        public static class VirtualMachine
        {
            public const string HostID = "HostID";
            public const string DataStoreIdentifier = "DataStoreIdentifier";
            /// <summary>
            /// Lists both VirtualMachine constants.
            /// </summary>
            public static readonly string[] RecommendationTriggers = {
                HostID,
                DataStoreIdentifier
            };
        }
        public static class DataStore
        {
            public const string Capacity = "Capacity";
            public const string Accessible = "Accessible";

            /// <summary>
            /// Lists both DataStore constants, Capacity and Accessible.
            /// </summary>
            public static readonly string[] RecommendationTriggers = {
                Capacity,
                Accessible
            };
        }
    }
}
