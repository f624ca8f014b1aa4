using System.Configuration;
using ValteMex.InformationService.InformationServiceClient;

namespace ValteMex.Orion.Core.Common
{
    /// <summary>
    /// Opens connections to the version 3 information service endpoint; the port is the
    /// "InformationServicePort" application setting, 17777 when it is not set.
    /// </summary>
    public static class InformationServiceConnectionProvider
    {
        private const string V3AddressFormat = "net.tcp://{0}:{1}/ValteMex/InformationService/v3/Orion";
        private const string DefaultPort = "17777";

        public static string GetMainHostServerName()
        {
            return "localhost";
        }

        public static InformationServiceConnection CreateSystemConnectionV3()
        {
            return CreateConnectionForCertificateV3("localhost");
        }

        public static InformationServiceConnection CreateConnectionForCertificateV3(string hostname)
        {
            string port = ConfigurationManager.AppSettings["InformationServicePort"] ?? DefaultPort;
            return new InformationServiceConnection(string.Format(V3AddressFormat, hostname, port));
        }
    }
}
