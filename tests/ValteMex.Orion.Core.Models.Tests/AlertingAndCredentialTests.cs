/*
 * Covers model types from alerting and credentials. It checks that an alert definition maps to a
 * stored row and back, that an alert evaluation context survives a JSON round trip, and how SNMP
 * credentials compare. It also covers the volume type helpers. The first test builds a DataTable
 * from GetProperties so FromReader reads the same columns the definition writes out.
 */
using System;
using System.Data;
using System.Linq;
using ValteMex.Common.Snmp;
using ValteMex.InformationService.Contract2;
using ValteMex.Orion.Core.Models.Alerting;
using ValteMex.Orion.Core.Models.Credentials;
using ValteMex.Orion.Core.Models.Enums;
using Xunit;

namespace ValteMex.Orion.Core.Models.Tests
{
    public class AlertingAndCredentialTests
    {
        [Fact]
        public void AlertDefinitionIsMappedFromItsStoredRow()
        {
            var alert = new OrionAlertBase
            {
                AlertRefID = Guid.NewGuid(),
                Name = "Node down",
                Description = "",
                Enabled = true,
                Frequency = TimeSpan.FromSeconds(90.7),
                ObjectType = "Node",
                Trigger = new[] { new AlertConditionShelve { ConditionTypeID = "Core.Dynamic", ObjectType = "Node", Configuration = "<x/>", ConjunctionOperator = ConditionConjunctionOperator.AndThenAfter, SustainTime = TimeSpan.FromMinutes(5) } },
                Reset = null,
                NotificationSetting = new NotificationSettings { Enabled = true, Settings = null },
                Severity = 2,
                AlertMessage = "${N=SwisEntity;M=Caption} is down",
                LastEdit = new DateTime(2021, 5, 6, 7, 8, 9),
                CreatedBy = null,
                Category = "Network",
                Canned = false
            };

            var table = new DataTable();
            // GetProperties yields name and value pairs. The table gets one column per pair, typed
            // by the value or string when the value is null, and nulls go in as DBNull so the
            // reader sees database nulls.
            var row = alert.GetProperties();
            // AlertID and Uri are put on the row so FromReader has values for them to read back.
            row["AlertID"] = 12;
            row["Uri"] = "swis://orion/Orion.AlertConfigurations/AlertID=12";
            foreach (var item in row)
                table.Columns.Add(item.Key, item.Value == null ? typeof(string) : item.Value.GetType());
            table.Rows.Add(row.Select(item => item.Value ?? DBNull.Value).ToArray());

            OrionAlertBase read;
            using (var reader = table.CreateDataReader())
            {
                Assert.True(reader.Read());
                read = OrionAlertBase.FromReader(reader);
            }

            Assert.Equal(12, read.AlertID);
            Assert.Equal(alert.AlertRefID, read.AlertRefID);
            // Frequency is expected back in whole seconds, so 90.7 seconds reads as 90.
            Assert.Equal(TimeSpan.FromSeconds(90), read.Frequency);
            // LastEdit was set with no kind and is expected back marked as UTC.
            Assert.Equal(DateTimeKind.Utc, read.LastEdit.Kind);
            Assert.Null(read.Reset);
            Assert.Null(read.NotificationSetting.Settings);
            Assert.Null(read.CreatedBy);
            // An empty Description comes back as the empty string, while fields that were null
            // come back null.
            Assert.Equal(string.Empty, read.Description);
            Assert.Equal("swis://orion/Orion.AlertConfigurations/AlertID=12", read.Uri);
            var trigger = Assert.Single(read.Trigger);
            Assert.Equal(ConditionConjunctionOperator.AndThenAfter, trigger.ConjunctionOperator);
            Assert.Equal(TimeSpan.FromMinutes(5), trigger.SustainTime);
        }

        [Fact]
        public void EvaluationContextTravelsAsJson()
        {
            var context = new AlertEvaluationContext();
            context.PropertiesValues.Add("NodeID", 5L);
            context.PropertiesValues.Add("Inner", new PropertyBag { { "Caption", "sw1" } });

            // The copy constructor runs first, then Serialize. Deserialize of that text must
            // return the long and the nested PropertyBag with their types intact.
            var copy = AlertEvaluationContext.Deserialize(AlertEvaluationContext.Serialize(new AlertEvaluationContext(context)));

            Assert.Equal(5L, copy.PropertiesValues["NodeID"]);
            Assert.Equal("sw1", Assert.IsType<PropertyBag>(copy.PropertiesValues["Inner"])["Caption"]);
            // Serializing null gives text that deserializes back to null.
            Assert.Null(AlertEvaluationContext.Deserialize(AlertEvaluationContext.Serialize(null)));
        }

        [Fact]
        public void SnmpCredentialsMatchOnTheirOwnFields()
        {
            var v3 = new SnmpCredentialsV3 { Name = "core", UserName = "user", AuthenticationType = SNMPv3AuthType.SHA1, AuthenticationPassword = "a", PrivacyType = SNMPv3PrivacyType.AES128, PrivacyPassword = "p" };
            var copy = new SnmpCredentialsV3(v3);

            // A copy made with the constructor matches, and with both authentication and privacy
            // set its level is AuthPriv.
            Assert.True(v3.Match(copy));
            Assert.Equal(SnmpAuthenticationLevel.AuthPriv, copy.AuthenticationLevel);
            copy.PrivacyPassword = "other";
            // Changing only the privacy password breaks the match, and a credential of another
            // SNMP version does not match either.
            Assert.False(v3.Match(copy));
            Assert.False(v3.Match(new SnmpCredentialsV2()));

            var v2 = new SnmpCredentialsV2 { Name = "one", Community = "public", Order = 1 };
            // Name and Order are left out of the comparison, so a renamed, reordered copy still
            // matches, while a different community does not.
            Assert.True(v2.Match(new SnmpCredentialsV2(v2) { Name = "two", Order = 2 }));
            Assert.False(v2.Match(new SnmpCredentialsV2 { Community = "private" }));
            Assert.Equal(SNMPVersion.SNMP2c, v2.Version);

            var noAuth = new SnmpCredentialsV3 { PrivacyType = SNMPv3PrivacyType.None };
            // The level follows the types that are set: privacy None with no authentication type
            // gives NoAuthNoPriv, and setting MD5 raises it to AuthNoPriv.
            Assert.Equal(SnmpAuthenticationLevel.NoAuthNoPriv, noAuth.AuthenticationLevel);
            noAuth.AuthenticationType = SNMPv3AuthType.MD5;
            Assert.Equal(SnmpAuthenticationLevel.AuthNoPriv, noAuth.AuthenticationLevel);
        }

        [Fact]
        public void VolumeTypesHaveLabelsAndRemovableKinds()
        {
            Assert.Equal("RamDisk", VolumeTypeHelper.GetLocalizedVolumeType(VolumeType.RamDisk));
            Assert.Equal(VolumeType.NetworkDisk, VolumeTypeHelper.GetVolumeTypeFromName("NetworkDisk"));
            Assert.True(VolumeTypeHelper.IsItRemovableType(VolumeType.FloppyDisk));
            Assert.False(VolumeTypeHelper.IsItRemovableType(VolumeType.NetworkDisk));
        }
    }
}
