/*
 * Test fixture for the moto server on port 15015. It gives the product's AWS clients fixed dummy
 * credentials and a us-east-1 region whose AlternativeServiceUrl is the server's URL, so they
 * reach moto instead of AWS.
 */
using ValteMex.CloudMonitoring.Contract.Credentials;
using ValteMex.CloudMonitoring.Shared.AwsRegions;
using Xunit;

namespace ValteMex.CloudMonitoring.Aws.Tests
{
    /// <summary>
    /// moto_server on 127.0.0.1:15015. The product's clients reach it through the region's AlternativeServiceUrl.
    /// </summary>
    public sealed class MotoServer : TestSupport.MotoServer
    {
        public MotoServer()
            : base(15015)
        {
            Settings = new AwsClientSettings(new AwsCredentials { AccessKeyId = "AKIDTEST", SecretAccessKey = "secret" });
            Region = new AwsRegion { Id = 1, Name = "us-east-1", AlternativeServiceUrl = Url };
        }

        public AwsClientSettings Settings { get; }

        public AwsRegion Region { get; }
    }

    /// <summary>
    /// Binds the "moto" collection name to this fixture, so xUnit creates one server for all test
    /// classes in that collection and injects it into their constructors.
    /// </summary>
    [CollectionDefinition("moto")]
    public class MotoCollection : ICollectionFixture<MotoServer>
    {
    }
}
