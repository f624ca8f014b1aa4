/*
 * Tests the interface verbs end to end. Each test instance starts the information service host
 * from an entity file on a fixed port, plus a WCF host for the recording BusinessLayer over
 * net.tcp, and Dispose closes both. Each verb runs through VerbHost.Invoke under a named user. The
 * tests then inspect what reached the business layer, or the exception thrown before anything did.
 */
using System;
using System.IO;
using System.Security;
using System.ServiceModel;
using InformationServiceHost;
using ValteMex.NPM.Common;
using Xunit;

namespace ValteMex.Data.Providers.NPM.Verbs.Tests
{
    public class VerbsTests : IDisposable
    {
        private readonly ServiceHost swis;
        private readonly ServiceHost businessLayerHost;
        private readonly BusinessLayer businessLayer = new BusinessLayer();

        public VerbsTests()
        {
            // Hosts the information service from the entity file in the test output's Data folder.
            swis = Program.Open(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "swis-entities.xml"), 17841);
            businessLayerHost = new ServiceHost(businessLayer);
            // No transport security; the verbs are expected to reach the business layer at this
            // loopback endpoint.
            businessLayerHost.AddServiceEndpoint(typeof(INPMBusinessLayer), new NetTcpBinding(SecurityMode.None), "net.tcp://127.0.0.1:17842/orion/npm/businesslayer");
            businessLayerHost.Open();
        }

        public void Dispose()
        {
            // Closes in the reverse order of opening.
            businessLayerHost.Close();
            swis.Close();
        }

        [Fact]
        public void Unmanage_Relative_AddsTheTimeOfDayToTheStart()
        {
            var from = new DateTime(2024, 5, 1, 10, 0, 0, DateTimeKind.Utc);
            // Relative mode: the end's date part is dropped and its time of day is added to the
            // start, so a 10:00 start with an end whose time is 2:30 gives 12:30.
            VerbHost.Invoke("admin", () => new Interfaces().Unmanage("I:5", from, new DateTime(1900, 1, 1, 2, 30, 0, DateTimeKind.Utc), true));

            var written = Assert.Single(businessLayer.Updated);
            Assert.Equal(5, written.InterfaceID);
            // The business layer receives local times, so the expected values are converted from
            // UTC.
            Assert.Equal(from.ToLocalTime(), written.UnManageFrom);
            Assert.Equal(from.AddHours(2.5).ToLocalTime(), written.UnManageUntil);
        }

        [Fact]
        public void Unmanage_Absolute_KeepsTheGivenEnd()
        {
            var from = new DateTime(2024, 5, 1, 10, 0, 0, DateTimeKind.Utc);
            var until = new DateTime(2024, 5, 3, 8, 0, 0, DateTimeKind.Utc);
            // Absolute mode keeps the given end, changed only by the conversion to local time.
            VerbHost.Invoke("admin", () => new Interfaces().Unmanage("I:5", from, until, false));

            Assert.Equal(until.ToLocalTime(), Assert.Single(businessLayer.Updated).UnManageUntil);
        }

        [Fact]
        public void Remanage_EndsTheWindowNow()
        {
            // Remanage sets the end to the current time, so that end must fall between the two
            // clock readings taken around the call.
            DateTime before = DateTime.Now;
            VerbHost.Invoke("admin", () => new Interfaces().Remanage("I:5"));

            Assert.InRange(Assert.Single(businessLayer.Updated).UnManageUntil, before, DateTime.Now);
        }

        [Fact]
        public void Checks_RightsNetObjectTypeAndVisibility_BeforeTheBusinessLayer()
        {
            var time = DateTime.UtcNow;
            // Users guest and nobody are refused with SecurityException; N:5 gets
            // NotSupportedException, while I:6 and the unparsable I:x end in SecurityException.
            Assert.Throws<SecurityException>(() => VerbHost.Invoke("guest", () => new Interfaces().Unmanage("I:5", time, time, false)));
            Assert.Throws<SecurityException>(() => VerbHost.Invoke("nobody", () => new SetPowerLevel().SetInterfacePowerLevel(5, 1)));
            Assert.Throws<NotSupportedException>(() => VerbHost.Invoke("admin", () => new Interfaces().Remanage("N:5")));
            Assert.Throws<SecurityException>(() => VerbHost.Invoke("admin", () => new Interfaces().Remanage("I:6")));
            Assert.Throws<SecurityException>(() => VerbHost.Invoke("admin", () => new Interfaces().Remanage("I:x")));
            // None of the refused requests reached the business layer.
            Assert.Empty(businessLayer.Updated);
            Assert.Empty(businessLayer.PowerLevels);
        }

        [Fact]
        public void SetInterfacePowerLevel_PassesTheIdAsText()
        {
            // The integer id 5 arrives at the business layer as the text "5".
            VerbHost.Invoke("admin", () => new SetPowerLevel().SetInterfacePowerLevel(5, 3));

            Assert.Equal(new[] { "5=3" }, businessLayer.PowerLevels);
        }
    }
}
