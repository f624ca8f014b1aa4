/*
 * Provides snmpd on the loopback port for SNMP tests. The constructor probes with a quick Get and
 * starts the daemon only when nothing answers, recording that it did so. Dispose kills the daemon
 * through its pid file only in that case. Request builds the queries that both the probe and the
 * tests use.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using ValteMex.Net.SNMP;

namespace ValteMex.TestSupport
{
    /// <summary>
    /// Makes sure Debian's snmpd answers on 127.0.0.1:16161 with the project's snmpd.conf; starts it
    /// when nothing does and stops what it started.
    /// </summary>
    public sealed class SnmpdFixture : IDisposable
    {
        public const int Port = 16161;
        /// <summary>
        /// Standard MIB-2 instance OIDs of the system group: sysName, sysLocation and sysContact.
        /// </summary>
        public const string SysName = "1.3.6.1.2.1.1.5.0";
        public const string SysLocation = "1.3.6.1.2.1.1.6.0";
        public const string SysContact = "1.3.6.1.2.1.1.4.0";
        private const string PidFile = "/tmp/valtemex-snmpd.pid";
        private readonly bool started;

        public SnmpdFixture()
        {
            // Something already answers, so started stays false and Dispose leaves that agent
            // running.
            if (Answers())
                return;

            string conf = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "snmpd.conf");
            // -C -c loads only the given config, -p writes the pid file that Dispose reads, and
            // -Lf logs to a file. Only the launched command is awaited here.
            using (Process p = Process.Start(new ProcessStartInfo("/usr/sbin/snmpd", "-C -c \"" + conf + "\" -p " + PidFile + " -Lf /tmp/valtemex-snmpd.log") { UseShellExecute = false }))
                p.WaitForExit();
            started = true;

            // Polls up to 50 times at 100 ms, about five seconds in all, and returns even if the
            // agent still does not answer.
            for (int i = 0; i < 50 && !Answers(); i++)
                Thread.Sleep(100);
        }

        public static SNMPRequest Request(int version, string community, SNMPQueryType type, params string[] oids)
        {
            SNMPRequest request = new SNMPRequest();
            request.IP = IPAddress.Loopback;
            request.TargetPort = Port;
            request.SNMPVersion = version;
            request.Community = community;
            request.QueryType = type;
            // Tests get 2 seconds and one retry per query; the probe shortens both.
            request.Timeout = TimeSpan.FromSeconds(2);
            request.Retries = 1;
            foreach (string oid in oids)
                request.OIDs.Add(oid);
            return request;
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
            using (SNMPManager manager = new SNMPManager())
            {
                // The probe is a Get of sysName with community public, 300 ms and no retries, so
                // an absent agent costs little time.
                SNMPRequest request = Request(2, "public", SNMPQueryType.Get, SysName);
                request.Timeout = TimeSpan.FromMilliseconds(300);
                request.Retries = 0;
                // Only ErrorNumber 0 counts as answering.
                return manager.Query(request).ErrorNumber == 0;
            }
        }
    }
}
