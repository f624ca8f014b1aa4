/*
 * Small tests of common helpers: command-line parsing, byte-order swaps, enum lookup, deep
 * cloning, secure strings, path checks, a synchronized dictionary, interface status, argument
 * checks and the FIPS flag.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ValteMex.Common;
using ValteMex.Common.Collections;
using ValteMex.Common.IO;
using ValteMex.Common.Net;
using ValteMex.Common.Snmp;
using ValteMex.Common.Utility;
using Xunit;

namespace ValteMex.Common.Tests
{
    public class HelperTests
    {
        [Fact]
        public void CommandLineParserSplitsSwitchesFromArguments()
        {
            CommandLineParser parser = new CommandLineParser(new[] { "/retries=3=4", "-Verbose", "file.txt" });

            // Switch names match regardless of case and of the / or - prefix. The value is
            // everything after the first '=', keeping any later '=' characters.
            Assert.Equal("3=4", parser.GetSwitchValue("-RETRIES"));
            Assert.True(parser.HasSwitch("/verbose"));
            // Text without a switch prefix is a positional argument.
            Assert.Equal(new[] { "file.txt" }, parser.Arguments);
        }

        [Fact]
        public void EndianHelperSwapsToNetworkOrder()
        {
            // These expectations assume a little-endian host, where converting to network order
            // reverses the bytes.
            Assert.Equal(0x04030201u, EndianHelper.HostToNetworkOrder(0x01020304u));
            Assert.Equal((ushort)0x3412, EndianHelper.NetworkToHostOrder((ushort)0x1234));
            Assert.Equal(0x0807060504030201ul, EndianHelper.HostToNetworkOrder(0x0102030405060708ul));
        }

        [Fact]
        public void EnumHelperFallsBackToTheDefaultMember()
        {
            Assert.Equal(VolumeType.FixedDisk, EnumHelper.GetMemberFromName<VolumeType>("FixedDisk"));
            // An unknown name yields Unknown instead of throwing.
            Assert.Equal(VolumeType.Unknown, EnumHelper.GetMemberFromName<VolumeType>("NoSuchType"));
        }

        [Fact]
        public void CreateCloneCopiesTheWholeGraph()
        {
            List<int[]> source = new List<int[]> { new[] { 1, 2 } };

            List<int[]> clone = (List<int[]>)ObjectHelper.CreateClone(source);
            // Changing the source's inner array after cloning leaves the clone unchanged, so
            // nested arrays are copied too.
            source[0][0] = 9;

            Assert.Equal(new[] { 1, 2 }, clone[0]);
        }

        [Fact]
        public void SecureStringHelperRoundTripsThePassword()
        {
            Assert.Equal("s3cr3t", SecureStringHelper.GetClearTextPassword(SecureStringHelper.SetClearTextPassword("s3cr3t")));
        }

        [Fact]
        public void PathHelperRejectsInvalidFileNames()
        {
            Assert.True(PathHelper.IsValidPath("/var/log/app.log"));
            // An embedded NUL character and an empty string are both invalid.
            Assert.False(PathHelper.IsValidPath("/var/log/a\0b"));
            Assert.False(PathHelper.IsValidPath(""));
        }

        [Fact]
        public void SynchronizedDictionaryTakesConcurrentAdds()
        {
            SynchronizedDictionary<int, int> dictionary = new SynchronizedDictionary<int, int>();

            // 1000 adds with distinct keys from parallel threads; every entry must survive, so key
            // 999 holds 1998.
            Parallel.For(0, 1000, i => dictionary.Add(i, i * 2));

            int value;
            Assert.Equal(1000, dictionary.Count);
            Assert.True(dictionary.TryGetValue(999, out value));
            Assert.Equal(1998, value);
        }

        [Theory]
        [InlineData(ObjectStatus.Shutdown, ObjectStatus.Down, ObjectStatus.Shutdown)]
        [InlineData(ObjectStatus.Up, ObjectStatus.LowerLayerDown, ObjectStatus.Down)]
        [InlineData(ObjectStatus.Up, ObjectStatus.Dormant, ObjectStatus.Up)]
        [InlineData(ObjectStatus.Up, ObjectStatus.Testing, ObjectStatus.Warning)]
        public void InterfaceStatusCombinesAdminAndOperStatus(ObjectStatus admin, ObjectStatus oper, ObjectStatus expected)
        {
            // Admin Shutdown wins over any oper state. With admin Up, LowerLayerDown counts as
            // Down, Dormant as Up and Testing as Warning.
            Assert.Equal(expected, InterfaceHelper.InterfaceStatus(admin, oper));
        }

        [Fact]
        public void ParameterCheckThrowsForMissingValues()
        {
            Assert.Throws<ArgumentNullException>(() => ParameterCheck.IsNotNull<string>(null, "name", "missing"));
            Assert.Throws<ArgumentException>(() => ParameterCheck.IsNonEmptyString("", "name"));
        }

        [Fact]
        public void FipsRestrictionIsOffWhereMd5IsAvailable()
        {
            // Expects the FIPS restriction to be off on the machine running the tests.
            Assert.False(FIPSHelper.FIPSRestrictionEnabled);
        }
    }
}
