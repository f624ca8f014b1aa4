/*
 * Checks that the legacy macro parser adapter fills in `${...}` macros from the alert name and the
 * NetObjectData it was given. Macros it cannot resolve stay in the text untouched: fields needing
 * a database read, unknown names and unclosed macros. When no connection can be opened at all, the
 * whole input comes back as it was. It also pins the output of the MAC formatting helpers and of
 * the byte and bit-rate conversion.
 */
using System.Data.SqlClient;
using ValteMex.Orion.Core.Common.Alerting;
using ValteMex.Orion.MacroProcessor;
using Xunit;

namespace ValteMex.Orion.MacroProcessor.Tests
{
    public class MacroParserTests
    {
        // Nothing listens on port 1 here, so every field lookup fails at the database call.
        private const string UnreachableDatabase = "Data Source=127.0.0.1,1;Initial Catalog=Orion;User ID=sa;Password=x;Connect Timeout=2;Pooling=false";

        /// <summary>
        /// The expected "I:5" for `${NetObject}` in the first test comes from joining
        /// ActiveObjectPrefix and ActiveObject with a colon.
        /// </summary>
        private static NetObjectData Interface5()
        {
            return new NetObjectData { ObjectType = "Interface", ObjectName = "eth0", ActiveObject = "5", ActiveObjectPrefix = "I", NodeID = 3, NodeName = "core-sw" };
        }

        [Fact]
        public void ParseMacros_ExpandsTheAlertContext_AndLeavesFieldsItCannotReadAsTheyWere()
        {
            using (var connection = new SqlConnection(UnreachableDatabase))
            {
                var parser = new LegacyMacroParserAdapter(Interface5(), "High load", connection);

                // `${Interface.InBps}` needs a database lookup, which fails on the unreachable
                // server. `${Unknown}` matches nothing. Both are expected back literally, while
                // the context macros around them are replaced.
                string text = parser.ParseMacros("${AlertName}: ${NodeName} (${NodeID}) ${NetObject} ${ObjectName} ${Interface.InBps} ${Unknown}");

                Assert.Equal("High load: core-sw (3) I:5 eth0 ${Interface.InBps} ${Unknown}", text);
            }
        }

        [Fact]
        public void ParseMacros_TextWithoutMacros_NeedsNoDatabase_AndAFailureGivesTheTextBack()
        {
            // No connection is given and no connection file exists, so opening one fails.
            var parser = new LegacyMacroParserAdapter(Interface5(), "High load");

            Assert.Equal("plain text", parser.ParseMacros("plain text"));
            // Null input yields null rather than an empty string.
            Assert.Null(parser.ParseMacros(null));
            // Here even a context macro stays unexpanded, because the failure to open a connection
            // returns the input whole.
            Assert.Equal("${NodeName} is down", parser.ParseMacros("${NodeName} is down"));
        }

        [Fact]
        public void ParseMacros_AnUnclosedMacroStaysInTheText()
        {
            using (var connection = new SqlConnection(UnreachableDatabase))
            {
                var parser = new LegacyMacroParserAdapter(Interface5(), "Alert", connection);

                // The trailing "${NodeName" has no closing brace, so it is copied through as plain
                // text after the expanded alert name.
                Assert.Equal("Alert ${NodeName", parser.ParseMacros("${AlertName} ${NodeName"));
            }
        }

        [Fact]
        public void MacFormatting_DottedFormAndDecimalOid()
        {
            // Separators are dropped, hex goes upper case and groups of four are joined with dots.
            // Input too short for six bytes gives all zeros.
            Assert.Equal("001A.2B3C.4D5E", MAC_Functions.DottedMAC("00-1a-2b-3c-4d-5e"));
            Assert.Equal("0000.0000.0000", MAC_Functions.DottedMAC("00:1a"));
            // Each byte becomes one decimal OID component, so 1A becomes 26 and 5E becomes 94.
            Assert.Equal("0.26.43.60.77.94", MAC_Functions.MACtoDecOID("00:1A:2B:3C:4D:5E"));
            // Of the eight components, only the last six are turned back into hex bytes.
            Assert.Equal("001A2B3C4D5E", MAC_Functions.DecOIDToMAC("1.2.0.26.43.60.77.94"));
        }

        [Fact]
        public void ConvertToMB_ScalesByPowersOf1024Or1000()
        {
            // With true the divisor is 1024², so 2000000 / 1048576 ≈ 1.907, shown as "1.91 MB".
            // With false it is 1000², giving exactly "2.00 Mbps".
            Assert.Equal("1.91 MB", CommonFunctions.Convert_To_MB(2000000, "B", true));
            Assert.Equal("2.00 Mbps", CommonFunctions.Convert_To_MB(2000000, "bps", false));
            // Values below the scaling threshold keep the base unit and get no decimals.
            Assert.Equal("500 bps", CommonFunctions.Convert_To_MB(500, "bps", false));
        }
    }
}
