/*
 * Checks that agent scope parameters normalize the device ID and survive a DataContract round
 * trip, and that AMS server settings clone independently and compare with or without their
 * priority.
 */
using System.IO;
using System.Runtime.Serialization;
using Xunit;

namespace ValteMex.Agent.Plugin.Contract.Tests
{
    public class DataStructureTests
    {
        [Fact]
        public void AgentIdentityAndServerSettingsKeepTheirValues()
        {
            var scope = new ScopeParameters_t("{0F8FAD5B-D9CB-469F-A165-70867728950E}", "host", null, "HOST", null, "WORKGROUP", null, Standalone_t.Yes);
            // DeviceID is the GUID lowercased and without braces, while UnsafeDeviceID keeps the
            // text exactly as passed.
            Assert.Equal("0f8fad5b-d9cb-469f-a165-70867728950e", scope.DeviceID);
            Assert.Equal("{0F8FAD5B-D9CB-469F-A165-70867728950E}", scope.UnsafeDeviceID);
            Assert.Equal(string.Empty, scope.FQDN);
            Assert.Empty(scope.IPAddress);

            var serializer = new DataContractSerializer(typeof(ScopeParameters_t));
            var buffer = new MemoryStream();
            serializer.WriteObject(buffer, scope);
            buffer.Position = 0;
            var copy = (ScopeParameters_t)serializer.ReadObject(buffer);
            Assert.Equal(scope.DeviceID, copy.DeviceID);
            Assert.Equal(Standalone_t.Yes, copy.Standalone);
            // AgentType is not a constructor argument, yet the round trip yields WindowsAgent.
            Assert.Equal(AgentType_t.WindowsAgent, copy.AgentType);

            var setting = new AmsSetting_t("server", "device", "ams", "127.0.0.1", "17778", "HTTPS", PriorityValues_t.priorityInstall, StatusValues_t.alwaysKeep);
            AmsSetting_t clone = setting.Clone();
            clone.SetPriority(PriorityValues_t.priorityDefault);
            Assert.Equal(1000, setting.Priority);
            // Changing only the clone's priority leaves the original at 1000 and makes Equals fail
            // while EqualsEntry still matches, so EqualsEntry does not compare priority.
            Assert.False(setting.Equals(clone));
            Assert.True(setting.EqualsEntry(clone));
        }
    }
}
