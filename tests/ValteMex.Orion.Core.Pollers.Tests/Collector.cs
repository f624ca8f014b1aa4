/*
 * Polls the loopback test targets the way the collector does. A factory method fills in SNMP, WMI
 * or ICMP settings. Poll then creates a poller by type name, gives it this object as its progress
 * service, and runs DoPoll with the stored globals, node settings and credential. Inventory passes
 * the same three values to the IInventory it is given, and progress reports are discarded.
 */
using System.ComponentModel.Design;
using System.Net;
using ValteMex.Orion.Core.Models.Credentials;
using ValteMex.Orion.Core.SharedCredentials;
using ValteMex.Orion.Core.SharedCredentials.Credentials;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.ICMP;
using ValteMex.Orion.Pollers.Framework.SNMP;
using ValteMex.Orion.Pollers.Framework.WMI;
using ValteMex.TestSupport;

namespace ValteMex.Orion.Pollers.Tests
{
    /// <summary>
    /// Runs a poller as the collector does (by poller type through PollerFactory), against the project's snmpd, the
    /// ICMP echo of 127.0.0.1 or the WMI stand-in's host file.
    /// </summary>
    internal class Collector : IPollerProgressService
    {
        public GlobalSettingsBase Globals;
        public SettingsBase Node;
        public Credential Credential;

        /// <summary>
        /// Uses SNMPv2c with community public, one retry and at most 10 replies. The port defaults
        /// to the snmpd fixture's port but can point at another agent.
        /// </summary>
        public static Collector Snmp(int port = SnmpdFixture.Port)
        {
            return new Collector
            {
                Globals = new SnmpGlobalSettings { RequestRetries = 1, MaxReplies = 10 },
                Node = new SnmpSettings { TargetIP = IPAddress.Loopback, AgentPort = port },
                Credential = new SnmpCredentialsV2 { Community = "public" }
            };
        }

        public static Collector Wmi()
        {
            return new Collector
            {
                Globals = new WmiGlobalSettings(),
                Node = new WmiSettings { TargetIP = IPAddress.Loopback },
                Credential = new UsernamePasswordCredential("EXAMPLE\\monitor", "secret")
            };
        }

        public static Collector Icmp()
        {
            // ICMP needs no credential, so Credential stays null and Poll passes null to DoPoll.
            return new Collector { Globals = new IcmpGlobalSettings(), Node = new IcmpSettings { TargetIP = IPAddress.Loopback } };
        }

        public T Poll<T>(string pollerType, PollerSettingsBase settings = null) where T : PollerResultBase
        {
            IPoller poller = PollerFactory.GetInstance().CreatePoller(pollerType);
            var init = poller as IPollerInit;
            // Only pollers that implement IPollerInit receive the service container; any other
            // poller is polled without initialisation.
            if (init != null)
            {
                var services = new ServiceContainer();
                services.AddService(typeof(IPollerProgressService), this);
                init.Initialize(services);
            }
            // The cast throws InvalidCastException if the poller returns a result class other than
            // T.
            return (T)poller.DoPoll(Globals, Node, settings, Credential);
        }

        public T Inventory<T>(IInventory inventory, InventorySettingsBase settings) where T : InventoryResultBase
        {
            return (T)inventory.DoInventory(Globals, Node, settings, Credential);
        }

        public void UpdateProgress(PollerResultBase progress)
        {
        }
    }
}
