/*
 * Tests of IP address ranges, DNS lookups and IPv4 text helpers. Range results are drained through
 * the enumerator into strings so whole sequences can be compared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using ValteMex.Common.Net;
using Xunit;

namespace ValteMex.Common.Tests
{
    public class NetTests
    {
        private static List<string> Enumerate(IPAddressRange range)
        {
            List<string> addresses = new List<string>();
            var e = range.GetEnumerator();
            while (e.MoveNext())
                addresses.Add(e.Current.ToString());
            return addresses;
        }

        [Fact]
        public void ACidrRangeEnumeratesItsSubnetFromNetworkToBroadcast()
        {
            // A /30 mask clears the last two bits, so 77 becomes network 76 and the range runs to
            // broadcast 79: four addresses.
            IPAddressRange range = new IPAddressRange(IPAddress.Parse("192.168.1.77"), "30");

            Assert.Equal(new[] { "192.168.1.76", "192.168.1.77", "192.168.1.78", "192.168.1.79" }, Enumerate(range));
            Assert.Equal(4m, range.Count);
        }

        [Fact]
        public void AReversedStartEndRangeIsSwappedAndCarriesAcrossBytes()
        {
            IPAddressRange range = new IPAddressRange(IPAddress.Parse("10.0.1.1"), IPAddress.Parse("10.0.0.254"), false);

            Assert.Equal(new[] { "10.0.0.254", "10.0.0.255", "10.0.1.0", "10.0.1.1" }, Enumerate(range));
        }

        [Fact]
        public void AMaskRangeOfIPv6CoversThePrefix()
        {
            // 0x34 ends in two zero bits, so fe80::1234 is already the start of its /126 block of
            // four.
            IPAddressRange range = new IPAddressRange(IPAddress.Parse("fe80::1234"), "126");

            Assert.Equal(new[] { "fe80::1234", "fe80::1235", "fe80::1236", "fe80::1237" }, Enumerate(range));
        }

        [Fact]
        public void DnsHelperResolvesLocalhostBothWays()
        {
            IPHostEntry forward = DnsHelper.GetIPv4HostEntry("localhost");
            IPHostEntry reverse = DnsHelper.GetIPv4HostEntry(IPAddress.Loopback);

            Assert.Contains(IPAddress.Loopback, forward.AddressList);
            Assert.Equal("localhost", reverse.HostName);
        }

        [Fact]
        public void DnsHelperWrapperResolvesLocalhostAsynchronously()
        {
            // No callback or state is given; EndGetHostEntry collects the result of the lookup
            // started here.
            IAsyncResult handle = DnsHelperWrapper.BeginGetHostEntry("localhost", null, null);

            IPHostEntry entry = DnsHelperWrapper.EndGetHostEntry(handle);

            Assert.Contains(IPAddress.Loopback, entry.AddressList);
        }

        [Theory]
        [InlineData("010.001.002.003", "10.1.2.3")]
        [InlineData("255.255.255.0", "255.255.255.0")]
        public void HostHelperNormalizesIPv4Text(string text, string normalized)
        {
            // Leading zeros are dropped and the parts read as decimal, so 010 becomes 10;
            // converting to a long and back gives the same text.
            Assert.Equal(normalized, HostHelper.NormalizeIPAddress(text));
            Assert.Equal(normalized, HostHelper.ConvertLongToIPAddress(HostHelper.ConvertIPAddressToLong(text)));
        }

        [Fact]
        public void HostHelperRejectsOutOfRangeParts()
        {
            // 256 does not fit in one byte, and IPv6 text counts as an IP address but not as IPv4.
            Assert.False(HostHelper.IsValidIPv4Format("10.1.2.256"));
            Assert.False(HostHelper.IsIpAddressV4("fe80::1"));
            Assert.True(HostHelper.IsIpAddress("fe80::1"));
        }
    }
}
