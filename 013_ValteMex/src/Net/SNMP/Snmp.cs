using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Security.Cryptography;
using System.Timers;
using System.Collections;

namespace ValteMex.Net.SNMP
{
    #region Support Classes

    // this timeout class is used internally
    /// <summary>
    /// Timeout data class
    /// </summary>
    internal class RequestTimeoutData
    {
        public uint ID;
        public DateTime EndTime;
    }
    
    /// <summary>
    /// Helper class that is not used anymore but supplied
    /// for API compatibility.
    /// </summary>
    public class SNMPReply
    {
        /// <summary>
        /// Delegate used when Async=true
        /// Called in the following scenario:
        /// Request is made with Async set to true and delegate set to be
        /// called in SNMPRequestBase class. After the request has completed
        /// (successfuly or not), delegate is called with an SNMPResponse object
        /// containing the returned data.
        /// </summary>
        public delegate void ReplyDelegate(SNMPResponse response);
    }

    // for backwards compatibility only 
    /// <summary>
    /// Backwards compatibility class
    /// </summary>
    internal class CResponse
    {
        public CResponse()
        {
            // Stamped in UTC at creation, so the stamp records when the response object was built.
            TimeStamp = DateTime.UtcNow;
        }

        public bool IsTimeout;
        public uint RequestID;
        public ByteBuffer data;
        public DateTime TimeStamp;
    }
    #endregion


    #region Request

    /// <summary>
    /// SNMP request settings. This class defines and SNMP request including
    /// version, data and target. After an SNMP request is used, use the SourcePort
    /// and RequestID properties to determine what were the actual settings for
    /// sending port and request ID used.
    /// </summary>
    public class SNMPRequestBase
    {
        /// <summary>
        /// Base internal request type used
        /// </summary>
        internal Request request;
        /// <summary>
        /// Internal list of OIDs.
        /// Only request OIDs are stored in this COIDs.
        /// For response OIDs use SNMPResponse type
        /// </summary>
        protected COIDs oids;
        /// <summary>
        /// V3 session handle
        /// </summary>
        protected CV3SessionHandle sessionHandle;

        /// <summary>
        /// Create SNMPRequest instance
        /// </summary>
        public SNMPRequestBase()
        {
            request = new Request();
            oids = new COIDs();
            // The collection stores its OIDs directly in this request's PDU variable bindings, so
            // both must share the same request.
            oids.SetInnerRequest(request);
        }
        /// <summary>
        /// Create SNMPRequest instance from a given SNMPRequest instance
        /// </summary>
        public SNMPRequestBase(SNMPRequestBase requestBase)
        {
            if ((requestBase != null) && (requestBase.request != null))
            {
                // Only the inner request is copied; the OID collection is new and bound to the
                // copy, and the session handle wrapper is not carried over.
                request = new Request(requestBase.request);
            }
            else request = new Request();
            oids = new COIDs();
            oids.SetInnerRequest(request);
        }

        private void checkAll()
        {
            checkRequest();
        }
        private void checkRequest()
        {
            if (request == null) throw new InvalidOperationException();
        }

        /// <summary>
        /// TimeStamp of when the request was sent. Time is stored in UTC format.
        /// </summary>
        public System.DateTime TimeStamp
        {
            get
            {
                checkAll();
                lock (this)
                {
                    return request.TimeStamp;
                }
            }
        }

        /// <summary>
        /// Version 3 session handle used when this request was sent
        /// </summary>
        public CV3SessionHandle SessionHandle
        {
            get
            {
                checkAll();
                lock (this)
                {
                    if (sessionHandle == null)
                    {
                        sessionHandle = new CV3SessionHandle();
                    }

                    // set to new V3 session handle
                    sessionHandle.SetInternalSession(request.Session);

                    // return session handle
                    return sessionHandle;
                }
            }
            set
            {
                checkAll();
                lock (this)
                {
                    // A null value is ignored and the existing session is kept.
                    if (value != null) request.Session = value.GetInternalSession();
                }
            }
        }

        /// <summary>
        /// IP address to send the SNMP agent request to 
        /// </summary>
        public string IPAddress
        {
            get
            {
                checkAll();
                lock (this)
                {
                    // Throws NullReferenceException if no address has been set.
                    return request.IP.ToString();
                }
            }
            set
            {
                checkAll();
                lock (this)
                {
                    // Throws FormatException for text that is not an IP address and
                    // ArgumentNullException for null; the stored address is unchanged in both
                    // cases.
                    request.IP = System.Net.IPAddress.Parse(value);
                }
            }
        }

        /// <summary>
        /// IP address to send the SNMP agent request to 
        /// </summary>
        public System.Net.IPAddress IP
        {
            get
            {
                checkAll();
                lock (this)
                {
                    return request.IP;
                }
            }
            set
            {
                checkAll();
                lock (this)
                {
                    request.IP = value;
                } 
            }
        }

        /// <summary>
        /// SNMP agent port number. Default is 161
        /// </summary>
        public int TargetPort
        {
            get
            {
                checkAll();
                int p = 0;
                lock (this)
                {
                    p = request.Port;
                }
                // An unset port reads back as the default rather than the sentinel value, so
                // callers never see the "not set" marker.
                if (p == RequestNotSets.Port) p = RequestDefaults.Port;
                return p;
            }
            set
            {
                checkAll();
                lock (this)
                {
                    // The cast truncates to 16 bits without a range check. Example: 65537 is
                    // stored as 1 and a negative value wraps around.
                    request.Port = (ushort)value;
                }
            }
        }

        /// <summary>
        /// Type of SNMP request - GET, GETNEXT, SET, GETBULK.
        /// Walks are performed by using GETNEXTs.
        /// </summary>
        public SNMPQueryType QueryType
        {
            get
            {
                checkAll();
                SNMPQueryType m = SNMPQueryType.NotSet;
                lock (this)
                {
                    m = request.AppReqType;
                }
                // An unset query type reads back as the default type, never as the NotSet marker.
                if (m == RequestNotSets.QueryType) m = RequestDefaults.QueryType;
                return m;
            }
            set
            {
                checkAll();
                lock (this)
                {
                    request.AppReqType = value;
                }
            }
        }

        /// <summary>
        /// SNMP request ID. Used for setting settings.
        /// </summary>
        public uint RequestID
        {
            get
            {
                checkAll();
                lock (this)
                {
                    return request.RequestID;
                }
            }
        }

        /// <summary>
        /// Maximum repetitions to use for GETBULK request.
        /// Default is 10.
        /// </summary>
        public int MaxReps
        {
            get
            {
                checkAll();
                int mr = 0;
                lock (this)
                {
                    mr = request.MaxReps;
                }
                if (mr == RequestNotSets.MaxReps) mr = RequestDefaults.MaxReps;
                return mr;
            }
            set
            {
                checkAll();
                lock (this)
                {
                    // Only the upper end is capped, at 255; values below that, including negative
                    // ones, are stored unchanged.
                    request.MaxReps = Math.Min(value, 0xff);
                }
            }
        }

        /// <summary>
        /// Non-repeater value for GETBULK request.
        /// Default is 0.
        /// </summary>
        public int NonRepeaters
        {
            get
            {
                checkAll();
                int nr = 0;
                lock (this)
                {
                    nr = request.NonRepeaters;
                }
                if (nr == RequestNotSets.NonRepeaters) nr = RequestDefaults.NonRepeaters;
                return nr;
            }
            set
            {
                checkAll();
                lock (this)
                { 
                    // Capped at 255 like MaxReps, with no lower bound.
                    request.NonRepeaters = Math.Min(value, 0xff);
                }
            }
        }


        /// <summary>
        /// SNMP error status. Ignored when set.
        /// </summary>
        public int SNMPErrorStatus
        {
            get
            {
                checkAll();
                lock (this)
                {
                    return (int)request.PDU.ErrorStatus.NumberValue;
                }
            }
            set
            {
                checkAll();
                lock (this)
                {
                    request.PDU.ErrorStatus.NumberValue = value;
                }
            }
        }

        /// <summary>
        /// SNMP error index. Ignored when set.
        /// </summary>
        public int SNMPErrorIndex
        {
            get
            {
                checkAll();
                lock (this)
                {
                    return (int)request.PDU.ErrorIndex.NumberValue;
                }
            }
            set
            {
                checkAll();
                lock (this)
                {
                    request.PDU.ErrorIndex.NumberValue = value;
                }
            }
        }

        /// <summary>
        /// Source port to use for communications.
        /// Default setting is 0 which lets the library select a random port for
        /// the request.
        /// </summary>
        public int SourcePort
        {
            get
            {
                checkAll();
                int p = 0;
                lock (this)
                {
                    p = request.SendingPort;
                }
                if (p == RequestNotSets.SendingPort) p = RequestDefaults.SendingPort;
                return p;
            }
            set
            {
                checkAll();
                lock (this)
                {
                    request.SendingPort = value;
                }
            }
        }

        /// <summary>
        /// This value is returned by the agent when reporting SNMPv3
        /// REPORT messages
        /// </summary>
        public string NodeID
        {
            get
            {
                checkAll();
                lock (this)
                {
                    return request.NodeId;
                }
            }
            set
            {
                checkAll();
                lock (this)
                {
                    request.NodeId = value;
                }
            }
        }


        /// <summary>
        /// Error description string associated with this request in
        /// case of a communication error.
        /// </summary>
        public string ErrorDescription
        {
            get
            {
                checkAll();
                lock (this)
                {
                    return request.ErrorDescription;
                }
            }
        }

        /// <summary>
        /// Communication error number set on communication error asociated
        /// with this request
        /// </summary>
        public uint ErrorNumber
        {
            get
            {
                checkAll();
                lock (this)
                {
                    return request.Error;
                }
            }
            set
            {
                checkAll();
                lock (this)
                {
                    request.Error = value;
                }
            }
        }

        /// <summary>
        /// Has walk completed?
        /// </summary>
        public bool WalkComplete
        {
            get
            {
                checkAll();
                lock (this)
                {
                    return request.WalkComplete;
                }
            }
        }

        /// <summary>
        /// Set to true if you wish to gracefuly cancel an existing walk.
        /// When set to true a walk will exit after processing the next OID in its
        /// internal queue.
        /// </summary>
        public bool CancelWalk
        {
            get
            {
                checkAll();
                lock (this)
                {
                    return request.WalkCancel;
                }
            }
            set
            {
                checkAll();
                lock (this)
                {
                    request.WalkCancel = value;
                }
            }
        }

        /// <summary>
        /// Trap target port for SNMP trap sends on port 161 or 162.
        /// Default is 162.
        /// </summary>
        public int TrapTargetPort
        {
            get
            {
                checkAll();
                lock (this)
                {                
                    // The stored value is returned only when it differs from the not-set marker;
                    // otherwise the default is returned after leaving the lock.
                    if (request.TrapTargetPort != RequestNotSets.TrapTargetPort) return request.TrapTargetPort;
                }
                return RequestDefaults.TrapTargetPort;
            }
            set
            {
                checkAll();
                lock (this)
                {
                    request.TrapTargetPort = value;
                }
            }
        }

        /// <summary>
        /// SNMP community string to use in SNMP request versions v1 and v2c.
        /// SNMP version 3 relies on username and password and not community.
        /// </summary>
        public string Community
        {
            get
            {
                checkAll();
                lock (this)
                {
                    return request.Community;
                }
            }
            set
            {
                checkAll();
                lock (this)
                {
                    request.Community = value;
                }
            }
        }

        /// <summary>
        /// Timeout to wait for a response from the SNMP agent.
        /// Default is 2 seconds.
        /// </summary>
        public TimeSpan Timeout
        {
            get
            {
                checkAll();
                int to = 0;
                lock (this)
                {
                    to = request.Timeout;
                    // Inside the lock so the value read and the sentinel test see the same stored
                    // timeout.
                    if (request.Timeout == RequestNotSets.Timeout) to = RequestDefaults.Timeout;
                }
                return TimeSpan.FromMilliseconds(to);
            }
            set
            {
                checkAll();
                lock (this)
                {
                    // Fractional milliseconds are dropped by the cast. Example: 1.5 ms is stored
                    // as 1.
                    request.Timeout = (int)value.TotalMilliseconds;
                }
            }
        }

        /// <summary>
        /// Number of times to retry in case of a communication problem
        /// (such as packet lost in transmit) when communicating with the SNMP
        /// agent.
        /// Default is 2. 
        /// </summary>
        public int Retries
        {
            get
            {
                checkAll();
                lock (this)
                {
                    // Returns the stored value only when it was explicitly set; otherwise the
                    // default is used.
                    if (request.Retries != RequestNotSets.Retries) return request.Retries;
                }
                return RequestDefaults.Retries;
            }
            set
            {
                checkAll();
                lock (this)
                {
                    request.Retries = value;
                }
            }
        }

        /// <summary>
        /// SNMP version to use for communications.
        /// Default is SNMP ver.1
        /// </summary>
        public int SNMPVersion
        {
            get
            {
                checkAll();
                int v = 0;
                lock (this)
                {
                    v = request.Version;
                }
                if (v == RequestNotSets.Version) v = RequestDefaults.Version;
                // map internal SNMP version to SNMP standard value
                if (v != 3) v++;
                return v;
            }
            set
            {
                checkAll();
                // Values outside 1..3 fall back to 2 (v2c) rather than throwing. Example: 0 or 7
                // become 2, which is then stored as 1.
                if ((value < 1) || (value > 3)) value = 2;
                // Reverse of the getter's mapping: 1 is stored as 0, 2 as 1, and 3 stays 3.
                if (value != 3) value--;
                lock (this)
                {
                    request.Version = value;
                }
            }
        }

        /// <summary>
        /// OIDs of this request. Setting this value replaces the current OIDs
        /// with copies of the given ones.
        /// </summary>
        public COIDs OIDs
        {
            get
            {
                checkAll();
                lock (this)
                {
                    // Rebinds the collection to the current request, since SetInnerRequest may
                    // have replaced it after the collection was made.
                    oids.SetInnerRequest(request);
                }
                return oids;
            }
            set
            {
                // Clears first and then copies the entries in, so assigning a collection to itself
                // leaves it empty. Unlike the other setters, this one performs no request check
                // and takes no lock.
                oids.Clear();
                foreach (COID o in value)
                {
                    oids.AddOID(o);
                }
            }
        }

        /// <summary>
        /// Context object to use for identification in asynchronous communications
        /// </summary>
        public object UserObject
        {
            get
            {
                checkAll();
                lock (this)
                {
                    return request.UserObject;
                }
            }
            set
            {
                checkAll();
                lock (this)
                {
                    request.UserObject = value;
                }
            }
        }

        /// <summary>
        /// Set callback interface to call when a call is finished.
        /// Usable with Async set to true.
        /// </summary>
        /// <param name="replyInterface">Callback interface name to use for reply</param>
        public void SetCallbackObject(ISNMPReply replyInterface)
        {
            checkAll();
            lock (this)
            {
                request.ReplyInterface = replyInterface;
            }
        }

        /// <summary>
        /// Set delegate to call when an Async call is finished
        /// </summary>
        /// <param name="replyDelegate">Delegate to call when Async is set to true</param>
        public void SetCallbackDelegate(SNMPReply.ReplyDelegate replyDelegate)
        {
            checkAll();
            lock (this)
            {
                request.ReplyDelegate = replyDelegate;
            }
        }
        internal SNMPReply.ReplyDelegate GetCallbackDelegate()
        {
            lock (this)
            {
            return request.ReplyDelegate;
            }
        }

        /// <summary>
        /// Create a copy of this SNMPRequest
        /// </summary>
        public SNMPRequestBase Clone()
        {
            // Goes through the copy constructor, so the copy gets its own request and OID
            // collection.
            return new SNMPRequestBase(this);
        }

        internal void SetInnerRequest(Request req)
        {
            lock (this)
            {
                // The OID collection is not rebound here; it picks up the new request the next
                // time the OIDs property is read.
                this.request = req;
            }
        }
    }

    #endregion

    #region OIDs

    /// <summary>
    /// Used to enumerate through a COIDs array
    /// </summary>
    public class OIDIndexer
    {
        /// <summary>
        /// Current OID
        /// </summary>
        public COID Current
        {
            get
            {
                // Locks on the collection, the same object its Add and Clear lock on.
                lock (oids)
                {
                    // The snapshot taken at creation is compared against the collection's change
                    // counter, so any Add or Clear after that makes the enumerator fail.
                    if (changeCount != oids.changeCount) throw new InvalidOperationException("OIDs have changed since last call");
                    // Before the first MoveNext the index is -1, so Current throws until MoveNext
                    // has returned true.
                    if ((index > -1) && (index < oids.Count))
                    {
                        return oids.Item(index);
                    }
                    else throw new IndexOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Reset indexer to start
        /// </summary>
        public void Reset()
        {
            lock (oids)
            {
                if (changeCount != oids.changeCount) throw new InvalidOperationException();
                index = -1;
            }
        }

        /// <summary>
        /// Move indexer to next position
        /// </summary>
        /// <returns>True if next position is valid and false if there are no more
        /// positions in the array</returns>
        public bool MoveNext()
        {
            lock (oids)
            {
                if (changeCount != oids.changeCount) throw new InvalidOperationException();
                index++;
            }
            // The bound is read outside the lock, so a concurrent change can make this result
            // stale; the next Current call will catch it.
            return index < oids.Count;
        }

        private int index;
        private COIDs oids;
        private int changeCount;

        /// <summary>
        /// Create an OIDIndexer
        /// </summary>
        internal OIDIndexer()
        {
            // This constructor leaves the collection null, so every member that locks on it throws
            // until a collection is supplied.
            index = -1;
        }
        /// <summary>
        /// Create an OIDIndexer from COIDs
        /// </summary>
        /// <param name="OIDs">OIDs to enumerate</param>
        internal OIDIndexer(COIDs OIDs)
        {
            index = -1;
            oids = OIDs;
            changeCount = OIDs.changeCount;
        }
    }

    /// <summary>
    /// Collection object which contains an array of COID objects.
    /// </summary>
    public class COIDs
    {
        internal int changeCount;

        /// <summary>
        /// Create COIDs instance
        /// </summary>
        public COIDs()
        {

        }

        /// <summary>
        /// Indexer to access OIDs in the array
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("OtherItemFunc")]
        public COID this[int index]
        {
            get
            {
                return Item(index);
            }
        }

        /// <summary>
        /// If no request is bound yet, one is created on first use, so a standalone collection
        /// still works.
        /// </summary>
        private Request request = null;
        private void checkRequest()
        {
            if (request == null) request = new Request();
        }

        /// <summary>
        /// Access OID in position
        /// </summary>
        /// <param name="index">Position</param>
        /// <returns>OID value</returns>
        public COID Item(int index)
        {
            COID o = null;
            checkRequest();
            // An out-of-range index returns null instead of throwing, except for a negative index,
            // which the list indexer rejects.
            if (index < request.PDU.VarBinds.Count)
            {
                lock (this)
                {
                    VarBind v = request.PDU.VarBinds[index];
                    // Each call returns a new wrapper around the stored binding, so two calls for
                    // the same index give different COID objects.
                    o = new COID();
                    o.SetInnerVarBind(v);
                }
            }
            return o;
        }

        /// <summary>
        /// Number of OIDs in the array
        /// </summary>
        public int Count
        {
            get
            {
                checkRequest();
                // Read without the lock, so the count can change right after it is returned.
                return request.PDU.VarBinds.Count;
            }
        }

        /// <summary>
        /// Add an OID
        /// </summary>
        /// <param name="OIDToAdd">OID instance to add</param>
        public void AddOID(COID OIDToAdd)
        {
            checkRequest();
            if (OIDToAdd == null) throw new ArgumentNullException("OIDToAdd");
            lock (this)
            {
                // Every change bumps this counter so existing enumerators detect it.
                changeCount++;
                // The COID's binding is added directly rather than copied, so later changes made
                // through that COID show up in this list.
                request.PDU.VarBinds.Add(OIDToAdd.VarBind);
            }
        }

        /// <summary>
        /// Clear OIDs in the array
        /// </summary>
        public void Clear()
        {
            checkRequest();
            lock (this)
            {
                changeCount++;
                request.PDU.VarBinds.Clear();
            }
        }

        /// <summary>
        /// Add a string OID to a list of current OIDs. Use QueryType Get, GetNext or
        /// GetBulk for not-set operations.
        /// </summary>
        /// <param name="OID">OID string to add</param>
        public void Add(string OID)
        {
            // An empty string value with Null type is the placeholder used for read requests.
            Add(OID, "", SNMPValueType.Null);
        }

        /// <summary>
        /// Add a string OID with a value of SNMP type Null.
        /// </summary>
        /// <param name="OID">OID string</param>
        /// <param name="value">Value associated with the OID</param>
        public void Add(string OID, string value)
        {
            Add(OID, value, SNMPValueType.Null);
        }

        /// <summary>
        /// Add a string OID with specific SNMP value type. Use QueryType Set request in
        /// the parent SNMPRequestBase object.
        /// </summary>
        /// <param name="OID">OID string</param>
        /// <param name="value">Value associated with the OID</param>
        /// <param name="valueType">Value type for the OID object</param>
        public void Add(string OID, string value, SNMPValueType valueType)
        {
            checkRequest();
            if (OID == null) throw new ArgumentNullException("OID");
            if (value == null) throw new ArgumentNullException("value");
            lock (this)
            {
                changeCount++;
                // Each entry pairs the OID encoded as an object identifier with the value in the
                // requested type.
                request.PDU.VarBinds.Add(new VarBind(
                    new TLV(OID, SNMPValueType.ObjectID),
                    new TLV(value, valueType)));
            }
        }

        /// <summary>
        /// Returns an OIDIndexer that can be used to enumerate
        /// the objects in the array
        /// </summary>
        public OIDIndexer GetEnumerator()
        {
            // Gives the foreach loops over COIDs an enumerator tied to this collection's current
            // change count.
            return new OIDIndexer(this);
        }

        internal void SetInnerRequest(Request request)
        {
            lock (this)
            {
                this.request = request;
            }
        }

    }

    #endregion


    #region Timeout Queue

    /// <summary>
    /// Internal class for storing request timeout data
    /// </summary>
    internal class TimeoutData : IDisposable
    {
        internal TimeoutData()
        {
        }

        internal TimeoutData(uint xid)
        {
            this.xid = xid;
        }

        ~TimeoutData()
        {
            // The finalizer passes false so it does not touch the timer, which may already have
            // been finalized.
            DoDispose(false);
        }

        public virtual void Dispose()
        {
            DoDispose(true);
            GC.SuppressFinalize(this);
        }

        private void DoDispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Only the timer is released here; the cancel event and the manager reference
                    // are left to their owners.
                    if (timer != null) timer.Dispose();
                }
            }
            // Set on every path, so a second Dispose or the finalizer does nothing further.
            disposed = true;
        }

        private void checkIfDisposed()
        {
            if (disposed) throw new ObjectDisposedException("TimeoutData");
        }

        internal uint xid;
        internal System.Threading.Timer timer = null;
        internal bool V3;
        internal SNMPManager control;
        internal DateTime endTime;
        internal ManualResetEvent cancelEvent;
        private bool disposed;
    }
    #endregion


}
