using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using ValteMex.Net.SNMP;
using Xunit;

namespace ValteMex.Orion.Pollers.Tests
{
    /// <summary>
    /// Makes sure Debian's snmpd answers on 127.0.0.1:16161 with the project's snmpd.conf; starts it when nothing does.
    /// </summary>
    public class SnmpdFixture
    {
        public const int Port = 16161;

        public SnmpdFixture()
        {
            if (Answers())
                return;

            string conf = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "snmpd.conf");
            using (Process p = Process.Start(new ProcessStartInfo("snmpd", "-C -c \"" + conf + "\" -p /tmp/valtemex-snmpd.pid -Lf /tmp/snmpd.log") { UseShellExecute = false }))
                p.WaitForExit();

            for (int i = 0; i < 50 && !Answers(); i++)
                Thread.Sleep(100);
        }

        private static bool Answers()
        {
            using (SNMPManager manager = new SNMPManager())
            {
                SNMPRequest request = new SNMPRequest();
                request.IP = IPAddress.Loopback;
                request.TargetPort = Port;
                request.SNMPVersion = 2;
                request.Community = "public";
                request.QueryType = SNMPQueryType.Get;
                request.Timeout = TimeSpan.FromMilliseconds(300);
                request.Retries = 0;
                request.OIDs.Add("1.3.6.1.2.1.1.5.0");
                return manager.Query(request).ErrorNumber == 0;
            }
        }
    }

    [CollectionDefinition("snmpd")]
    public class SnmpdCollection : ICollectionFixture<SnmpdFixture>
    {
    }
}
