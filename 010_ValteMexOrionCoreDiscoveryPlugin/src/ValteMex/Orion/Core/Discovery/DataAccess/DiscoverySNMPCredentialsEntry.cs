namespace ValteMex.Orion.Core.Discovery.DataAccess
{
    /// <summary>
    /// An SNMPv1/v2c community kept by the old discovery profiles.
    /// </summary>
    public class DiscoverySNMPCredentialsEntry
    {
        public int ID { get; set; }

        public string CommunityString { get; set; }
    }
}
