using System;
using System.Runtime.InteropServices;

namespace ValteMex.Net.ICMP
{
    /// <summary>
    /// DWORD Icmp6SendEcho2(HANDLE IcmpHandle, HANDLE Event, PIO_APC_ROUTINE ApcRoutine, PVOID ApcContext,
    /// struct sockaddr_in6 *SourceAddress, struct sockaddr_in6 *DestinationAddress, LPVOID RequestData,
    /// WORD RequestSize, PIP_OPTION_INFORMATION RequestOptions, LPVOID ReplyBuffer, DWORD ReplySize, DWORD Timeout);
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.StdCall, SetLastError = true)]
    internal delegate UInt32 Icmp6SendEcho2(
        IntPtr icmpHandle,
        IntPtr eventHandle,
        IntPtr apcRoutine,
        IntPtr apcContext,
        IntPtr sourceAddress,
        IntPtr destinationAddress,
        IntPtr requestData,
        UInt16 requestSize,
        IntPtr requestOptions,
        IntPtr replyBuffer,
        UInt32 replySize,
        UInt32 timeout);
}
