using System;
using System.Threading;
using System.Runtime.InteropServices;
using System.Net;
using System.Collections.Generic;
using System.Net.Sockets;

namespace ValteMex.Net.ICMP
{
    /// <summary>
    /// Sends ICMP echo requests to IPv4 and IPv6 addresses, either blocking or asynchronously.
    /// </summary>
    public class ICMP
    {
        /// <summary>
        /// Keyed by the Guid carried in each AsyncResult; an entry lives from BeginEcho until
        /// EndEcho removes it and frees its native memory.
        /// </summary>
        private Dictionary<Guid, NativeResources> PendingRequests;
        
        private EchoRequest _defaultRequestInfo;
        private int _outstandingPings;

        /// <summary>
        /// Used for locking to modify the PendingRequests collection
        /// </summary>
        private object _lockObject;

        /// <summary>
        /// Unused in the shown code; the reply buffer is sized from the header constants below.
        /// </summary>
        private const int SIZEOF_ICMP_ECHO_REPLY = 28;
        private const int SIZEOF_ICMPV6_ECHO_REPLY = 36;
        private const int SIZEOF_IO_STATUS_BLOCK = 8;
        private const int SIZEOF_ICMP_ERROR_MESSAGE = 8;
        /// <summary>
        /// Reply buffer overhead added to the payload length: 52 bytes for IPv6, 44 for IPv4.
        /// Example: a 32-byte IPv4 payload gives a 76-byte reply buffer.
        /// </summary>
        private const int REPLY_BUFFER_HEADER_SIZE_v6 = 52;
        private const int REPLY_BUFFER_HEADER_SIZE_v4 = 44;

        private class NativeResources
        {
            public IntPtr IcmpHandle = IntPtr.Zero;
            public IntPtr ReplyBuffer = IntPtr.Zero;
            public int ReplyBufferSize;
            public IntPtr PayloadBuffer = IntPtr.Zero;
            public IntPtr OptionStruct = IntPtr.Zero;
            public IntPtr SourceRouteBuffer = IntPtr.Zero;
            public IntPtr SourceAddressV6 = IntPtr.Zero;
            public IntPtr DestAddressV6 = IntPtr.Zero;

            public Boolean IsV6
            {
                get
                {
                    // Only IPv6 requests allocate a destination sockaddr, so its presence
                    // distinguishes the two reply formats.
                    return (IntPtr.Zero != DestAddressV6);
                }
            }
        }

        /// <summary>
        /// Creates a new instance of ICMP.
        /// </summary>
        public ICMP()
        {   
            _defaultRequestInfo = new EchoRequest();
            PendingRequests = new Dictionary<Guid, NativeResources>();
            _outstandingPings = 0;
            _lockObject = new Object();
        }
        
#region Properties

        /// <summary>
        /// Gets the description of the underlying operating system's TCP/IP implementation.
        /// </summary>
        /// <remarks>
        /// Repeated queries to this property may be served from a cache.
        /// </remarks>
        public static String WinsockDescription
        {
            get
            {
                return PlatformHelper.GetWinsockDesc();
            }
        }

        /// <summary>
        /// Gets the TCP/IP version number for the underlying operating system.
        /// </summary>
        /// <remarks>
        /// Repeated queries to this property may be served from a cache.
        /// </remarks>
        public static String WinsockVersion
        {
            get
            {
                return PlatformHelper.GetWinsockVersion();
            }
        }

        public EchoRequest DefaultRequestInfo 
        {
            get
            {
                return _defaultRequestInfo;
            }
        }

        public int OutstandingPings
        {
            get
            {
                // Counts only requests actually in flight; immediate failures are never counted.
                return _outstandingPings;
            }
        }

#endregion  //Properties

#region Methods
        
#region BlockingPings

        /// <summary>
        /// Pings an address.
        /// </summary>
        /// <param name="address">IP address of type InterNetwork or InterNetworkV6 </param>
        /// <returns>An EchoResponse instance indicating the result of the ping.</returns>
        public EchoResponse Echo(IPAddress address)
        {   
            EchoRequest req = CheckArgs(address, null);
            return InternalEcho(address, req);
        }

        /// <summary>
        /// Pings an address.
        /// </summary>
        /// <param name="address">The IP address of type InterNetwork or InterNetworkV6.</param>
        /// <param name="requestInfo">EchoRequest parameters to use for this ICMP request.</param>
        /// <returns>An EchoResponse instance indicating the result of the ping.</returns>
        public EchoResponse Echo(IPAddress address, EchoRequest requestInfo)
        {
            // Unlike BeginEcho, this overload rejects a null request rather than substituting an
            // empty one.
            CheckArgNullReqInfo(requestInfo);
            EchoRequest req = CheckArgs(address, requestInfo);
            return InternalEcho(address, req);
        }
#endregion

#region Asynchronous Pings

        /// <summary>
        /// Begin pinging an address.
        /// </summary>
        /// <param name="address">The IP address of type InterNetwork or InterNetworkV6.</param>
        /// <returns>An IAsyncResult instance that can be used to monitor the progress of the asynchronous 
        /// operation, or to wait for it to complete.</returns>
        public IAsyncResult BeginEcho(IPAddress address)
        {
            return BeginEcho(address, null, null);
        }
                
        /// <summary>
        /// Begin pinging an address.
        /// </summary>
        /// <param name="address">The IP address of type InterNetwork or InterNetworkV6.</param>
        /// <param name="requestInfo">EchoRequest parameters to use for this ICMP request.</param>
        /// <returns>An IAsyncResult instance that can be used to monitor the progress of the asynchronous 
        /// operation, or to wait for it to complete.</returns>
        public IAsyncResult BeginEcho(IPAddress address, EchoRequest requestInfo)
        {
            return BeginEcho(address, requestInfo, null);
        }

        /// <summary>
        /// Begin pinging an address.
        /// </summary>
        /// <param name="address">The IP address of type InterNetwork or InterNetworkV6.</param>
        /// <param name="requestInfo">EchoRequest parameters to use for this ICMP request.</param>
        /// <param name="asyncState">An instance of any class containing additional state for use by the caller.</param>
        /// <returns>An IAsyncResult instance that can be used to monitor the progress of the asynchronous 
        /// operation, or to wait for it to complete.</returns>
        public IAsyncResult BeginEcho(IPAddress address, EchoRequest requestInfo, Object asyncState)
        {
            EchoRequest req = CheckArgs(address, requestInfo);
            return InternalBeginEcho(address, req, asyncState);
        }

        /// <summary>
        /// End pinging an address.
        /// </summary>
        /// <param name="result">An object of type IAsyncResult that was returned by a call to BeginEcho.</param>
        /// <returns>An EchoResponse instance indicating the result of the ping.</returns>
        public EchoResponse EndEcho(IAsyncResult result)
        {
            // wait for the background operation to complete
            result.AsyncWaitHandle.WaitOne();

            // The wait above runs first, so a foreign IAsyncResult is waited on before it is
            // rejected.
            AsyncResult ar = result as AsyncResult;
            if (ar == null)
            {
                throw new ArgumentException("result is not of type AsyncResult");
            }

            EchoResponse response = ar.Response;
            if (response != null)
            {   // we have an error response, so no native resources were allocated for the ping
                // An immediate-error result has an empty Guid and no pending entry, so it must
                // return before the lookup.
                return response;
            }

            Guid key = ar.Key;
            NativeResources res = null;

            lock (_lockObject)
            {
                // Throws KeyNotFoundException if EndEcho is called twice for the same result,
                // since the first call removed the entry.
                res = PendingRequests[key];
                PendingRequests.Remove(key);
            }

            try
            {
                return res.IsV6 
                    ? PlatformHelper.ParseResponseV6(res.ReplyBuffer)
                    : PlatformHelper.ParseResponseV4(res.ReplyBuffer);
            }
            finally
            {   
                // Native buffers are freed only after the reply has been parsed out of
                // ReplyBuffer.
                FreeNativeResources(res);
                // Closes the event; the IAsyncResult handle is unusable afterwards.
                result.AsyncWaitHandle.Close();
                Interlocked.Decrement(ref _outstandingPings);
            }
        }

#endregion       

#region Helpers

        private EchoResponse InternalEcho(IPAddress address, EchoRequest mergedReq)
        {   
            NativeResources res = BuildNativeResources(address, mergedReq);
            try
            {
                UInt32 retCode;
                    
                // issue the ICMP request
                if (address.AddressFamily == AddressFamily.InterNetworkV6)
                {
                    // Null event and APC arguments make this call block until a reply or the
                    // timeout.
                    retCode = IcmpFunctions.Icmp6SendEcho2.Invoke(
                        res.IcmpHandle,
                        IntPtr.Zero,
                        IntPtr.Zero,
                        IntPtr.Zero,
                        res.SourceAddressV6,
                        res.DestAddressV6,
                        res.PayloadBuffer,
                        (UInt16)mergedReq.Payload.Length,
                        res.OptionStruct,      
                        res.ReplyBuffer,
                        (UInt32)res.ReplyBufferSize,
                        (UInt32)mergedReq.Timeout);

                    // A zero return means no reply; the error is read from the last Win32 error
                    // set by the call.
                    return retCode != 0
                    ? PlatformHelper.ParseResponseV6(res.ReplyBuffer)
                    : ConstructErrorResponse(true, address);

                }
                else //v4
                {
                    retCode = IcmpFunctions.IcmpSendEcho2.Invoke(
                        res.IcmpHandle,
                        IntPtr.Zero,
                        IntPtr.Zero,
                        IntPtr.Zero,
                        BitConverter.ToUInt32(address.GetAddressBytes(), 0),
                        res.PayloadBuffer,
                        (UInt16)mergedReq.Payload.Length,
                        res.OptionStruct,      
                        res.ReplyBuffer,
                        (UInt32)res.ReplyBufferSize,
                        (UInt32)mergedReq.Timeout);

                    return retCode != 0
                        ? PlatformHelper.ParseResponseV4(res.ReplyBuffer)
                        : ConstructErrorResponse(false, address);
                }
            }
            finally
            {
                FreeNativeResources(res);
            }
        }

        private IAsyncResult InternalBeginEcho(IPAddress address, EchoRequest mergedReq, Object asyncState)
        {   
            NativeResources res = BuildNativeResources(address, mergedReq);
            ManualResetEvent resetEvent = new ManualResetEvent(false);
            // The Guid links the returned AsyncResult to its native buffers, which must stay
            // allocated until EndEcho.
            Guid guid = Guid.NewGuid();
            
            lock (_lockObject)
            {
                // Registered before the send so the entry exists whenever the caller reaches
                // EndEcho.
                PendingRequests.Add(guid, res);
            }
            try
            {
                if (address.AddressFamily == AddressFamily.InterNetworkV6)
                {
                    uint retCode = IcmpFunctions.Icmp6SendEcho2.Invoke(
                        res.IcmpHandle,
                        resetEvent.SafeWaitHandle.DangerousGetHandle(),
                        IntPtr.Zero,
                        IntPtr.Zero,
                        res.SourceAddressV6,
                        res.DestAddressV6,
                        res.PayloadBuffer,
                        (UInt16)mergedReq.Payload.Length,
                        res.OptionStruct,      
                        res.ReplyBuffer,
                        (UInt32)res.ReplyBufferSize,
                        (UInt32)mergedReq.Timeout);
                    // Error 997 means the request is pending; any other failure is reported
                    // immediately and nothing stays registered.
                    if (retCode == 0 && Marshal.GetLastWin32Error() != 997)       // Marshal.GetLastWin32Error()==997 == Overlapped I/O operation is in progress
                    {
                        EchoResponse response = ConstructErrorResponse(true, address);
                        lock (_lockObject)
                        {
                            PendingRequests.Remove(guid);
                        }
                        FreeNativeResources(res);
                        // Cleared so the catch block below cannot free the same buffers a second
                        // time.
                        res = null;
                        return new AsyncResult(response, asyncState);
                    }
                }
                else
                {
                    uint retCode = IcmpFunctions.IcmpSendEcho2.Invoke(
                        res.IcmpHandle,
                        resetEvent.SafeWaitHandle.DangerousGetHandle(),
                        IntPtr.Zero,
                        IntPtr.Zero,
                        BitConverter.ToUInt32(address.GetAddressBytes(), 0),
                        res.PayloadBuffer,
                        (UInt16)mergedReq.Payload.Length,
                        res.OptionStruct,      
                        res.ReplyBuffer,
                        (UInt32)res.ReplyBufferSize,
                        (UInt32)mergedReq.Timeout);
                    if (retCode == 0 && Marshal.GetLastWin32Error() != 997)       // Marshal.GetLastWin32Error()==997 == Overlapped I/O operation is in progress
                    {
                        EchoResponse response = ConstructErrorResponse(false, address);
                        lock (_lockObject)
                        {
                            PendingRequests.Remove(guid);
                        }
                        FreeNativeResources(res);
                        res = null;           
                        return new AsyncResult(response, asyncState);
                    }
                }
                // Counted only once the request is known to be in flight; EndEcho decrements it.
                Interlocked.Increment(ref _outstandingPings);
                return new AsyncResult(resetEvent, guid, asyncState);
            }
            catch
            {
                // On an exception the pending entry added above stays in the table, though its
                // buffers are freed here.
                if (res != null)
                {
                    FreeNativeResources(res);
                }
                resetEvent.Close();
                throw;
            }
        }

        private EchoResponse ConstructErrorResponse(Boolean v6, IPAddress addr)
        {
            // Must run directly after the native call, before anything else can overwrite the last
            // Win32 error; the v6 flag is not used.
            return new EchoResponse((uint)Marshal.GetLastWin32Error(), -1, addr);
        }

        private void CheckArgNullReqInfo(EchoRequest reqInfo)
        {
            if (reqInfo == null)
            {
                throw new ArgumentNullException("requestInfo");
            }
        }

        private EchoRequest CheckArgs(IPAddress address, EchoRequest clientRequest)
        {
            if (address == null)
            {
                throw new ArgumentNullException("address");
            }
            
            if (clientRequest == null)
            {
                // A null request merges to the current defaults of this ICMP instance.
                clientRequest = new EchoRequest();
            }
            
            EchoRequest merged = clientRequest.MergeWithDefaults(DefaultRequestInfo);

            // The request alone cannot know the target's family, so the final family checks happen
            // against the target address here.
            if (merged.SourceRoutes.Count > 0 
                && address.AddressFamily != merged.SourceRoutes[0].AddressFamily)
            {
                throw new ArgumentOutOfRangeException("Cannot execute an ICMP echo request: source route address type does not match target address type.");
            }

            if (merged.SourceAddressV6 != null 
                && address.AddressFamily != merged.SourceAddressV6.AddressFamily)
            {
                throw new ArgumentOutOfRangeException("Cannot execute ICMP echo request to an IPv4 address with an IPv6 source address.");
            }

            return merged;
        }

        private NativeResources BuildNativeResources(IPAddress address, EchoRequest req)
        {
            Boolean v6 = (address.AddressFamily == AddressFamily.InterNetworkV6);
            NativeResources res = new NativeResources();

            // Create ICMP handle
            //
            if (v6)
            {
                // Handles come from the IPv6 or IPv4 entry points to match the address family;
                // FreeNativeResources closes both kinds with IcmpCloseHandle.
                res.IcmpHandle = IcmpFunctions.Icmp6CreateFile.Invoke();
            } 
            else
            {
                res.IcmpHandle = IcmpFunctions.IcmpCreateFile.Invoke();                             
            }

            // Do some v6-specific setup work
            //
            if (v6)
            {
                res.DestAddressV6 = PlatformHelper.AllocAndFillSockAddrV6(address);
                res.SourceAddressV6 = PlatformHelper.AllocAndFillSockAddrV6(
                    req.SourceAddressV6 == null
                    ? IPAddress.IPv6Any 
                    : req.SourceAddressV6);
            }

            // Marshal the source route array
            Byte[] srcRouteBytes = new Byte[0];    // treat null as empty array
            // The buffer is allocated only when the request carries source routes.
            if (req.SourceRoutes.Count > 0)
            {
                srcRouteBytes = req.SourceRoutes.ToByteArray();
                res.SourceRouteBuffer = Marshal.AllocHGlobal(srcRouteBytes.Length);
                Marshal.Copy(srcRouteBytes, 0, res.SourceRouteBuffer, srcRouteBytes.Length);
            }
            
            // Marshal the option structure array
            Byte[] optStructBytes = req.ToByteArray(res.SourceRouteBuffer, (Byte)srcRouteBytes.Length);
            res.OptionStruct = Marshal.AllocHGlobal(optStructBytes.Length);
            Marshal.Copy(optStructBytes, 0, res.OptionStruct, optStructBytes.Length);
            
            // Marshal the payload
            res.PayloadBuffer = Marshal.AllocHGlobal(req.Payload.Length);
            Marshal.Copy(req.Payload, 0, res.PayloadBuffer, req.Payload.Length);

            // Allocate an arbitrary but reasonable reply buffer.
            res.ReplyBufferSize = req.Payload.Length + (v6 ? REPLY_BUFFER_HEADER_SIZE_v6 : REPLY_BUFFER_HEADER_SIZE_v4);
            res.ReplyBuffer = Marshal.AllocHGlobal(res.ReplyBufferSize);
            return res;
        }

        private void FreeNativeResources(NativeResources res)
        {
            // Called unconditionally, even when handle creation returned zero or an invalid value.
            IcmpFunctions.IcmpCloseHandle.Invoke(res.IcmpHandle);

            foreach (IntPtr ptr in new IntPtr[] {
                    res.DestAddressV6, 
                    res.OptionStruct,
                    res.PayloadBuffer, 
                    res.ReplyBuffer, 
                    res.SourceAddressV6, 
                    res.SourceRouteBuffer})
            {
                // Unallocated slots stay IntPtr.Zero and are skipped.
                if (IntPtr.Zero != ptr) 
                {
                    Marshal.FreeHGlobal(ptr);
                }
            }
        }
#endregion Helpers
#endregion Methods
    }
}
