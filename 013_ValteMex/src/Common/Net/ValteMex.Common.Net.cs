namespace ValteMex.Common.Net
{
    using System;
    using System.Collections;
    using System.Net;
    using System.Net.Sockets;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Wrapper around the core .net implementation for DNS. This implementation calls the core .net implementation of DNS BeginGetHostEntry() and EndGetHostEntry(). 
    /// </summary>
    public static class DnsHelperWrapper
    {
        /// <summary>
        /// Performs the DNS query for the supplied host name or IP. Called from a separate thread.
        /// </summary>
        /// <param name="context">DNSAsync object used for tracking the query</param>
        /// <remarks>This function ignores any error that propagate from BeginGetHost or EndGetHostEntry. 
        /// Clients, in turn, will ignore the error.</remarks>
        private static void DoDnsQuery(object context)
        {
            // DoDnsQuery runs on its own thread, so this exception is never seen by the caller and
            // the wait handle is never set.
            DnsAsync async = context as DnsAsync;
            if (async == null)
            {
                throw new ArgumentException("context is null or not a DnsAsync object");
            }

            // now use the core .net DNS functions.
            IPAddress ip = async.Target as IPAddress;
            // Only IPAddress and string targets are handled. Any other type leaves both ip and
            // host null, so no query is started.
            string host = async.Target as string;

            if (host != null)
            {
                // check if it is a valid ip address string
                if (IPAddress.TryParse(host, out ip))
                {
                    host = null;
                }
            }

            // use the async functions from core .net
            try
            {
                // Dns.BeginGetHostEntry can throw before it returns, for example on a malformed
                // name. The catch below then leaves Handle null.
                if (ip != null)
                {
                    async.Handle = System.Net.Dns.BeginGetHostEntry(ip, null, null);
                }
                else if (host != null)
                {
                    async.Handle = System.Net.Dns.BeginGetHostEntry(host, null, null);
                }
            }
            catch (Exception)
            {
            }

            // A null Handle means no query was started. The operation completes with HostEntry
            // null rather than waiting forever.
            if (async.Handle == null)
            {
                async.SetComplete();
                return;
            }

            // Cancel has already set the event, so return without calling SetComplete a second
            // time.
            if (async.IsCancelled)
            {
                return;
            }

            IPHostEntry endResult = null; 

            // finish the async operation
            try
            {
                // Exceptions from the lookup are swallowed. A failed lookup leaves endResult null
                // and falls through to the native retry.
                endResult = System.Net.Dns.EndGetHostEntry(async.Handle);
            }
            catch (Exception)
            {
            }

            // Cleared here so the check after the native begin call only sees the second handle.
            async.Handle = null;

            // This check comes after the blocking End call because a cancel may have arrived while
            // it waited.
            if (async.IsCancelled)
            {
                return;
            }

            // Stays true unless the first lookup gave a usable answer. Every other case goes to
            // the native ws2_32 lookup.
            bool needSecondTry = true;
            
            // first check whether we already got a result
            if (endResult != null)
            {
                // second check for successful resolution
                if (ip != null)
                {
                    // the reverse resolution succeeded only if a host name other than the ip address itself came back
                    if (!string.IsNullOrEmpty(endResult.HostName) && ip.ToString() != endResult.HostName)
                    {
                        needSecondTry = false;
                    }
                }
                else if (endResult.AddressList != null && endResult.AddressList.Length > 0)
                {
                    // A forward lookup counts as resolved only with at least one address. An entry
                    // with an empty AddressList is retried.
                    needSecondTry = false;
                }
            }

            // no second try needed, i.e., the core .net implementation gave a result
            if (!needSecondTry)
            {
                async.HostEntry = endResult;
                async.SetComplete();
                return;
            }


            // IPv6 addresses get no native retry. Handle is still null from above, so the
            // operation completes with HostEntry null.
            if (ip != null)
            {
                if (ip.AddressFamily != AddressFamily.InterNetworkV6)
                {
                    // start the async query via custom DNS helper for ipv4
                    async.Handle = DnsHelper.BeginGetIPv4HostEntry(ip, null, null);
                }
            }
            else
            {
                // start the async query via custom DNS helper for ipv4
                async.Handle = DnsHelper.BeginGetIPv4HostEntry(host, null, null);
            }

            // Null here only for the IPv6 case above, because both DnsHelper begin methods always
            // return a result object.
            if (async.Handle == null)
            {
                async.SetComplete();
                return;
            }
            
            // The query has already been queued on the thread pool. Cancelling only stops this
            // thread from waiting on it.
            if (async.IsCancelled)
            {
                return;
            }
            
            // waits for completion
            async.HostEntry = DnsHelper.EndGetIPv4HostEntry(async.Handle);


            // signal we are done
            async.SetComplete();
        }

        /// <summary>
        /// Wrapper for the core .net DNS resolution. This starts the async DNS resolution process. In .net, this does not return ipv4 addresses.
        /// Resolution will be performed in a separate thread.
        /// </summary>
        /// <param name="ip">IP Address to resolve to host name. Cannot be null.</param>
        /// <param name="callback">Callback function to call once the resolution is complete. Can be null.</param>
        /// <param name="asyncState">Optional parameter. Client context to hold and return when the async operation is finished. Can be null.</param>
        public static IAsyncResult BeginGetHostEntry(IPAddress ip, AsyncCallback callback, object asyncState)
        {
            // IPv6 is accepted here, but only the core .net lookup is tried for it.
            if (ip == null)
            {
                throw new ArgumentNullException("ip");
            }

            // create async context
            DnsAsync async = new DnsAsync(ip, callback, asyncState);
            
            // the core .net library returns -1 on unsuccessful query. That is why we are performing the query in a separate
            // thread. On such error, the core .net returns a network exception rather than handling the error.
            new Thread(new ParameterizedThreadStart(DoDnsQuery)) { IsBackground = true }.Start(async);
            return async;
        }


        /// <summary>
        /// Wrapper for the core .net DNS resolution. This starts the async DNS resolution process. Resolution will be performed in a separate thread.
        /// </summary>
        /// <param name="hostnameOrIp">Hostname or IP address to resolve. Cannot be null.</param>
        /// <param name="callback">Callback function to call once the resolution is complete. Can be null.</param>
        /// <param name="asyncState">Optional parameter. Client context to hold and return when the async operation is finished. Can be null.</param>
        /// <returns>An opaque handle that sends to EndGetHostEntry to complete the operation. In our case, this also represents the asynchronous operation.</returns>
        public static IAsyncResult BeginGetHostEntry(string hostnameOrIp, AsyncCallback callback, object asyncState)
        {
            // An empty string is rejected with ArgumentNullException as well.
            if (string.IsNullOrEmpty(hostnameOrIp))
            {
                throw new ArgumentNullException("hostnameOrIp");
            }

            // create async context
            DnsAsync async = new DnsAsync(hostnameOrIp, callback, asyncState);
            
            // the core .net library returns -1 on unsuccessful query. That is why we are performing the query in a separate
            // thread. On such error, the core .net returns a network exception rather than handling the error.
            new Thread(new ParameterizedThreadStart(DoDnsQuery)) { IsBackground = true }.Start(async);

            return async;
        }

        /// <summary>
        /// Wrapper for the core .net DNS resolution. This ends the async DNS resolution process and returns the host entry
        /// </summary>
        /// <param name="handle">An opaque handle that is returned on BeginGetHostEntry call.</param>
        /// <returns>An IPHostEntry result</returns>
        public static IPHostEntry EndGetHostEntry(IAsyncResult handle)
        {
            DnsAsync async = handle as DnsAsync;

            if (async == null)
            {
                throw new ArgumentException("handle is null or nor a DnsAsync object");
            }

            // This blocks until SetComplete or Cancel. After a cancel it returns at once and
            // yields null.
            async.AsyncWaitHandle.WaitOne();

            if (async.IsCancelled)
            {
                return null;
            }

            // Null when both lookups failed.
            return async.HostEntry;
        }

        /// <summary>
        /// Wrapper for the core .net DNS resolution. This cancels the asynchronous query. After this function is called, it does not guarantee that 
        /// the thread performing the query will stop immediately. However, it is guaranteed that the client will not fire the callback once the 
        /// operation is canceled.
        /// </summary>
        /// <param name="handle">An opaque handle that is returned on BeginGetHostEntry call.</param>
        public static void CancelGetHostEntry(IAsyncResult handle)
        {
            DnsAsync async = handle as DnsAsync;

            if (async == null)
            {
                throw new ArgumentException("handle is null or nor a DnsAsync object");
            }

            // The event is set here as well, so a thread blocked in EndGetHostEntry wakes and
            // returns null.
            async.Cancel();
        }

        /// <summary>
        /// A wrapper class used internally by DNS Helper to track the completion of an async operation
        /// </summary>
        private class DnsAsync : IAsyncResult
        {
            #region Private Members

            /// <summary>
            /// Target of the DNS request. Can be either IPAddress or a string. Cannot be null.
            /// </summary>
            private object _target;

            private object _asyncState;

            /// <summary>
            /// The internal handle from the begin async function
            /// </summary>
            private IAsyncResult _handle;

            /// <summary>
            /// set to true to retry using the custom DNS helper. Done because the standard .net DNS implementation does not return 
            /// the ipv4 addresses correctly.
            /// </summary>
            private bool _secondTry;

            private IPHostEntry _hostEntry;

            /// <summary>
            /// True when the operation is already cancelled or about to be cancelled.
            /// </summary>
            private volatile bool _cancelled;

            /// <summary>
            /// A callback function to call once an async DNS host entry has been completed.
            /// </summary>
            private AsyncCallback _callback;

            #endregion Private Members

            #region Public Properties

            /// <summary>
            /// Target of the DNS request. Can be either IPAddress or a string. Cannot be null.
            /// </summary>
            public object Target
            {
                get
                {
                    return _target;
                }
                set
                {
                    _target = value;
                }
            }
            #endregion Public Properties

            #region Internal Methods

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="target">target. See notes about the target type.</param>
            /// <param name="callback">an optional call back function</param>
            /// <param name="asyncState">optional parameter to return back to the callback function</param>
            internal DnsAsync(object target, AsyncCallback callback, object asyncState)
            {
                this._target = target;
                this._asyncState = asyncState;
                this._callback = callback;
            }


            /// <summary>
            /// Property of a handle to the native DNS request
            /// </summary>
            internal IAsyncResult Handle
            {
                get
                {
                    return this._handle;
                }
                set
                {
                    this._handle = value;
                }
            }

            /// <summary>
            /// Property of the host entry
            /// </summary>
            internal IPHostEntry HostEntry 
            {
                get
                {
                    return this._hostEntry;
                }
                set
                {
                    this._hostEntry = value;
                }
            }

            /// <summary>
            /// True if need to 2nd try the operation using the custom DNS helper
            /// </summary>
            internal bool SecondTry
            {
                get
                {
                    return this._secondTry;
                }
                set
                {
                    this._secondTry = value;
                }
            }

            internal AsyncCallback Callback
            {
                get
                {
                    return _callback;
                }
            }

            internal bool IsCancelled
            {
                get
                {
                    return this._cancelled;
                }
            }

            internal void Cancel()
            {
                this._cancelled = true;
                // The cancelled flag is set before the event, so a waiter woken by the event
                // already sees IsCancelled true.
                this._completeEvent.Set();
            }

            #endregion Internal Methods

            #region IAsyncResult Members

            /// <summary>
            /// Client context
            /// </summary>
            public object AsyncState
            {
                get
                {
                    return this._asyncState;
                }
            }

            /// <summary>
            /// Handle for the wait
            /// </summary>
            public WaitHandle AsyncWaitHandle
            {
                get
                {
                    return this._completeEvent;
                }
            }

            /// <summary>
            /// The host name resolution never completes synchronously, it always runs on a separate thread.
            /// Therefore, we always return false
            /// </summary>
            public bool CompletedSynchronously
            {
                get
                {
                    return false;
                }
            }


            /// <summary>
            /// True of the async operation is complete
            /// </summary>
            public bool IsCompleted
            {
                get
                {
                    // This polls the event without blocking. It is true after a cancel as well as
                    // after a normal finish.
                    return this._completeEvent.WaitOne(0, false);
                }
            }

            #endregion IAsyncResult Members

            private ManualResetEvent _completeEvent = new ManualResetEvent(false);

            
            internal void SetComplete()
            {
                // The event is set before the callback runs, so a callback that calls
                // EndGetHostEntry returns without blocking.
                this._completeEvent.Set();


                if (this._callback != null && !this._cancelled)
                {
                    _callback.Invoke(this);
                }
            }
        }

    }

    /// <summary>
    /// A hostname resolution helper that utilizes gethostbyname() and gethostbyaddr() functions in the native 
    /// ws2_32.dll that comes with the OS, rather than the core .NET hostname resolution helper functions such as
    /// Dns.GetHostEntry(). One advantage of using the ws2_32 dll functions 
    /// is that they return all forward and reverse name resolutions including IPv4 addresses that do not appear in any of the 
    /// IP lists returned by the core .net hostname resolution helper.
    /// </summary>
    public static class DnsHelper
    {
        /// <summary>
        /// The field order must match the native hostent. The IntPtr fields take 4 or 8 bytes
        /// depending on process bitness, and the shorts stay 2.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
        private struct hostent
        {
            public IntPtr h_name;
            public IntPtr h_aliases;
            public short h_addrtype;
            public short h_length;
            public IntPtr h_addr_list;
        }
        /// <summary>
        /// addr is passed by reference as the four raw IPv4 bytes, so len must be 4.
        /// </summary>
        [DllImport("ws2_32.dll", SetLastError = true)]
        internal static extern IntPtr gethostbyaddr([In]ref int addr, [In]int len, 
            [In]ProtocolFamily type);

        [DllImport("ws2_32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        internal static extern IntPtr gethostbyname([In]string host);


        [DllImport("ws2_32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        internal static extern SocketError getnameinfo([In]byte[] sa, [In]int salen, 
            [In, Out]StringBuilder host, [In]int hostlen, [In, Out]StringBuilder serv, 
            [In]int servlen, [In]int flags);


        /// <summary>
        /// Asynchronously retrieves the DNS information for the specified ipv4 address
        /// </summary>
        /// <param name="address">Address of the host to retrieve host information from</param>
        /// <param name="callback">Async Callback</param>
        /// <param name="asyncState">Caller objects</param>
        /// <returns>async handle</returns>
        public static IAsyncResult BeginGetIPv4HostEntry(IPAddress address, AsyncCallback callback, object asyncState)
        {
            DnsHelperAsyncResult res = new DnsHelperAsyncResult(address, callback, asyncState);
            // Runs StartDnsQuery on a thread-pool thread. EndGetIPv4HostEntry blocks until it has
            // finished.
            ThreadPool.QueueUserWorkItem(StartDnsQuery, res);
            return res;
        }

        /// <summary>
        /// Asynchronously retrieves the DNS information for the specified ipv4 address; without
        /// NetBIOS the core .NET DNS resolution is used.
        /// </summary>
        public static IAsyncResult BeginGetIPv4HostEntry(IPAddress address, AsyncCallback callback, object asyncState, bool useNetBios)
        {
            DnsHelperAsyncResult res = new DnsHelperAsyncResult(address, callback, asyncState) { UseNetBios = useNetBios };
            ThreadPool.QueueUserWorkItem(StartDnsQuery, res);
            return res;
        }

        /// <summary>
        /// Asynchronously retrieves the DNS information for the specified hostnameOrIP.
        /// </summary>
        /// <param name="hostnameOrIP">IP or Hostname address to retrieve host information from</param>
        /// <param name="callback">Async Callback</param>
        /// <param name="asyncState">Caller objects</param>
        /// <returns>async handle</returns>
        public static IAsyncResult BeginGetIPv4HostEntry(string hostnameOrIP, AsyncCallback callback, object asyncState)
        {
            DnsHelperAsyncResult res = new DnsHelperAsyncResult(hostnameOrIP, callback, asyncState);
            ThreadPool.QueueUserWorkItem(StartDnsQuery, res);
            return res;
        }

        /// <summary>
        /// Retrieves the ipv4 DNS information for a specific host.
        /// </summary>
        public static IPHostEntry EndGetIPv4HostEntry(IAsyncResult handle)
        {
            DnsHelperAsyncResult dnsres = handle as DnsHelperAsyncResult;
            if (dnsres == null)
            {
                throw new ArgumentException("handle is either null or not a DnsHelperAsyncResult");
            }
            dnsres.AsyncWaitHandle.WaitOne();
            return dnsres.IPHostEntry;
        }
        
        
        /// <summary>
        /// Worker function for threadpool call
        /// </summary>
        /// <param name="context">Must be a DnsHelperAsyncResult object</param>
        private static void StartDnsQuery(object context)
        {
            DnsHelperAsyncResult res = context as DnsHelperAsyncResult;
            if (res == null)
            {
                throw new ArgumentException("context is either null or not a DnsHelperAsyncResult");
            }
            // A non-empty string is used only when no IPAddress was given. If both are empty,
            // nothing is queried and the entry stays null.
            if ((res.Ip == null) && (!string.IsNullOrEmpty(res.IpOrHostname)))
            {
                try
                {
                    // Any exception is swallowed, so an unresolved name completes with IPHostEntry
                    // null.
                    res.IPHostEntry = GetIPv4HostEntry(res.IpOrHostname);
                }
                catch (Exception)
                {
                }

            }
            else if (res.Ip != null)
            {
                try
                {
                    res.IPHostEntry = GetIPv4HostEntry(res.Ip, res.UseNetBios);
                }
                catch (Exception)
                {
                }
            }
            // This runs on every path past the null check, so EndGetIPv4HostEntry does not wait
            // forever.
            res.SetComplete();
        }

        /// <summary>
        /// Get IPv4 HostEntry from underlying OS
        /// </summary>
        /// <param name="address">IP address for resolution</param>
        /// <returns>HostEntry</returns>
        public static IPHostEntry GetIPv4HostEntry(IPAddress address)
        {
            if (address == null)
            {
                throw new ArgumentNullException("address");
            }

            // gethostbyaddr is called here with a fixed 4-byte address, so only IPv4 is accepted.
            if (address.AddressFamily != AddressFamily.InterNetwork)
            {
                throw new ArgumentException("Please use Dns.GetHostEntry() for IPv6 addresses.");
            }
            
            if (address.Equals(IPAddress.Any))
            {
                throw new ArgumentException("address cannot be IPAddress.Any");
            }
            return(InternalGetHostByAddress(address));

        }

        /// <summary>
        /// Get IPv4 HostEntry; useNetBios takes the OS resolver above (which also asks NetBIOS),
        /// otherwise the core .NET DNS resolution.
        /// </summary>
        public static IPHostEntry GetIPv4HostEntry(IPAddress address, bool useNetBios)
        {
            return useNetBios ? GetIPv4HostEntry(address) : Dns.GetHostEntry(address);
        }

        /// <summary>
        /// Host name of the DNS reverse record of an address (IPv4 or IPv6).
        /// </summary>
        public static string ReverseLookup(IPAddress address)
        {
            return Dns.GetHostEntry(address).HostName;
        }

        public static async Task<string> ReverseLookupAsync(IPAddress address)
        {
            return (await Dns.GetHostEntryAsync(address).ConfigureAwait(false)).HostName;
        }

        /// <summary>
        /// Gets the Host Address for the HostName string
        /// </summary>
        /// <param name="hostNameOrAddress">Connect to host by name or IP</param>
        /// <returns>Host entry associated to this hostname</returns>
        public static IPHostEntry GetIPv4HostEntry(string hostNameOrAddress)
        {
            if (hostNameOrAddress == null)
            {
                throw new ArgumentNullException("hostNameOrAddress");
            }

            IPAddress address;
            IPHostEntry ipAddress;

            if (IPAddress.TryParse(hostNameOrAddress, out address))
            {
                if (address.Equals(IPAddress.Any) || (address.AddressFamily == AddressFamily.InterNetworkV6))
                {
                    throw new ArgumentException("Invalid IP Address");
                }
                // Dotted text is resolved in reverse, not looked up as a name.
                ipAddress = InternalGetHostByAddress(address);
            }
            else
            {
                ipAddress = InternalGetHostByName(hostNameOrAddress);
            }
            
            return ipAddress;
        }
        /// <summary>
        /// Returns the IP address information given a host name
        /// </summary>
        /// <param name="hostName">Host name of a machine</param>
        /// <returns>HostEntry</returns>
        // Basically this is the same as the native win32 gethostbyname implementation with a bit more
        // IPv6 friendliness and a bit less unicode friendliness.
        private static IPHostEntry InternalGetHostByName(string hostName)
        {
            IPHostEntry hostEntry = null;

            // A name of 127 characters or more throws before any native call.
            if (hostName.Length > 126)
            {   // Silly restriction, but its what the documentation for the methods
                throw new ArgumentOutOfRangeException("String too long");
            }
            // The default socket protocol type for the addressfamily is used, this should work in most cases
            Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.IP);
            IntPtr ptrToHostEnt = gethostbyname(hostName);

            if (ptrToHostEnt == IntPtr.Zero)
            {
                // The parameterless SocketException takes the last Win32 error. It must be built
                // straight after gethostbyname, before another call overwrites that error.
                SocketException socketException = new SocketException();
                IPAddress address;
                // If the text is itself an address, a failed lookup still returns an entry holding
                // just that address and its text as the name.
                if (!IPAddress.TryParse(hostName, out address))
                {
                    throw socketException;
                }
                else
                {
                    hostEntry = new IPHostEntry();
                    hostEntry.HostName = address.ToString();
                    hostEntry.Aliases = new String[0];
                    hostEntry.AddressList = new IPAddress[] { address };
                }
            }
            else
            {
                hostEntry = NativeToHostEntry(ptrToHostEnt);
            }
            return(hostEntry);
        }

        /// <summary>
        /// Returns the HostEntry given an IP address
        /// </summary>
        /// <param name="address">IP address and address family for resolution</param>
        /// <returns>HostEntry</returns>
        private static IPHostEntry InternalGetHostByAddress(IPAddress address)
        {
            if (address.AddressFamily == AddressFamily.InterNetworkV6)
            {
                throw new ArgumentException("Unsupported Protocol");
            }

            IPHostEntry hostEntry;
            int ip = (int)address.Address;
                    
            IntPtr ptrToHostEnt = gethostbyaddr(ref ip, Marshal.SizeOf(typeof(int)), ProtocolFamily.InterNetwork);

            if (ptrToHostEnt != IntPtr.Zero)
            {
                return NativeToHostEntry(ptrToHostEnt);
            }

            // When there is no reverse entry, the address text stands in as the host name and no
            // exception is thrown.
            hostEntry = new IPHostEntry();
            try
            {
                hostEntry.HostName = address.ToString();
                hostEntry.Aliases = new String[0];
                hostEntry.AddressList = new IPAddress[] { address };
            }
            catch
            {
                throw new SocketException();
            }
                
            return hostEntry;
        }

        /// <summary>
        /// Converts from an unmanaged structure to a managed structure
        /// </summary>
        /// <param name="nativePointer">Unmanaged pointer to hostent unmanaged structure</param>
        /// <returns>HostEntry with data from unmanaged structure</returns>
        private static IPHostEntry NativeToHostEntry(IntPtr nativePointer)
        {
            // The hostent belongs to Winsock and is overwritten by the next lookup on the same
            // thread, so everything is copied into managed objects here.
            hostent 	host		= (hostent)Marshal.PtrToStructure(nativePointer, typeof(hostent));
            IPHostEntry hostEntry	= new IPHostEntry(); 
			
            //fill in host name
            if (host.h_name != IntPtr.Zero)
            {
                // With a null h_name, HostName stays null.
                hostEntry.HostName = Marshal.PtrToStringAnsi(host.h_name);
            }

            //collect all the addresses into an arraylist
            ArrayList addrList		= new ArrayList();
            IntPtr currentArrayElement	= host.h_addr_list;
            // h_addr_list and h_aliases are arrays of pointers ending with a null entry. Each step
            // advances by one pointer width, IntPtr.Size.
            nativePointer	= Marshal.ReadIntPtr(currentArrayElement);
			
            while (nativePointer != IntPtr.Zero)
            {
                // Exactly 4 bytes are read per entry, so this assumes the IPv4 addresses that
                // gethostbyname returns.
                int newAddress = Marshal.ReadInt32(nativePointer);
                addrList.Add(new IPAddress(newAddress)); 
                currentArrayElement	= IntPtrHelper.Add(currentArrayElement, IntPtr.Size);
                nativePointer = Marshal.ReadIntPtr(currentArrayElement);
            }//while
            
			
            //send the list of addresses to the host entry
            hostEntry.AddressList = new IPAddress[addrList.Count];
            addrList.CopyTo(hostEntry.AddressList, 0);
            // The list is reused for the aliases and must be emptied first, or the addresses would
            // be copied into Aliases.
            addrList.Clear();
			
            // fill in aliases
            currentArrayElement = host.h_aliases;
            nativePointer	= Marshal.ReadIntPtr(currentArrayElement);
			
            while (nativePointer != IntPtr.Zero)
            {
                string addstr	= Marshal.PtrToStringAnsi(nativePointer);
                addrList.Add(addstr);
                currentArrayElement	= IntPtrHelper.Add(currentArrayElement, IntPtr.Size);
                nativePointer	= Marshal.ReadIntPtr(currentArrayElement);
            }//while
		
            //send the list of aliases to the host entry
            hostEntry.Aliases = new String[addrList.Count];	
            addrList.CopyTo(hostEntry.Aliases, 0);

            return(hostEntry);
        }



        private class DnsHelperAsyncResult : IAsyncResult
        {
            private IPAddress _ip;
            private IPHostEntry _he;
            private object _asyncState;
            private ManualResetEvent _completeEvent = new ManualResetEvent(false);
            private AsyncCallback _callback;
            private bool _completedAsync;
			private string _ipOrHostname = string.Empty;
            private bool _useNetBios = true;


			internal DnsHelperAsyncResult(string ipOrHostname, AsyncCallback callback, object asyncState)
            {
				this._ipOrHostname = ipOrHostname;
                this._callback = callback;
                this._asyncState = asyncState;
            }

			internal DnsHelperAsyncResult(IPAddress ip, AsyncCallback callback, object asyncState)
            {
                this._ip = ip;
                this._callback = callback;
                this._asyncState = asyncState;
            }

            internal void SetComplete()
            {
                _completeEvent.Set();
                if (_callback != null)
                {
                    _callback.Invoke(this);
                }
            }

            internal IPAddress Ip
            {
                get
                {
                    return _ip;
                }
                set
                {
                    this._ip = value;
                }
            }

            internal bool UseNetBios
            {
                get { return _useNetBios; }
                set { _useNetBios = value; }
            }

            internal string IpOrHostname
            {
                get { return _ipOrHostname; }
                set { _ipOrHostname = value; }
            }

            internal IPHostEntry IPHostEntry
            {
                get
                {
                    return _he;
                }
                set
                {
                    _he = value;
                }
            }


            #region IAsyncResult Members

            /// <summary>
            /// Client context
            /// </summary>
            public object AsyncState
            {
                get
                {
                    return this._asyncState;
                }
            }

            /// <summary>
            /// Handle for the wait
            /// </summary>
            public WaitHandle AsyncWaitHandle
            {
                get
                {
                    return this._completeEvent;
                }
            }

            /// <summary>
            /// _completedAsync is never assigned, so this always returns false.
            /// </summary>
            public bool CompletedSynchronously
            {
                get
                {
                    return this._completedAsync;
                }
            }

            /// <summary>
            /// True of the async operation is complete
            /// </summary>
            public bool IsCompleted
            {
                get
                {
                    return this._completeEvent.WaitOne(0, false);
                }
            }

            #endregion IAsyncResult Members
        }
    }

    internal static class IntPtrHelper
    {
        // required implementation wrapping the operator for .net 2.0
        internal static IntPtr Add(IntPtr a, int b)
        {
            // The addition is done in 64 bits. In a 32-bit process the IntPtr constructor throws
            // OverflowException if the sum does not fit.
            return new IntPtr(((IntPtr)a).ToInt64() + b);
        }
    }
}
