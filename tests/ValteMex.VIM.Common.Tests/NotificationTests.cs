/*
 * Installs a recording indication publisher in the ServiceLocator and drives
 * HostIndicationReporter, checking which indications a host change, an unchanged host and a
 * deletion publish. Each test calls UsePublisher first, because the locator is shared static state
 * and the reporter publishes through whatever publisher is registered there.
 */
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Core.Common.Indications;
using ValteMex.VIM.Common.Models;
using ValteMex.VIM.Common.Notification;
using Xunit;

namespace ValteMex.VIM.Common.Tests
{
    public class NotificationTests
    {
        private class RecordingPublisher : IIndicationPublisher
        {
            public readonly List<IIndication> Indications = new List<IIndication>();

            public void ReportIndication(IIndication indication)
            {
                Indications.Add(indication);
            }
        }

        private static RecordingPublisher UsePublisher()
        {
            var publisher = new RecordingPublisher();
            // Reinitializing with a new container drops the publisher of an earlier test, so each
            // test sees only its own indications.
            ServiceLocator.Initialize(new ServiceContainer(), false);
            ServiceLocator.AddOrReplaceService<IIndicationPublisher>(publisher);
            return publisher;
        }

        private static Host NewHost(int nodeId, string ipAddress)
        {
            // Only the node id and the address vary. ID 7 is the id that ReportInstanceDeleted
            // uses below.
            return new Host { ID = 7, ManagedObjectID = "host-10", NodeID = nodeId, HostName = "esx1", IPAddress = ipAddress };
        }

        [Fact]
        public void ModifiedHostReportsOnlyChangesAndMovesItsNodeLink()
        {
            RecordingPublisher publisher = UsePublisher();

            new HostIndicationReporter().ReportInstanceCreatedOrModified(NewHost(12, "127.0.0.2"), NewHost(11, "127.0.0.1"));

            // The host indication is published first, before the reliance indications.
            var host = (HostIndication)publisher.Indications[0];
            Assert.Equal("System.InstanceModified", host.IndicationType);
            var properties = host.GetSourceInstanceProperties();
            Assert.Equal("127.0.0.2", properties["IPAddress"]);
            // Unchanged properties such as HostName are left out, so only the changes are
            // reported.
            Assert.False(properties.ContainsKey("HostName"));
            // Moving the node link deletes the old reliance and then creates the new one, in that
            // order.
            Assert.Equal(new[] { "System.InstanceDeleted", "System.InstanceCreated" },
                publisher.Indications.OfType<AppStackRelianceIndication>().Where(i => i.RelianceName == "Orion.Rely.VIM.HostRelyOnNode").Select(i => i.IndicationType));
        }

        [Fact]
        public void UnchangedHostIsNotReportedButDeletionIs()
        {
            RecordingPublisher publisher = UsePublisher();
            var reporter = new HostIndicationReporter();

            // Identical old and new hosts produce no InstanceModified host indication.
            reporter.ReportInstanceCreatedOrModified(NewHost(11, "127.0.0.1"), NewHost(11, "127.0.0.1"));
            reporter.ReportInstanceDeleted(7);

            Assert.DoesNotContain(publisher.Indications, i => i is HostIndication && i.IndicationType == "System.InstanceModified");
            // Exactly one deleted host indication is published, for host ID 7.
            Assert.Single(publisher.Indications, i => i is HostIndication && i.IndicationType == "System.InstanceDeleted");
        }
    }
}
