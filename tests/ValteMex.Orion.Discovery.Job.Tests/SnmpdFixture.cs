using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using ValteMex.Net.SNMP;

namespace ValteMex.Orion.Discovery.Job.Tests
{
    /// <summary>
    /// Makes sure Debian's snmpd answers on 127.0.0.1:16161 with the project's snmpd.conf; starts it
    /// when nothing does and stops what it started.
    /// </summary>
    public sealed class SnmpdFixture : IDisposable
    {
        private const string PidFile = "/tmp/valtemex-snmpd.pid";
        private readonly bool started;

        public SnmpdFixture()
        {
            if (Answers())
                return;

            string conf = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "snmpd.conf");
            using (Process p = Process.Start(new ProcessStartInfo("/usr/sbin/snmpd", "-C -c \"" + conf + "\" -p " + PidFile + " -Lf /tmp/valtemex-snmpd.log") { UseShellExecute = false }))
                p.WaitForExit();
            started = true;

            for (int i = 0; i < 50 && !Answers(); i++)
                Thread.Sleep(100);
        }

        public void Dispose()
        {
            if (started && File.Exists(PidFile))
            {
                using (Process snmpd = Process.GetProcessById(int.Parse(File.ReadAllText(PidFile).Trim())))
                    snmpd.Kill();
            }
        }

        private static bool Answers()
        {
            using (var manager = new SNMPManager())
            {
                var request = new SNMPRequest
                {
                    IP = IPAddress.Loopback,
                    TargetPort = 16161,
                    SNMPVersion = 2,
                    Community = "public",
                    QueryType = SNMPQueryType.Get,
                    Timeout = TimeSpan.FromMilliseconds(300),
                    Retries = 0
                };
                request.OIDs.Add("1.3.6.1.2.1.1.5.0");
                return manager.Query(request).ErrorNumber == 0;
            }
        }
    }
}
