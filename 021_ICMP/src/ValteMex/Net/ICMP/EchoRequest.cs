using System;
using System.Threading;
using System.Net;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Text;

namespace ValteMex.Net.ICMP
{
    /// <summary>
    /// Thread-safe structure for specifying parameters for ICMP echo requests.
    /// </summary>
    public sealed class EchoRequest
    {
        /// <summary>
        /// Built once per process from the assembly version, and shared by every instance until a
        /// payload is set.
        /// </summary>
        private static readonly Byte[] DefaultDataBytes;

        static EchoRequest()
        {
            DefaultDataBytes = GetDefaultDataString();
        }

        private ReaderWriterLock _lock;

        // Which fields have ever been set since this instance has been constructed.
        private EchoRequestField _changedFields;

        // Which fields are flagged as 'default value'
        private EchoRequestField _useDefaultsFields;

        // Individual field values
        private Byte[] _payload = EchoRequest.DefaultDataBytes;
        /// <summary>
        /// Defaults: 2000 ms timeout, type of service 8, time to live 128.
        /// </summary>
        private Int32 _timeout = 2000;
        private Byte _tos = 8;
        private Byte _ttl = 128;
        private SourceRouteList _routes;
        private IPAddress _sourceAddr;
        
        /// <summary>
        /// Initializes a new instance of EchoRequest 
        ///.</summary>
        public EchoRequest()
        {
            // The route list calls back into this instance on every change, so route edits mark
            // SourceRoutes as changed and are checked against the source address.
            _routes = new SourceRouteList(new SourceRouteListChanged(SourceRouteChangeHandler));
            _payload = DefaultDataBytes;
            
            _lock = new ReaderWriterLock();
        }

        /// <summary>
        /// Gets the source route list for the ICMP echo request.
        /// </summary>
        public SourceRouteList SourceRoutes
        {
            get
            {
                return _routes;
            }
        }

        /// <summary>
        /// Gets or sets the payload of the ICMP echo request..
        /// </summary>
        public Byte[] Payload
        {
            get
            {
                _lock.AcquireReaderLock(System.Threading.Timeout.Infinite);
                try
                {
                    return _payload;
                }
                finally
                {
                    _lock.ReleaseLock();
                }
            }
            set
            {
                _lock.AcquireWriterLock(System.Threading.Timeout.Infinite);
                try
                {
                    _payload = value;
                    _changedFields |= EchoRequestField.Payload;
                }
                finally
                {
                    _lock.ReleaseLock();
                }
            }
        }

        /// <summary>
        /// Gets or sets the timeout of the ICMP echo request in milliseconds.
        /// </summary>
        public Int32 Timeout
        {
            get
            {
                _lock.AcquireReaderLock(System.Threading.Timeout.Infinite);
                try
                {
                    return _timeout;
                }
                finally
                {
                    _lock.ReleaseLock();
                }
            }
            set
            {
                // This setter takes the reader lock, not the writer lock, so it does not exclude
                // concurrent readers or other reader-lock holders.
                _lock.AcquireReaderLock(System.Threading.Timeout.Infinite);
                try
                {
                    _timeout = value;
                    _changedFields |= EchoRequestField.Timeout;
                }
                finally
                {
                    _lock.ReleaseLock();
                }
            }
        }

        /// <summary>
        /// Gets or sets the type-of-service for the ICMP echo request.
        /// </summary>
        /// <remarks>
        /// <para>Type of service is specified as a single byte where each bit
        /// indicates some aspect of how the packet should be handled by all
        /// routers along the path... Any bit higher than bit 7 is ignored.
        /// </para>
        /// <para>The bits can be considered as follows:</para>
        /// <list type="table">
        /// <listheader><term>Value</term>     <description>Meaning</description></listheader>
        /// <item><term>1</term> <description>Minimum monetary cost (a.k.a. economy)</description></item>
        /// <item><term>2</term> <description>Maximum reliability</description></item>
        /// <item><term>4</term> <description>Maximum throughput</description></item>
        /// <item><term>8</term> <description>Minimum latency (a.k.a. low delay, expedited)</description></item>
        /// <item><term>16</term> <description>Reserved for future use</description></item>
        /// <item><term>64</term> <description>Reserved for future use</description></item>
        /// <item><term>128</term> <description>Reserved for future use</description></item>
        /// </list>
        /// <para>RFC791, while never explicitly stating so, practically assumes that no more 
        /// than one of bits 0-3 will be used in any given type-of-service byte.
        /// At any rate, any two or more combinations of bits 0-3 are generally not
        /// considered valid for actual use.
        /// </para>
        /// </remarks>
        public Byte ToS
        {
            get
            {
                _lock.AcquireReaderLock(System.Threading.Timeout.Infinite);
                try
                {
                    return _tos;
                }
                finally
                {
                    _lock.ReleaseLock();
                }
            }
            set
            {
                _lock.AcquireWriterLock(System.Threading.Timeout.Infinite);
                try
                {
                    _tos = value;
                    _changedFields |= EchoRequestField.ToS;
                }
                finally
                {
                    _lock.ReleaseLock();
                }
            }
        }

        /// <summary>
        /// Gets or sets the Time-To-Live for the echo request packets.
        /// </summary>
        public Byte TTL
        {
            get
            {
                _lock.AcquireReaderLock(System.Threading.Timeout.Infinite);
                try
                {
                    return _ttl;
                }
                finally
                {
                    _lock.ReleaseLock();
                }
            }
            set
            {
                _lock.AcquireWriterLock(System.Threading.Timeout.Infinite);
                try
                {
                    _ttl = value;
                    _changedFields |= EchoRequestField.TTL;
                }
                finally
                {
                    _lock.ReleaseLock();
                }
            }
        }

        /// <summary>
        /// Gets or sets the source address for ICMPv6 requests. May not be specified
        /// for ICMPv4 requests.
        /// </summary>
        public IPAddress SourceAddressV6
        {
            get
            {
                _lock.AcquireReaderLock(System.Threading.Timeout.Infinite);
                try
                {
                    return _sourceAddr;
                }
                finally
                {
                    _lock.ReleaseLock();
                }
            }
            set
            {
                _lock.AcquireWriterLock(System.Threading.Timeout.Infinite);
                try
                {
                    // Throws before the field is assigned, so a rejected address leaves the
                    // previous value and the changed flag untouched.
                    CheckSourceAddr(value);
                    _sourceAddr = value;
                    _changedFields |= EchoRequestField.SourceAddressV6;
                }
                finally
                {
                    _lock.ReleaseLock();
                }
            }            
        }

        /// <summary>
        /// Indicates to the instance that a given ICMP Echo Request parameter should
        /// take on its default value, even if the owning EchoRequest instance has
        /// a discrete value for that parameter.
        /// </summary>
        /// <param name="field">field to flag</param>
        public void SetUseDefault(EchoRequestField field)
        {
            _lock.AcquireWriterLock(System.Threading.Timeout.Infinite);
            try
            {
                // Flags are only ever added here; nothing shown clears a use-default flag once
                // set.
                _useDefaultsFields |= field;
            }
            finally
            {
                _lock.ReleaseLock();
            }
        }

        /// <summary>
        /// Indicates to the instance that a given ICMP Echo Request parameter should
        /// take on its discrete value for certain, even if the corresponding value
        /// is the same as the default value.
        /// </summary>
        /// <param name="field">field to flag</param>
        public void SetUnchanged(EchoRequestField field)
        {
            _lock.AcquireWriterLock(System.Threading.Timeout.Infinite);
            try
            {
                // Clearing the changed flag makes MergeWithDefaults take the value from the
                // defaults instance instead of this one.
                _changedFields &= ~field;
            }
            finally
            {
                _lock.ReleaseLock();
            }
        }

        /// <summary>
        /// Initialize the DefaultDataBytes
        /// </summary>
        private static Byte[] GetDefaultDataString()
        {
            Assembly a = Assembly.GetAssembly(typeof(EchoRequest));
            // The ASCII text of this string plus the assembly version becomes the default echo
            // payload.
            String s = "ValteMex.Net ICMP V"
                + a.GetName(false).Version;
            // Characters outside ASCII are replaced during the conversion, so the byte count
            // equals the character count.
            return Encoding.Convert(Encoding.Unicode, Encoding.ASCII, Encoding.Unicode.GetBytes(s));
        }

        /// <summary>
        /// Gets a bit field that indicates which parameters have been set to something
        /// by the client at least once.
        /// </summary>
        internal EchoRequestField ChangedFields
        {
            get
            {
                return _changedFields;
            }
        }

        /// <summary>
        /// Gets a bit field that indicates which parameters should always
        /// take their default values at the time thay are pushed to the kernel.
        /// </summary>
        internal EchoRequestField UseDefaultFields
        {
            get
            {
                return _useDefaultsFields;
            }
        }

        /// <summary>
        /// Converts the current non-option fields as an
        /// IP_OPTION_INFORMATION struct.
        /// </summary>
        /// <remarks>
        /// <para>IP_OPTION_INFORMATION structures can be constructed from
        /// ICMP 'ICMP_OPTION_INFORMATION' structures.  This member accesses structure fields 
        /// defined as follows in C/C++:</para>
        /// <code>
        /// typedef struct ip_option_information {
        ///     unsigned char Ttl;
        ///     unsigned char Tos;
        ///     unsigned char Flags;
        ///     unsigned char OptionsSize;
        ///     unsigned char *OptionsData;
        /// } IP_OPTION_INFORMATION, *PIP_OPTION_INFORMATION;
        /// </code>
        /// <para>The Pack=1 directive in this assemblies corresponding structures 
        /// is necessary so that the OptionsData is stored properly in byte-by-byte form.
        /// </para>
        /// </remarks>
        internal Byte[] ToByteArray(IntPtr optionsBuffer, Byte optionsBufferLength)
        {
            _lock.AcquireReaderLock(System.Threading.Timeout.Infinite);
            try
            {
                // TTL, ToS, flags (0), options length, then the pointer; on 64-bit processes the
                // pointer is aligned to 8 bytes, as in IP_OPTION_INFORMATION.
                Byte[] bytes = new Byte[IntPtr.Size == 8 ? 16 : 8];
                using (MemoryStream dest = new MemoryStream(bytes))
                {
                    using (BinaryWriter destWriter = new BinaryWriter(dest))
                    {
                        // Reads through the public properties, which take the reader lock again
                        // while it is already held; ReaderWriterLock allows this nested reader
                        // acquisition.
                        destWriter.Write(TTL);
                        destWriter.Write(ToS);
                        destWriter.Write((Byte)0);
                        destWriter.Write(optionsBufferLength);
                        // The pointer is written at the process's native pointer width.
                        if (IntPtr.Size == 8)
                        {
                            destWriter.Write((Int32)0);
                            destWriter.Write(optionsBuffer.ToInt64());
                        }
                        else
                        {
                            destWriter.Write(optionsBuffer.ToInt32());
                        }
                    }
                }
                return bytes;
            }
            finally
            {
                _lock.ReleaseLock();
            }
        }
            
        // Make a new copy of the EchoRequest members with unchanged fields set to their
        // default values.
        internal EchoRequest MergeWithDefaults(EchoRequest defaults)
        {
            // Both locks are held for the whole merge so the request and defaults are read as one
            // consistent snapshot.
            _lock.AcquireReaderLock(System.Threading.Timeout.Infinite);
            defaults._lock.AcquireReaderLock(System.Threading.Timeout.Infinite);
            try
            {
                // A field flagged use-default is skipped entirely, so it keeps this fresh
                // instance's built-in value rather than the value from the defaults object.
                EchoRequest merged = new EchoRequest();

                // Fill in default fields
                //
                if (!UseDefault(EchoRequestField.Payload))
                {
                    // A field the client changed wins; otherwise the value comes from the defaults
                    // instance. Example: client sets only TTL 64, defaults have timeout 500 —
                    // merged gets TTL 64 and timeout 500.
                    if (HasChanged(EchoRequestField.Payload)) 
                    {
                        // The payload array is copied, so later edits to either source do not
                        // reach the merged request.
                        CopyPayload(this, merged);
                    }
                    else
                    {
                        CopyPayload(defaults, merged);
                    }
                }

                if (!UseDefault(EchoRequestField.SourceRoutes))
                {
                    if (HasChanged(EchoRequestField.SourceRoutes)) 
                    {
                        CopyRoutes(this, merged);
                    }
                    else
                    {
                        CopyRoutes(defaults, merged);
                    }
                }

                if (!UseDefault(EchoRequestField.Timeout))
                {
                    if (HasChanged(EchoRequestField.Timeout)) 
                    {
                        merged._timeout = this._timeout;
                    }
                    else
                    {
                        merged._timeout = defaults._timeout;
                    }
                }

                if (!UseDefault(EchoRequestField.ToS))
                {
                    if (HasChanged(EchoRequestField.ToS)) 
                    {
                        merged._tos = this._tos;
                    }
                    else
                    {
                        merged._tos = defaults._tos;
                    }
                }

                if (!UseDefault(EchoRequestField.TTL))
                {
                    if (HasChanged(EchoRequestField.TTL)) 
                    {
                        merged._ttl = this._ttl;
                    }
                    else
                    {
                        merged._ttl = defaults._ttl;
                    }
                }

                if (!UseDefault(EchoRequestField.SourceAddressV6))
                {
                    if (HasChanged(EchoRequestField.SourceAddressV6)) 
                    {
                        merged._sourceAddr = this._sourceAddr;
                    }
                    else
                    {
                        merged._sourceAddr = defaults._sourceAddr;
                    }
                }
                return merged;
            }
            finally
            {
                _lock.ReleaseLock();
                // Releases in the same order as acquired; either order is valid since these are
                // reader locks.
                defaults._lock.ReleaseLock();
            }
        }

        private Boolean UseDefault(EchoRequestField field)
        {
            // True only when every bit in field is set, so a combined mask needs all of its flags.
            return ((field & UseDefaultFields) == field);
        }
        
        private Boolean HasChanged(EchoRequestField field)
        {
            return ((field & ChangedFields) == field);
        }

        private static void CopyPayload(EchoRequest source, EchoRequest dest)
        {
            if (source._payload != null)
            {
                Byte[] bytes = new Byte[source._payload.Length];
                source._payload.CopyTo(bytes, 0);
                dest._payload = bytes;
            }
            else
            {
                dest._payload = null;
            }
        }

        private static void CopyRoutes(EchoRequest source, EchoRequest dest)
        {
            // Adding routes fires the change handler, which marks SourceRoutes as changed; the
            // prior state is remembered so copying does not by itself count as a client change.
            Boolean hadChanged = dest.HasChanged(EchoRequestField.SourceRoutes);
            foreach (IPAddress i in source._routes)
            {
                dest._routes.Add(i);
            }
            if (!hadChanged)
            {
                dest.SetUnchanged(EchoRequestField.SourceRoutes);
            }
        }

        /// <summary>
        /// Runs after each route list change; an exception here propagates to whoever modified the
        /// list.
        /// </summary>
        private void SourceRouteChangeHandler()
        {
            // Make sure we're not mixing IPv6 and Ipv4 source routes
            if (_routes.Count > 0) 
            {
                // The first route decides the family; every later route and any source address
                // must match it.
                AddressFamily routeFamily1 = _routes[0].AddressFamily;
                switch (routeFamily1)
                {
                    case AddressFamily.InterNetwork:
                    case AddressFamily.InterNetworkV6:
                        foreach (IPAddress i in _routes)
                        {
                            if (i.AddressFamily != routeFamily1) 
                            {
                                // Mixing IPv4 and IPv6 routes is rejected.
                                throw new ArgumentOutOfRangeException("Cannot mix IPv4 and IPv6 addresses in source route list.");
                            }
                        }
                        // Only a non-null source address is compared, and any set source address
                        // is IPv6 by CheckSourceAddr.
                        if (_sourceAddr != null && _sourceAddr.AddressFamily != routeFamily1)
                        {
                            throw new ArgumentOutOfRangeException("Cannot specify IPv4 source routes when an IPv6 source address is specified.");
                        }
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("ValteMex.Net.ICMP control only handles IPv4 and IPv6 addresses.");
                }
            }

            _lock.AcquireWriterLock(System.Threading.Timeout.Infinite);
            try
            {
                _changedFields |= EchoRequestField.SourceRoutes;
            }
            finally
            {
                _lock.ReleaseLock();
            }
        }

        private void CheckSourceAddr(IPAddress addr)
        {
            // Null clears the source address and is always accepted.
            if (addr == null)
            {
                return;
            }

            if (addr.AddressFamily != AddressFamily.InterNetworkV6) 
            {
                throw new ArgumentOutOfRangeException("Source address must be IPv6.");
            }

            // After the IPv6 check above, this only fails when the existing routes are IPv4.
            if (_routes.Count > 0 && addr.AddressFamily != _routes[0].AddressFamily)
            {
                throw new ArgumentOutOfRangeException("Cannot specify an IPv6 source address when IPv4 source routes are specified.");
            }
        }
    }
}
