// Stand-in for the Information Service (SWIS) server process: InformationServiceHost.exe <entity data file> [port]
// listens on net.tcp://127.0.0.1:<port, 17777>/ValteMex/InformationService/v3/Orion until Enter or end of input.
using System;
using System.ServiceModel;
using ValteMex.InformationService;

namespace InformationServiceHost
{
    public static class Program
    {
        public static ServiceHost Open(string dataFile, int port)
        {
            var host = new ServiceHost(new InformationServiceStandIn(dataFile));
            // This endpoint has no transport or message security, unlike the real service's
            // net.tcp endpoint.
            host.AddServiceEndpoint(typeof(IInformationService), new NetTcpBinding(SecurityMode.None) { MaxReceivedMessageSize = int.MaxValue },
                string.Format("net.tcp://127.0.0.1:{0}/ValteMex/InformationService/v3/Orion", port));
            host.Open();
            return host;
        }

        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("Usage: InformationServiceHost.exe <entity data file> [port]");
                return 1;
            }

            using (var host = Open(args[0], args.Length > 1 ? int.Parse(args[1]) : 17777))
            {
                Console.WriteLine("Information Service stand-in listening on {0}", host.Description.Endpoints[0].Address);
                Console.ReadLine();
                host.Close();
            }
            return 0;
        }
    }
}
