/*
 * Mutable record of one IP address, its instance ID and its type.
 */
namespace ValteMex.CloudMonitoring.Aws
{
    public class AwsIpAddress
    {
        public string Address { get; set; }

        public string InstanceId { get; set; }

        public AwsIpAddressType Type { get; set; }
    }
}
