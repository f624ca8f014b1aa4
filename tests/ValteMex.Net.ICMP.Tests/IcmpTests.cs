/*
 * Sends ICMP echoes to the loopback address through the blocking Echo call and through the
 * BeginEcho/EndEcho pair, which Task.Factory.FromAsync wraps into an awaitable task. Both paths
 * are checked on the same EchoResponse fields: ErrorCodeEnum, ErrorMessage, ResponseTime and
 * Address. A Timeout of zero gives the request no time to wait, and the tests expect it back as
 * IP_REQ_TIMED_OUT with a ResponseTime of -1. Other cases cover unset request fields taking the
 * instance defaults, the checks that address families match, and EchoResponse deriving its text
 * from a status code.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using ValteMex.Net.ICMP;
using Xunit;

namespace ValteMex.Net.ICMP.Tests
{
    /// <summary>
    /// Echoes go to 127.0.0.1 only, through the Iphlpapi stand-in (needs the process's group in
    /// net.ipv4.ping_group_range).
    /// </summary>
    public class IcmpTests
    {
        private static readonly IPAddress Loopback = IPAddress.Parse("127.0.0.1");

        [Fact]
        public void Echo_Loopback_RepliesWithRoundTripTime()
        {
            EchoResponse response = new ICMP().Echo(Loopback);

            Assert.Equal(Errors.Success, response.ErrorCodeEnum);
            Assert.Equal("OK", response.ErrorMessage);
            Assert.True(response.ResponseTime >= 0);
            Assert.Equal(Loopback, response.Address);
        }

        [Fact]
        public async Task BeginEcho_Loopback_CompletesWithReply()
        {
            ICMP icmp = new ICMP();

            EchoResponse response = await Task<EchoResponse>.Factory.FromAsync(icmp.BeginEcho(Loopback, new EchoRequest()), icmp.EndEcho);

            Assert.Equal(Errors.Success, response.ErrorCodeEnum);
            Assert.True(response.ResponseTime >= 0);
            // The test expects OutstandingPings to be back at zero once EndEcho has returned, so
            // an asynchronous ping is counted only until it completes.
            Assert.Equal(0, icmp.OutstandingPings);
        }

        [Fact]
        public void Echo_NoTimeToWait_TimesOut()
        {
            EchoResponse response = new ICMP().Echo(Loopback, new EchoRequest { Timeout = 0 });

            Assert.Equal(Errors.IP_REQ_TIMED_OUT, response.ErrorCodeEnum);
            Assert.Equal("Request Timed Out", response.ErrorMessage);
            Assert.Equal(-1, response.ResponseTime);
        }

        [Fact]
        public async Task BeginEcho_NoTimeToWait_CompletesTimedOut()
        {
            ICMP icmp = new ICMP();

            EchoResponse response = await Task<EchoResponse>.Factory.FromAsync(icmp.BeginEcho(Loopback, new EchoRequest { Timeout = 0 }), icmp.EndEcho);

            Assert.Equal(Errors.IP_REQ_TIMED_OUT, response.ErrorCodeEnum);
            Assert.Equal(-1, response.ResponseTime);
        }

        [Fact]
        public void Echo_FieldsNotSetOnRequest_TakeTheInstanceDefaults()
        {
            ICMP icmp = new ICMP();
            // Setting the instance default to zero makes a fresh EchoRequest time out, so a field
            // left unset reads DefaultRequestInfo rather than a value of its own.
            icmp.DefaultRequestInfo.Timeout = 0;

            Assert.Equal(Errors.IP_REQ_TIMED_OUT, icmp.Echo(Loopback, new EchoRequest()).ErrorCodeEnum);
            // A Timeout set on the request overrides the instance default of zero, and the echo
            // succeeds.
            Assert.Equal(Errors.Success, icmp.Echo(Loopback, new EchoRequest { Timeout = 2000 }).ErrorCodeEnum);

            EchoRequest useDefault = new EchoRequest { Timeout = 0 };
            useDefault.SetUseDefault(EchoRequestField.Timeout);
            Assert.Equal(Errors.Success, icmp.Echo(Loopback, useDefault).ErrorCodeEnum);
        }

        [Fact]
        public void AddressFamilies_MustMatch()
        {
            EchoRequest routes = new EchoRequest();
            routes.SourceRoutes.Add(Loopback);
            // The first route fixes the list to IPv4, so adding an IPv6 address afterwards is
            // expected to throw ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => routes.SourceRoutes.Add(IPAddress.IPv6Loopback));

            // SourceAddressV6 refuses an IPv4 address at the moment it is assigned.
            Assert.Throws<ArgumentOutOfRangeException>(() => new EchoRequest().SourceAddressV6 = Loopback);

            EchoRequest v6Source = new EchoRequest { SourceAddressV6 = IPAddress.IPv6Any };
            // This request is valid on its own, so the mismatch between an IPv6 source and an IPv4
            // destination only surfaces when Echo is called.
            Assert.Throws<ArgumentOutOfRangeException>(() => new ICMP().Echo(Loopback, v6Source));
        }

        [Fact]
        public void EchoResponse_ErrorText_ComesFromTheStatusCode()
        {
            // ErrorMessage is derived from the numeric status: a known code gives its text, a raw
            // 11018 is expected to map to IP_BAD_DESTINATION, and a code such as 5 that is not
            // among the Errors values still yields a non-empty message.
            Assert.Equal("TTL expired during transit", new EchoResponse((uint)Errors.IP_TTL_EXPIRED_TRANSIT, -1, Loopback).ErrorMessage);
            Assert.Equal(Errors.IP_BAD_DESTINATION, new EchoResponse(11018, -1, Loopback).ErrorCodeEnum);
            Assert.False(string.IsNullOrEmpty(new EchoResponse(5, -1, Loopback).ErrorMessage));
        }
    }
}
