/*
 * Holds three-letter string prefixes for cloud account, instance and volume entities.
 */
namespace ValteMex.VIM.Common.CloudMonitoring
{
    public static class CloudEntityPrefixes
    {
        public const string AccountPrefix = "CVA";
        public const string InstancePrefix = "CVM";
        public const string VolumePrefix = "CVV";
    }
}
