/*
 * Kinds of IP address that NetworkingDataParser assigns to each parsed record.
 */
namespace ValteMex.CloudMonitoring.Aws
{
    public enum AwsIpAddressType
    {
        PrimaryPrivate,
        SecondaryPrivate,
        Public,
        Elastic
    }
}
