using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Diagnostics;
using ValteMex.Common.Utility;
using Microsoft.Win32;

namespace ValteMex.Net.SNMP
{
    /// <summary>
    /// Provides basic SNMP functionality.  This class must be disposed by the creating code
    /// or it can cause finalization issues.
    /// </summary>
    /// <remarks>
    /// The Query functionality is the core of this class.
    ///
    ///	The multiple classes instances/threads and waithandles (requiring syncronization) make this the most challenging class
    ///	to fully understand in the SNMP Module.  To ease understanding, thought of as one is a pair of instances and a thread
    /// In the simplest usage form of this class, the called instance (the this in some method) calls a method that alters state in an
    /// instance created with new.  The 2 instances are distinguished as such.  The connected thread is set in the SendRequest method namely
    /// when managerThread = new Thread(....   
    /// 
    /// In many cases, both instances are the same.  Which is important to know becase the members are locked with Monitor, and the instances
    /// are usually locked but when not the same, you can get a deadlock condition (if instances called interleaved with other thread functions)
    /// </remarks>
    public class SNMPManager : ISnmpManager, IDisposable
    {
        #region Fields
        /// <summary>
        /// Set only by Dispose; it wakes ManagerThread through slot 0 of its WaitAny array so the
        /// thread can leave its loop.
        /// </summary>
        private ManualResetEvent quitEvent;
        /// <summary>
        /// Signalled whenever a CResponse is put on eventQueue, by OnRecvData, OnTimeout or a sync
        /// caller in InternalQuery. ManagerThread resets it before draining the queue.
        /// </summary>
        private ManualResetEvent msgsWaitingEvent;
        /// <summary>
        /// Shared by every query started since the last Cancel. Cancel sets this instance and swaps
        /// in a fresh one, so requests that hold the old reference stay cancelled.
        /// </summary>
        private ManualResetEvent cancelEvent;

        /// <summary>
        /// Template used when a query is made with useDefaultInfo; it is locked while it is copied.
        /// </summary>
        private SNMPRequest defaultInfo;
        private Thread managerThread;
        /// <summary>
        /// Hands CResponse items from socket, timer and caller threads to ManagerThread. It is
        /// always locked on itself, and it is null after Dispose.
        /// </summary>
        private Queue<CResponse> eventQueue;

        private ISNMPSocketFactory socketFactory;
        private ISNMPSocket socket;

        /// <summary>
        /// Number of non-trap queries sent but not yet answered. It is decremented by DoReply, or
        /// by InternalQuery when sending fails, and reset to 0 by Cancel.
        /// </summary>
        private int outstandingQueries;

        //BUG #FB196712: Limit Memory Usage on Retry Request (excessive queueing of requests)
        //changed from static list to var instance lists
        private Dictionary<uint, Request> colRequests;
        /// <summary>
        /// Only async requests get an entry here. Sync requests time out through RequestTimeoutData
        /// instead.
        /// </summary>
        private Dictionary<uint, TimeoutData> colTimeouts;
        /// <summary>
        /// Holds finished sync v3 requests whose TransID differs from OriginalTransID, keyed by
        /// OriginalTransID, until InternalQuery collects them.
        /// </summary>
        private Dictionary<uint, Request> colV3Multis;

        /// <summary>
        /// Holds values 0..65535 only. GetNewRequestID hands out 1..65535 and never 0.
        /// </summary>
        private uint requestIDCounter;

        /// <summary>
        /// A socket replaced during recycling that is kept open until Expiration, so replies still
        /// on their way to it can arrive before it is disposed.
        /// </summary>
        private class OrphanSocket
        {
            public DateTime Expiration;
            public ISNMPSocket Socket;

            public OrphanSocket(DateTime expiration, ISNMPSocket socket)
            {
                Expiration = expiration;
                Socket = socket;
            }
        }

        //BUG #FB240113: SNMP Socket Recycling
        //SNMP_SocketRecyclingInterval - socket recycling period in seconds, 0 - disabled feature
        private Timer socketRecyclingTimer;

        //SNMP_SocketKeepAliveInterval - time keep expired socket opened before disposin it, 0 - diasble feature
        private Timer socketKeepAliveTimer;
        /// <summary>
        /// Zero means recycling is off, and then socketRecyclingTimer is null.
        /// </summary>
        private TimeSpan socketRecyclingPeriod;
        /// <summary>
        /// Zero means replaced sockets are disposed at once instead of being queued as orphans.
        /// </summary>
        private TimeSpan socketKeepAlivePeriod;
        /// <summary>
        /// When true, ShutdownSocket replaces the socket even if no timeout has occurred since the
        /// last recycle.
        /// </summary>
        private bool socketRecyclingForce;

        private Queue<OrphanSocket> orphanSockets;
        private Timer refreshSocketSettingTimer;
        /// <summary>
        /// Set by HandleTimeout and cleared by ShutdownSocket. Without it, a recycle tick only
        /// re-arms the timer.
        /// </summary>
        private bool timeoutOccurred;
        private bool disposed;
        #endregion

        /// <summary>
        /// Initializes a new instance of the SNMPManager class.
        /// </summary>
        public SNMPManager()
            : this(new SNMPSocketFactory())
        {
        }

        /// <summary>
        /// Used for unit testing
        /// </summary>
        /// <param name="factory"></param>
        internal SNMPManager(ISNMPSocketFactory factory)
        {
            // A socket is created right away, so a factory is required.
            if (factory == null)
            {
                throw new ArgumentNullException("factory");
            }

            socketFactory = factory;

            defaultInfo = new SNMPRequest();
            // The socket is only created here. It is initialised and bound lazily in SendRequest
            // once IsReady reports false.
            socket = factory.CreateSocket();

            //initialize several manual resent events (MRE's) used by a few threads
            quitEvent = new ManualResetEvent(false);
            cancelEvent = new ManualResetEvent(false);
            msgsWaitingEvent = new ManualResetEvent(false);

            //initialize 3 request collections
            colRequests = new Dictionary<uint, Request>(); //key and id are request id
            colTimeouts = new Dictionary<uint, TimeoutData>(); //key and id are the xid
            colV3Multis = new Dictionary<uint, Request>(); //key and id are the xid

            //use crypto random number to initialized the request counter to use as a transaction ID's
            ByteBuffer buf;
            // Seeds the counter from 2 random bytes, giving 0..65535, so IDs do not start at the
            // same value on every run. If the RNG fails, the first ID handed out is 1.
            if (SNMPEncryption.RNG(out buf, 2))
                requestIDCounter = BitConverter.ToUInt16(buf.GetBuffer(), 0);
            else
                requestIDCounter = 0;

            //create a queue to use for passing events from other threads to the mgr thread
            eventQueue = new Queue<CResponse>();

            orphanSockets = new Queue<OrphanSocket>();
            // Called once directly so the recycling settings apply before the first send. The
            // timer then re-reads the registry every minute.
            RefreshSocketRecycling(null);
            refreshSocketSettingTimer = new Timer(RefreshSocketRecycling, null, TimeSpan.FromMinutes(1), TimeSpan.FromMinutes(1));
            // The value is compared without case, so "true" and "TRUE" also enable it. Anything
            // else, including a missing value, leaves it off.
            socketRecyclingForce = GetConfiguration("SNMP_SocketRecyclingForce", "False").
                Equals("True", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Lets a caller set the next ID directly; GetNewRequestID returns this value plus 1, or 1
        /// after 65535.
        /// </summary>
        internal void SetRequestID(uint value)
        {
            lock (this)
            {
                requestIDCounter = value;
            }
        }

        /// <summary>
        /// The finaliser passes false, so only the disposed flag is set. Events, timers, the socket
        /// and the thread are released only by an explicit Dispose.
        /// </summary>
        ~SNMPManager()
        {
            DoDispose(false);
        }

        /// <summary>
        /// internal function called by the internally created timeout timer object
        /// called by the CLR when the timer expires
        /// </summary>
        /// <param name="control"></param>
        internal static void OnTimeout(object control)
        {
            //sanity timer check make sure not too early causing timeout by passing window

            TimeoutData data = (TimeoutData)control;
            // The timer state carries the manager, so this static callback can reach its
            // collections.
            SNMPManager mgr = data.control;

            // Holding the manager lock makes the timeout decision atomic with SendRequest, Cancel
            // and CleanCollections, which take the same lock.
            lock (mgr)
            {
                //check if the timeout data object still present
                if (mgr.colTimeouts == null || !mgr.colTimeouts.ContainsKey(data.xid))
                    return;

                //check for cancelEvent first
                bool cancel = data.cancelEvent.WaitOne(0, false);

                //is timer already stopped it will timeout right away
                bool quick = false;

                //check timer elapsing normally or not- if not just restart timer
                if (!cancel)
                {
                    // The timer fires every 500 ms at most and the real deadline is endTime. For a
                    // 2000 ms timeout it fires near 500, 1000, 1500 and 2000 ms and only acts on
                    // the last tick.
                    TimeSpan t = data.endTime.Subtract(DateTime.Now);
                    quick = (t.TotalMilliseconds <= 0);
                    if (!quick)
                    {
                        // Re-arms as a one-shot for whichever is shorter: the time left, or 500
                        // ms.
                        data.timer.Change((int)Math.Min(t.TotalMilliseconds, 500), -1);
                        data = null;
                        return; //don't do anything more
                    }
                }

                //remove entry so dispose won't happen in Query loop
                lock (mgr.colTimeouts)
                {
                    // Removing the entry before acting means a second OnTimeout call, such as from
                    // the CleanCollections loop, returns early at the ContainsKey check.
                    mgr.colTimeouts.Remove(data.xid);
                }

                //if cancelEvent was set, get out now
                if (cancel)
                {
                    // A cancelled request gets no timeout event; only its timer is released.
                    data.Dispose();
                    data = null;
                    return;
                }

                //setup the CResponse object
                CResponse response = new CResponse();
                response.IsTimeout = true;
                // For a timeout there is no packet, so ManagerThread reads the key from RequestID
                // instead of parsing data.
                response.RequestID = data.xid;


                lock (mgr.eventQueue)
                {
                    mgr.eventQueue.Enqueue(response);
                }
                // Set after the enqueue, so ManagerThread cannot wake, find the queue empty and
                // miss this item.
                mgr.msgsWaitingEvent.Set();

                data.Dispose();
            }
        }

        /// <summary>
        /// the thread where all incomming data processing happens
        /// </summary>
        /// <param name="mgrObject"></param>
        internal static void ManagerThread(object mgrObject)
        {
            // Started only from SendRequest, always with the owning manager as the argument.
            if (mgrObject == null) throw new ArgumentNullException();

            // this returns the mangaer instance  which is a good thing, since it keeps a hard reference to the object
            SNMPManager mgr = (SNMPManager)mgrObject;

            //allocate a WaitHandle array to hold the 2 event types we'll wait for
            WaitHandle[] waitEvents = new WaitHandle[2];

            //initialize the 2 waitable event types
            waitEvents[0] = mgr.quitEvent;
            // WaitAny returns the lowest signalled index, so quit in slot 0 wins when both events
            // are set.
            waitEvents[1] = mgr.msgsWaitingEvent;

            bool stayIn = true;

            while (stayIn)
            {
                //block in WaitAny until one of the events signals- return will be the index in the array of the fired event.
                int i = WaitHandle.WaitAny(waitEvents);

                switch (i)
                {
                    case 1: //a CResponse event was added (by the Timer thread or OnRecvData thread)
                        //so reset the MRE and process all messages currenlty in the queue

                        mgr.msgsWaitingEvent.Reset(); //do this BEFORE DeQueueing any packets so no lost packets

                        // msgsWaitingEvent was reset just above, before this drain. An item
                        // enqueued during the drain sets it again and triggers one more pass, so
                        // nothing is left waiting. Dispose nulls eventQueue, which also ends the
                        // loop.
                        while (mgr.eventQueue != null) //only get out of the loop if queue is empty
                        {
                            //Dequeue the expired timer request into the CResponse object
                            CResponse response;

                            // Only the dequeue is done under the queue lock. The request is
                            // handled outside it, so OnRecvData and timers are not blocked while
                            // replies are processed.
                            lock (mgr.eventQueue)
                            {
                                if (mgr.eventQueue.Count == 0)
                                    break;
                                response = mgr.eventQueue.Dequeue();
                            }

                            //process the CRespones if not null
                            if (response != null)
                            {
                                try
                                {
                                    //get the requestd from the data stream
                                    uint key;

                                    // A received packet is matched to its request by the request
                                    // ID encoded in the raw packet.
                                    if (!response.IsTimeout)
                                        key = SNMPUtility.GetRequestIDFromRawPacket(response.data);
                                    else
                                        key = response.RequestID;
                                    if (SNMPLog.IsLogEnabled("Verbose") || SNMPLog.IsLogEnabled("Manager"))
                                        SNMPLog.LogMessage(new[] { "Verbose", "Manager" }, String.Format("ManagerThread: got Event for ID: {0:x}", key));

                                    //BUG #FB196712: Limit Memory Usage on Retry Request (excessive queueing of requests)
                                    Request request = null;

                                    //#BUG177092- removed request removal conditional and added cleanup below 
                                    lock (mgr.colRequests)
                                    {
                                        // Take-and-remove is done as one step under the lock, so a
                                        // late duplicate reply or a timeout for the same ID finds
                                        // nothing and is only logged.
                                        if (mgr.colRequests.TryGetValue(key, out request))
                                            mgr.colRequests.Remove(key);
                                    }

                                    //check if request is valid
                                    if (request != null)
                                    {
                                        //save this to prevent possible repetition premature timeout
                                        request.TimeStamp = response.TimeStamp;
                                        if (SNMPLog.IsLogEnabled("Verbose") || SNMPLog.IsLogEnabled("Manager"))
                                            SNMPLog.LogMessage(new[] { "Verbose", "Manager" }, String.Format("ManagerThread: got Request for ID: {0:x} from collection", key));

                                        // A reply and a timeout for one ID are exclusive:
                                        // whichever arrives first removes the request, and the
                                        // later one is ignored.
                                        if (!response.IsTimeout)
                                        {
                                            //copy the data buffer to the Request to process there
                                            request.Buffer = response.data;
                                            // Ownership of the buffer moves to the request; the
                                            // response no longer refers to it.
                                            response.data = null; //dec'r ref count and make sure it's disposed
                                            if (SNMPLog.IsLogEnabled("Verbose") || SNMPLog.IsLogEnabled("Manager"))
                                                SNMPLog.LogMessage(new[] { "Verbose", "Manager" }, string.Format(
                                                        "ManagerThread: Calling HandleRecv for ID: {0:x}", key));
                                            //process the Request
                                            HandleRecv(request, mgr);
                                        }
                                        else // must be a timeout
                                        {
                                            if (SNMPLog.IsLogEnabled("Verbose") || SNMPLog.IsLogEnabled("Manager"))
                                                SNMPLog.LogMessage(new[] { "Verbose", "Manager" }, string.Format(
                                                        "ManagerThread: Calling HandleTimeout for ID: {0:x}", key));
                                            HandleTimeout(request, mgr);
                                        }
                                    }
                                    else
                                    {
                                        if (SNMPLog.IsLogEnabled("Verbose") || SNMPLog.IsLogEnabled("Manager"))
                                            SNMPLog.LogMessage(new[] { "Verbose", "Manager" }, string.Format(
                                                "ManagerThread: unable to get request for ID: {0:x} from collection (might have been retrieved already).", key));
                                    }
                                }
                                finally
                                {
                                    //if the response was being monitored then we need to unblock it or there could be a deadlock 
                                    if (response.IsTimeout)
                                    {
                                        // A sync caller in InternalQuery may be blocked in
                                        // Monitor.Wait on this response object. The pulse runs in
                                        // finally so that caller is released even if handling
                                        // throws or the request was not found.
                                        lock (response)
                                        {
                                            Monitor.Pulse(response);
                                        }
                                    }
                                }
                                // The reference is dropped before the next dequeue so the
                                // processed response can be collected.
                                response = null;
                            }
                        }

                        break;
                    case 0: //quitEvent
                        //must be waiting to quit
                        stayIn = false;
                        break;
                    default:
                        // error in the WaitAny (managerThread is null?)
                        if (SNMPLog.IsLogEnabled("Error"))
                            SNMPLog.LogMessage("Error", "ManagerThread received and unexpected result from WaitHandle.WaitAny");
                        // Any index other than 0 or 1 ends the thread, as quit does.
                        stayIn = false;
                        break;
                }
            }
        }

        /// <summary>
        ///  Process the end of the query notifying the original thread
        /// </summary>
        /// <param name="req"></param>
        internal static void DoReply(Request req, SNMPManager mgr)
        {
            // The default releases the sync caller. Walk pages pass false so the caller stays
            // blocked until the walk ends.
            DoReply(req, mgr, true);
        }

        internal static void DoReply(Request req, SNMPManager mgr, bool releaseSyncCall)
        {
            if (req != null && mgr != null)
            {
                try
                {
                    // Callbacks get a copy of the request, so the handler cannot change the
                    // request that goes on being used for retries or walk pages.
                    if (req.ReplyDelegate != null || req.ReplyInterface != null)
                    {
                        SNMPResponse response = new SNMPResponse();
                        response.SetInnerRequest(new Request(req));
                        //perform async delegates if there was no error
                        if (req.ReplyInterface != null)
                            req.ReplyInterface.OnSNMPReply(response);
                        if (req.ReplyDelegate != null)
                            req.ReplyDelegate(response);
                    }
                    // A sync v3 request that needed a second send (discovery first) finishes under
                    // a new TransID. Storing it under OriginalTransID is how InternalQuery finds
                    // the result. Add throws if that key is already present, and the exception is
                    // logged by the catch below.
                    if (req.Version == 3 && !req.Async && (req.TransID != req.OriginalTransID))
                    {
                        // FB14581
                        // save it in the hashtable using the original transid as the key
                        // signals the waiting query functions that this has data in it
                        lock (mgr.colV3Multis)
                        {
                            mgr.colV3Multis.Add(req.OriginalTransID, req);
                        }
                    }
                }
                catch (Exception e)
                {
                    if (SNMPLog.IsLogEnabled("Error") || SNMPLog.IsLogEnabled("Recv"))
                        SNMPLog.LogMessage(new[] { "Error", "Recv" }, "Exception caught in DoReply() \r\n" + e.ToString());
                }
                finally
                {
                    // The counter is checked before decrementing so that it does not drop below
                    // zero after Cancel has reset it to 0.
                    if (mgr.outstandingQueries > 0)
                    {
                        Interlocked.Decrement(ref mgr.outstandingQueries);
                    }
                    // The sync waiter is released last. Once it wakes, the client may dispose the
                    // request, so nothing may touch req after this.
                    if (releaseSyncCall)
                    {
                        //#177092- need to be the last item to use request if async is false because
                        //could cause a dispose to be called by the client when this is finalized
                        req.ReleaseSyncCall();
                    }
                }
            }
        }

        /// <summary>
        /// Retries the request or replies with a timeout error
        /// </summary>
        /// <param name="req"></param>
        /// <param name="mgr"></param>
        internal static void HandleTimeout(Request req, SNMPManager mgr)
        {
            if (req != null && mgr != null)
            {
                // This flag is what allows the next socket recycle to actually replace the socket.
                mgr.timeoutOccurred = true;

                // A cancelled request is dropped silently: no retry, and no reply.
                if (req.CancelEvent.WaitOne(0, false))
                    return;

                if (req.Retries != 0)
                {
                    PerfCounters.Instance.IncrementRetriedCount();

                    req.Retries = req.Retries - 1;
                    // Each retry waits 1.5 times as long as the last. A request with 1000 ms and 2
                    // retries waits 1000, then 1500, then 2250 ms before OperationTimedOut.
                    req.Timeout = (int)(req.Timeout * 1.5);
                    //resend the packet, and re-fire the event, 
                    if (!mgr.SendRequest(ref req))
                    {
                        if (SNMPLog.IsLogEnabled("Error") || SNMPLog.IsLogEnabled("Recv"))
                            SNMPLog.LogMessage(new[] { "Error", "Recv" }, "HandleRecv() unable to send request - Firing reply with error");
                        if (!req.CancelEvent.WaitOne(0, false))
                            DoReply(req, mgr);
                    }
                }
                else
                {
                    req.Error = (uint)SnmpEngineCode.OperationTimedOut;
                    if (!req.CancelEvent.WaitOne(0, false))
                        DoReply(req, mgr);
                }
            }
        }

        internal static void HandleRecv(Request req, SNMPManager mgr)
        {
            bool version3 = false;
            bool decodeRes = false;
            bool errorStatus = false;

            version3 = (req.Version == 3);

            // If decoding fails, the reply is sent with whatever Error the decode left on the
            // request.
            decodeRes = (version3) ? req.DecodeV3() : req.Decode();

            if (!decodeRes)
            {
                DoReply(req, mgr);
                return;
            }

            // A non-zero PDU error status becomes an error code offset from WindowsErrorBase.
            // Processing still goes on, so walks can end on it.
            errorStatus = (req.PDU.ErrorStatus.NumberValue != 0);
            if (errorStatus)
                req.Error = (uint)((uint)SnmpEngineCode.WindowsErrorBase + req.PDU.ErrorStatus.NumberValue);

            // Cancellation is checked only after decoding. A cancelled request gets no reply and
            // no follow-up send.
            if (req.CancelEvent.WaitOne(0, false))
                return;

            //NSM 308
            // If INIT2 completed, send pending varbinds
            if (version3 && req.Session.State == SNMPv3SessionState.Init2)
            {
                Request request2 = new Request(req);
                request2.PDU.Type = SNMPPDUType.Get;
                request2.PDU.ClearVarBinds();
                request2.PDU.InitErrorVals();

                if (!mgr.SendRequest(ref request2))
                {
                    // If the follow-up send fails, the session is marked as failed and the copy is
                    // answered, carrying the send error.
                    req.Session.State = SNMPv3SessionState.DiscoveryFailed;
                    DoReply(request2, mgr);
                    return;
                }
            }
            // Only send the pending varbinds if we didn't receive an
            // error message
            else if (version3 
                && req.Session.State == SNMPv3SessionState.DiscoveryComplete
                && req.PendingVarBinds != null
                && req.PendingVarBinds.Count > 0
                && !errorStatus)
            {
                Request request3 = new Request(req);
                for (int i = 0; i < request3.PendingVarBinds.Count; i++)
                {
                    request3.PDU.VarBinds.Add(request3.PendingVarBinds[i]);
                }
                request3.PendingVarBinds.Clear();
                request3.AppReqType = req.PendingRequestType;
                // The request byte is rebuilt because AppReqType was just changed back from the
                // discovery type.
                request3.SetRequestByte();
                request3.PDU.InitErrorVals();
                
                if (!mgr.SendRequest(ref request3))
                {
                    req.Session.State = SNMPv3SessionState.DiscoveryFailed;
                    DoReply(request3, mgr);
                    return;
                }
            }
            else if (req.AppReqType == SNMPQueryType.Walk)
            {
                // A walk stays inside its subtree only while the returned OID contains WalkOID.
                // The first OID outside it, or any error status, ends the walk.
                string first = req.PDU.GetFirstVarBindObjectString();
                req.WalkComplete = errorStatus || (!first.Contains(req.WalkOID));
                //WalkCancel could possibly be set in the DoReply
                req.WalkCancel = false;
                // Each page is delivered without releasing the sync caller, so a sync walk blocks
                // until the last page.
                DoReply(req, mgr, false);

                if (req.WalkCancel || req.WalkComplete)
                {
                    req.ReleaseSyncCall();
                    return;
                }

                //Prepare for next walk request here
                Request walkRequest = new Request(req);
                walkRequest.PDU.ClearVarBinds();
                // The next GetNext starts from the last OID returned, so the walk moves forward
                // one page at a time.
                walkRequest.PDU.AddRequestOIDToVarBindChain(first);
                walkRequest.AppReqType = SNMPQueryType.Walk;
                walkRequest.PDU.Type = SNMPPDUType.GetNext;
                // If this send fails, the caller gets a final reply built from the current page,
                // and its sync wait is released.
                if (!mgr.SendRequest(ref walkRequest))
                {
                    // Fix for the async walk - need to notified callers about send error
                    req.WalkComplete = true;
                    DoReply(req, mgr);
                    return;
                }
            }
            else //round out the other query types
            {
                DoReply(req, mgr);
            }

        }

        /// <summary>
        /// Sends the SNMP Request to the device
        /// </summary>
        /// <param name="req"></param>
        private bool SendRequest(ref Request req)
        {
            checkIfDisposed();
            bool addedRequest = false;
            bool addedTimer = false;
            TimeoutData timeout = null;

            // Callers pass ref so that the retry and follow-up paths keep the same object with its
            // newly assigned RequestID.
            if (req == null) throw new ArgumentNullException();
            if (socket == null)
                throw new InvalidOperationException("Socket is NULL!");

            // The manager lock covers socket set-up, thread start, ID assignment and registration,
            // so two senders cannot both initialise the socket or start two manager threads.
            lock (this) //manager object 
            {
                if (!socket.IsReady())
                {
                    //setup socket
                    if (req.SendingPort != 0) socket.SetPort((ushort)req.SendingPort);
                    try
                    {
                        if (!socket.Init(OnRecvData))
                        {
                            req.Error = (uint)SnmpEngineCode.CouldNotLocateEndpoint;
                            return false;
                        }
                    }
                    catch (Exception e)
                    {
                        req.Error = (uint)SnmpEngineCode.CouldNotLocateEndpoint;
                        req.ExtraError = e.Message;
                        return false;
                    }

                    // The recycle countdown starts when a socket becomes ready, not at
                    // construction.
                    if (socketRecyclingTimer != null)
                        socketRecyclingTimer.Change((int)socketRecyclingPeriod.TotalMilliseconds, -1);
                }
                try
                {
                    //check for managerThread, start if it isn't alive
                    if (managerThread == null || !managerThread.IsAlive)
                    {
                        // The thread is restarted if it has ended, for example after an unexpected
                        // WaitAny result.
                        managerThread = new Thread(ManagerThread);
                        managerThread.IsBackground = true;

                        //pass this intance to the thread constructor
                        managerThread.Start(this);
                    }
                    // Records the port actually bound, which may differ from the one requested.
                    req.SendingPort = (ushort)socket.GetActualPort();

                    //requestIDCounter is uint (sizeof(ushort) per SNMP protocol), Note- request is a ref param
                    req.RequestID = GetNewRequestID();

                    //if this is a newly made request, OriginalTransID is 0,so just remake it 
                    if (req.OriginalTransID == 0)
                        req.OriginalTransID = req.RequestID;

                    // If the packet cannot be built, nothing has been registered yet, so there is
                    // nothing to undo.
                    if (!req.BuildPacket())
                        return false;

                    //Trap requests will just end up firing off, and not finding anyone to process them because we'll be removing it
                    //therefore, skip all of the instrumentation for them
                    if (req.AppReqType != SNMPQueryType.Trap)
                    {
                        //step 1: add the requestIDCounter to the req object
                        lock (colRequests)
                        {
                            // The request is registered before sending, because a reply can arrive
                            // on another thread before SendData returns. Add throws on a duplicate
                            // ID, for example after the 16-bit counter wraps while an old request
                            // is still pending.
                            colRequests.Add(req.RequestID, req);
                        }
                        addedRequest = true;

                        //step 2: add the Timer, dispose, remove if error
                        if (req.Async)
                        {
                            timeout = new TimeoutData(req.RequestID);
                            timeout.control = this;
                            timeout.cancelEvent = cancelEvent;
                            timeout.endTime = DateTime.Now.AddMilliseconds((double)req.Timeout);
                            // First check after at most 500 ms. OnTimeout keeps re-arming the
                            // timer until endTime.
                            timeout.timer = new Timer(new TimerCallback(OnTimeout), timeout, Math.Min(req.Timeout, 500), Timeout.Infinite);

                            if (timeout.timer == null)
                            {
                                if (SNMPLog.IsLogEnabled("Error"))
                                    SNMPLog.LogMessage("Error", "Unable to create timer!");
                                req.Error = (uint)SnmpEngineCode.WinsockNotLoaded; //UnhandledError
                                return false;
                            }
                            lock (colTimeouts)
                            {
                                colTimeouts.Add(timeout.xid, timeout);
                            }
                            addedTimer = true;
                        } 

                        //if the RequestTimeoutData is present update the object
                        if (req.TimeoutData != null)
                        {
                            // The waiting sync caller reads ID and EndTime under the same lock, so
                            // it always sees a matching pair after a retry changes both.
                            lock (req.TimeoutData)
                            {
                                req.TimeoutData.ID = req.RequestID;
                                // UtcNow is used here because InternalQuery compares this against
                                // UtcNow. The async timer path uses local Now for both sides.
                                req.TimeoutData.EndTime = DateTime.UtcNow.AddMilliseconds((double)req.Timeout);
                            }
                        }
                    }

                    //using the standard UDP send
                    req.Buffer.CurrentPos = 0;
                    req.SendTime = DateTime.UtcNow;

                    //setup connection values
                    if (!socket.SendData(req.Buffer, req.IP, req.Port))
                    {
                        if (SNMPLog.IsLogEnabled("Error"))
                            SNMPLog.LogMessage("Error", "Unable to send packet!");
                        req.Error = (uint)SnmpEngineCode.HostNotReachable;
                        return false;
                    }


                }
                catch (Exception e)
                {
                    if (SNMPLog.IsLogEnabled("Error"))
                        SNMPLog.LogMessage("Error", String.Format("SendRequest Error: {0}", e.Message));
                    req.Error = (uint)SnmpEngineCode.WinsockNotLoaded; //UnhandledError
                    req.ExtraError = e.Message;
                    return false;
                }
                finally
                {
                    // Entries added in this call are rolled back only when req.Error is non-zero,
                    // so a failed send leaves no entry that a late reply or timer could act on.
                    if (req.Error != 0)
                    {
                        if (addedTimer)
                        {
                            lock (colTimeouts)
                            {
                                colTimeouts.Remove(req.RequestID);
                                if (timeout != null && timeout.timer != null)
                                    timeout.timer.Dispose();
                            }
                        }
                        if (addedRequest)
                        {
                            lock (colRequests)
                            {
                                colRequests.Remove(req.RequestID);
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// #289, to keep the reqID of the request unique at all time as possible
        /// </summary>
        private uint GetNewRequestID()
        {
            lock (this)
            {
                // Wraps from 65535 to 1, skipping 0, because an OriginalTransID of 0 means the
                // request has not been sent yet.
                if (requestIDCounter != ushort.MaxValue) requestIDCounter++;
                else requestIDCounter = 1;
                return requestIDCounter;
            }
        }

        private void CleanCollections()
        {
            // Lock order is manager, then eventQueue, then each collection. OnTimeout also takes
            // the manager lock first, which keeps the two from deadlocking.
            lock (this)
            {
                lock (eventQueue)
                {
                    while (eventQueue.Count > 0)
                    {
                        CResponse response = eventQueue.Dequeue();
                        // Dropped timeout items may have a sync caller waiting on them, so that
                        // caller is pulsed rather than left blocked.
                        if (response.IsTimeout)
                        {
                            lock (response)
                            {
                                Monitor.Pulse(response);
                            }
                        }
                    }
                }

                // BUG #FB196712: Limit Memory Usage on Retry Request (excessive queueing of requests)
                // cleanup collections
                lock (colRequests)
                {
                    colRequests.Clear();
                }
                lock (colV3Multis)
                {
                    colV3Multis.Clear();
                }
                lock (colTimeouts)
                {
                    // onTimeout only removes the collection (colTimeouts) if present,
                    // so locking while all colTimeouts are removed prevents the CNE

                    // loop handles condition where timeout would return part way though clean assn removal
                    while (colTimeouts.Count > 0)
                    {
                        List<TimeoutData> list = new List<TimeoutData>(colTimeouts.Values); // make a list of them

                        // just call it manually, but get out if data isn't there
                        OnTimeout(list[0]);

                        // give it some time to allow for thread to always allow colTimeouts removal
                        Thread.Sleep(0);
                    }
                }
            }
        }

        /// <summary>
        /// Providing private method to be called by both async and sync versions of query functions
        /// by using requestResult as an out callers can use to inspect the result when False is returned
        /// </summary>
        /// <param name="req"></param>
        /// <param name="Async"></param>
        /// <param name="requestResult"></param>
        /// <returns></returns>
        private bool InternalQuery(Request req, bool Async, out Request requestResult)
        {
            bool succeeded = false;
            bool addedOutstanding = false;
            checkIfDisposed();
            if (req == null)
                throw new ArgumentNullException("req");
            // Async is set here because SendRequest and HandleRecv decide timers and sync release
            // from it.
            req.Async = Async;

            //Nsm321: Request Result Can Be Null
            //when request passed in can't be built for some reason the requestResult
            //was left null.  the request failed to build internally and returned false
            requestResult = new Request();

            // Fails before any ID is taken or anything is registered.
            if (req.IP == null || req.Port == 0)
            {
                requestResult.Error = (uint)SnmpEngineCode.InvalidPacketFormat;
                return false;
            }

            if (!req.SetRequestByte())
            {
                requestResult.Error = req.Error;
                return false;
            }

            if (req.Version == 3)
            {
                // check for SHA only after setRequestByte is called
                // since setting it to MD5 in the Authtype setter will throw
                // an SNMPEngineException
                if (req.Session.AuthType == SNMPAuth.MD5 && FIPSHelper.FIPSRestrictionEnabled)
                {
                    requestResult.Error = (uint)SnmpEngineCode.FIPSNotSupportMD5;
                    return false;
                }

                // if this is a query request, and we haven't done a discovery
                // NSM321: changed to handle traps too - this is kind of hack
                // when traps are sent they call GetAllV3Headers and note that we haven't done discovery (write else, which logs that it failed)
                // then everything works and no retry is attempt
                if ((req.Session.State != SNMPv3SessionState.DiscoveryComplete) && (req.PDU.VarBinds.Count > 0))
                {
                    // save the requesttype in the pendingrequest type
                    req.PendingRequestType = req.AppReqType;
                    // move varbinds to pending list
                    req.PendingVarBinds = new List<VarBind>();
                    foreach (VarBind v in req.PDU.VarBinds)
                    {
                        req.PendingVarBinds.Add(v);
                    }
                    req.PDU.VarBinds.Clear();
                }
            }


            // Sync, non-trap requests get their own completion event, a TransID, and a shared
            // RequestTimeoutData that the manager thread updates across retries.
            if (!req.Async && req.AppReqType != SNMPQueryType.Trap) //for part of fix for FB14581
            {
                //BUG #FB196712: Limit Memory Usage on Retry Request (excessive queueing of requests)

                //FB14581 and #FB14481 - new event for sync call, as well as the user sets. 
                req.CompleteEvent = new ManualResetEvent(false);

                //create a new transid for the sync request
                req.TransID = GetNewRequestID();
                //Fb120919
                //add a new RequestTimeoutData object to req, will be copied into next Request object in Manager thread
                //used to synchronize timeout data on the request's ID #177383
                req.TimeoutData = new RequestTimeoutData();
            }

            //synchronize primary actions which could conflict if another thread executed #289
            lock (this)
            {
                //reset the cancelEvent
                if (cancelEvent.WaitOne(0, false))
                    cancelEvent.Reset();
                // The request keeps a reference to this event object, so a later Cancel, which
                // sets it and then replaces it, still reaches the request.
                req.CancelEvent = cancelEvent;
            }

            try
            {
                //move this up here because send can return quickl because the respone ended 
                //processing in the manager before the query function can
                if (req.AppReqType != SNMPQueryType.Trap)
                {
                    // Counted before sending, because the reply can be processed, and the counter
                    // decremented, before SendRequest returns.
                    Interlocked.Increment(ref outstandingQueries);
                    addedOutstanding = true;
                }

                if (!SendRequest(ref req)) //this is where the ID gets generated NOT in Request constructor
                {
                    if (SNMPLog.IsLogEnabled("Error"))
                        SNMPLog.LogMessage("Error", "SNMPManager::InternalQuery() unable to send request");
                    requestResult.Error = req.Error;
                    return false;
                }
                PerfCounters.Instance.IncrementQueryCount();

                //sync requests block here for a waitany
                if (!req.Async && req.AppReqType != SNMPQueryType.Trap)
                {
                    //use a waitable request event
                    WaitHandle[] myWaitHandles = new WaitHandle[2];
                    myWaitHandles[0] = (WaitHandle)req.CompleteEvent;
                    myWaitHandles[1] = (WaitHandle)cancelEvent;

                    // FB177383
                    uint endtime = req.TimeoutData.ID;
                    TimeSpan timeout = req.TimeoutData.EndTime.Subtract(DateTime.UtcNow);

                    if (timeout.TotalMilliseconds <= 0)
                    {
                        // The time has already elapsed.
                        timeout = TimeSpan.Zero;
                    }

                    int result = 0;
                    using (PerfCounters.Instance.MessureAvgQueryExecutionTime())
                    {
                    // Waits for completion, cancel, or the deadline. On a deadline the wait is
                    // re-armed with whatever time a retry has added since.
                    while ((result = WaitHandle.WaitAny(myWaitHandles, timeout)) == WaitHandle.WaitTimeout)
                    {
                        //FB177383
                        lock (req.TimeoutData)
                        {
                            endtime = req.TimeoutData.ID;
                            timeout = req.TimeoutData.EndTime.Subtract(DateTime.UtcNow);
                        }

                        //FB177919 - ignore negative timeouts
                        if (timeout.TotalMilliseconds <= 0)
                        {
                            // When the deadline has passed, a timeout event is queued so the
                            // manager thread retries or fails the request. The caller then waits
                            // to be pulsed once that event has been handled.
                            CResponse response = new CResponse();
                            response.IsTimeout = true;
                            response.RequestID = endtime;
                            // The response lock is taken before enqueuing, so the manager thread's
                            // Pulse cannot come before this Wait starts and be lost.
                            lock (response)
                            {
                                lock (eventQueue)
                                {
                                    eventQueue.Enqueue(response);
                                }
                                msgsWaitingEvent.Set();
                                Monitor.Wait(response);
                            }
                            //check for a new delay, keep going if it's still negative - data might not have been set fast enough
                            lock (req.TimeoutData)
                            {
                                // After a retry, ID and EndTime are new, and the loop waits again.
                                // If no retry happened, the time stays at zero and the loop exits
                                // through CompleteEvent.
                                endtime = req.TimeoutData.ID;
                                timeout = req.TimeoutData.EndTime.Subtract(DateTime.UtcNow);
                            }
                            if (timeout.TotalMilliseconds <= 0)
                            {
                                // The time has already elapsed.
                                timeout = TimeSpan.Zero;
                            }
                        }
                    }
                    }
                    // Index 1 is the cancel event. A cancel reports Canceled even if a reply
                    // arrived at the same moment.
                    if (result == 1)
                        req.Error = (uint)SnmpEngineCode.Canceled;

                    req.CompleteEvent.Close();
                    req.CompleteEvent = null;
                    req.TimeoutData = null;
                    myWaitHandles[0] = null;
                    myWaitHandles[1] = null;
                    myWaitHandles = null;

                    //FB14581
                    // if it's a v3 query that required 2 roundtrips to complete, 
                    // check for updated request that's stored in the colV3Multis hashtable
                    if (req.Version == 3 && (req.TransID != req.OriginalTransID))
                    {
                        Request updatedReq = null;
                        lock (colV3Multis)
                        {
                            if (colV3Multis.TryGetValue(req.OriginalTransID, out updatedReq))
                                colV3Multis.Remove(req.OriginalTransID);
                        }

                        if (updatedReq != null)
                            requestResult = new Request(updatedReq);
                        else
                        {
                            // If no stored result exists, the error is req.Error when set, and
                            // otherwise NoResponse.
                            requestResult.Error = req.Error != 0 ? req.Error : (uint)SnmpEngineCode.NoResponse;
                            return false;
                        }
                        updatedReq = null;
                    }
                    else
                    {
                        // The caller gets a copy, not the internal request.
                        requestResult = new Request(req); // this copies the req values to the results object							
                    }
                }
                succeeded = true;
            }
            finally
            {
                // If SendRequest or WaitAny fail - decrement the counter
                if (!succeeded)
                {
                    // Undoes the increment above only for failed sends or waits. Successful
                    // queries are decremented by DoReply.
                    if (addedOutstanding && outstandingQueries > 0)
                    {
                        Interlocked.Decrement(ref outstandingQueries);
                    }
                }
            }
            return succeeded;
        }

        /// <summary>
        /// Cancels all outstanding SNMP queries
        /// </summary>
        public void Cancel()
        {
            checkIfDisposed();

            lock (this)
            {
                if (cancelEvent != null)
                {
                    // The old event is set so every request holding it sees the cancel. A new
                    // event is made for later queries.
                    cancelEvent.Set();
                    cancelEvent = new ManualResetEvent(false);
                }

                // Queued events are dropped, sync waiters are pulsed, and all timers are stopped,
                // so no callback fires for cancelled work.
                CleanCollections();
                Interlocked.Exchange(ref outstandingQueries, 0);
            }
        }

        internal void OnRecvData(ByteBuffer buffer)
        {
            // Runs on the socket's receive thread. The packet is only queued here, and all parsing
            // happens on ManagerThread.
            CResponse response = new CResponse();
            response.IsTimeout = false;
            response.data = buffer;

            lock (eventQueue)
            {
                eventQueue.Enqueue(response);
            }
            msgsWaitingEvent.Set();
        }

        /// <summary>
        /// Async method that initiates an SNMP request
        /// if useDefaultInfo is true, this method will attempt to use the info set on the DefaultInfo Property
        /// </summary>
        /// <param name="snmpRequest"></param>
        /// <returns></returns>
        public bool BeginQuery(SNMPRequest snmpRequest, bool useDefaultInfo, out int errorNumber, out string errorDescription)
        {
            checkIfDisposed();
            errorNumber = 0;
            errorDescription = "";

            if (snmpRequest == null) throw new ArgumentNullException();
            if (snmpRequest.request == null) throw new ArgumentNullException();


            //BUG #FB196712: Limit Memory Usage on Retry Request (excessive queueing of requests)
            Request newReq = null;
            if (useDefaultInfo)
            {
                lock (defaultInfo)
                {
                    newReq = new Request(defaultInfo.request);
                }
                // Fields set on the caller's request override the defaults copied from
                // DefaultInfo.
                newReq.FillNonDefaultFields(snmpRequest.request);
            }
            else
                newReq = new Request(snmpRequest.request);

            //for SNMPv3 support
            Request.FillDefaultFields(newReq);

            if (newReq.AppReqType == SNMPQueryType.Walk)
            {
                // An async walk delivers each page only through a callback, so one is required.
                if (newReq.ReplyInterface == null && newReq.ReplyDelegate == null)
                {
                    newReq.Error = (uint)SnmpEngineCode.OutOfResources;
                    errorNumber = (int)SnmpEngineCode.OutOfResources;
                    errorDescription = SNMPStrings._31222; // "Reply handler not specified";
                    return false;
                }
            }


            Request result = null;
            bool retVal = InternalQuery(newReq, true, out result);
            if (!retVal && result != null)
            {
                if (result != null)
                {
                    errorNumber = (int)result.Error;
                    errorDescription = result.ErrorDescription;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Async query that completes with the response, or with a response carrying the error
        /// when the request could not be sent
        /// </summary>
        public Task<SNMPResponse> QueryAsync(SNMPRequest request)
        {
            checkIfDisposed();
            if (request == null)
                throw new ArgumentNullException("request");

            TaskCompletionSource<SNMPResponse> completion = new TaskCompletionSource<SNMPResponse>(TaskCreationOptions.RunContinuationsAsynchronously);
            SNMPRequest asyncRequest = request.Clone();
            asyncRequest.SetCallbackDelegate(response => completion.TrySetResult(response));

            int errorNumber;
            string errorDescription;
            if (!BeginQuery(asyncRequest, false, out errorNumber, out errorDescription))
            {
                SNMPResponse response = new SNMPResponse();
                response.SetInnerRequest(new Request(asyncRequest.request));
                response.ErrorNumber = (uint)errorNumber;
                completion.TrySetResult(response);
            }
            return completion.Task;
        }

        public SNMPResponse Query(SNMPRequest request)
        {
            // Uses the caller's request as given, without DefaultInfo.
            return Query(request, false);
        }

        /// <summary>
        /// Sync method that performs an SNMP request and waits for the result
        /// </summary>
        /// <param name="snmpRequest"></param>
        /// <returns></returns>
        public SNMPResponse Query(SNMPRequest snmpRequest, bool useDefaultInfo)
        {
            checkIfDisposed();
            if (snmpRequest == null)
                throw new ArgumentNullException("snmpRequest");
            if (snmpRequest.request == null)
                throw new ArgumentNullException("SNMPRequest::Request");

            SNMPResponse response = new SNMPResponse();

            //BUG #FB196712: Limit Memory Usage on Retry Request (excessive queueing of requests)
            Request newReq = null;
            if (useDefaultInfo)
            {
                lock (defaultInfo)
                {
                    newReq = new Request(defaultInfo.request);
                }
                newReq.FillNonDefaultFields(snmpRequest.request);
            }
            else
                newReq = new Request(snmpRequest.request);


            //for SNMPv3 support
            Request.FillDefaultFields(newReq);

            if (newReq.AppReqType == SNMPQueryType.Walk)
            {
                // A walk needs a callback for its pages, even when run synchronously.
                if (newReq.ReplyInterface == null && newReq.ReplyDelegate == null)
                {
                    newReq.Error = (uint)SnmpEngineCode.OutOfResources;
                    response.SetInnerRequest(newReq);
                    return response;
                }
            }

            Request result = null;
            // The return value is not checked here; the failure shows up as the Error on the
            // result.
            InternalQuery(newReq, false, out result);
            if (result != null)
            {
                response.SetInnerRequest(result);
                InspectErrors(snmpRequest, response);
            }
            else
            {
                response.request.Error = (uint)SnmpEngineCode.Canceled;
                response.request.ExtraError = "Internal Error - SNMPManager::InternalQuery()";//FB 341847
            }

            return response;
        }

        private void InspectErrors(SNMPRequest request, SNMPResponse response)
        {
            if (response != null && request != null)
            {
                if (response.ErrorNumber != 0)
                {
                    if (response.ErrorNumber == (uint)SnmpEngineCode.OperationTimedOut)
                        PerfCounters.Instance.IncrementSnmpTimeoutCount();
                    PerfCounters.Instance.IncrementErrorCount();
                }

                // A request with OIDs that got none back counts once as missing, and the count
                // comparison is skipped.
                if ((response.OIDs == null) && (request.OIDs != null))
                {
                    PerfCounters.Instance.IncrementMissingOidCount();
                    return;
                }

                if ((response.OIDs != null) && (request.OIDs != null) && (response.OIDs.Count != request.OIDs.Count))
                {
                    PerfCounters.Instance.IncrementMissingOidCount();
                }
            }
        }

        #region Properties
        public int OutstandingQueries
        {
            get
            {
                checkIfDisposed();
                return outstandingQueries;
            }
        }

        public SNMPRequest DefaultInfo
        {
            get
            {
                checkIfDisposed();
                return defaultInfo;
            }
        }
        #endregion

        #region IDisposable Members
        public virtual void Dispose()
        {
            DoDispose(true);
            GC.SuppressFinalize(this);

        }

        private void DoDispose(bool disposing)
        {
            if (!disposed)
            {
                try
                {
                    // The lock spans the whole teardown, so no send or timer callback runs while
                    // fields are being nulled.
                    lock (this)
                    {
                        if (disposing)
                        {
                            // Cancel runs first, while the manager is not yet marked disposed, so
                            // it passes checkIfDisposed and clears all pending work.
                            Cancel();

                            // kill refreshSocketSettingTimer
                            if (refreshSocketSettingTimer != null)
                                refreshSocketSettingTimer.Dispose();
                            refreshSocketSettingTimer = null;

                            // kill recycling timer
                            if (socketRecyclingTimer != null)
                                socketRecyclingTimer.Dispose();
                            socketRecyclingTimer = null;

                            // dispose of socket data before socket
                            // so any pending async events to the socket
                            // don't cause an exception
                            if (socketKeepAliveTimer != null)
                            {
                                socketKeepAliveTimer.Dispose();
                                socketKeepAliveTimer = null;
                                // MaxValue expires every orphan, so all replaced sockets are
                                // closed now instead of waiting for their keep-alive.
                                DisposeOrphanSockets(DateTime.MaxValue);
                            }

                            // close the socket
                            if (socket != null)
                                socket.Dispose();
                            socket = null;

                            // kill the msg waiting handle
                            msgsWaitingEvent.Close();

                            // set the quit event
                            if (quitEvent != null)
                                quitEvent.Set();

                            // close the manager thread
                            if (managerThread != null)
                                managerThread.Join();

                            // kill the quit event
                            quitEvent.Close();

                            colTimeouts = null;
                            colRequests = null;
                            colV3Multis = null;

                            eventQueue = null;
                            msgsWaitingEvent = null;
                        }
                    }
                }
                finally
                {
                    // Set in finally, so a failed teardown is not retried and later calls throw
                    // ObjectDisposedException.
                    disposed = true;
                }
            }
        }

        private void checkIfDisposed()
        {
            if (disposed)
            {
                throw new ObjectDisposedException("SNMPManager");
            }
        }

        #region Socket activities

        /// <summary>
        /// Runs as the one-shot recycling timer callback. Each recycle either re-arms the timer or
        /// replaces the socket; the next SendRequest initialises the new socket and re-arms the
        /// timer.
        /// </summary>
        private void ShutdownSocket()
        {
            if (SNMPLog.IsLogEnabled("Verbose"))
                SNMPLog.LogMessage("Verbose", "Shuttingdown socket on port");

            lock (this)
            {
                // only when pending timout might be lost thanks to socket recreation
                if (!timeoutOccurred  && !socketRecyclingForce)
                {

                    if (SNMPLog.IsLogEnabled("Verbose"))
                        SNMPLog.LogMessage("Verbose", "Shuttingdown socket on port skipped");

                    // restart timer
                    if (socketRecyclingTimer != null)
                        socketRecyclingTimer.Change((int)socketRecyclingPeriod.TotalMilliseconds, -1);
                    return;
                }

                timeoutOccurred = false;
                // if we are using the keepAlive timer
                if (socketKeepAliveTimer != null)
                {
                    // enqeue the socket to the orphanSockets queue to later dispose of
                    lock (orphanSockets)
                    {
                        // The old socket is kept open for socketKeepAlivePeriod so replies still
                        // addressed to it can arrive. With 10 seconds, it closes about 10 seconds
                        // after the swap.
                        orphanSockets.Enqueue(new OrphanSocket(DateTime.UtcNow.Add(socketKeepAlivePeriod), socket));
                    }
                }
                else
                {
                    // dispose of the socket immediately
                    socket.Dispose();
                }
                // The new socket is not ready until the next SendRequest calls Init, which also
                // restarts the recycle timer.
                socket = socketFactory.CreateSocket();
            }
        }


        #endregion

        /// <summary>
        /// Tries to free up some resources
        /// </summary>
        /// <param name="state"></param>
        private void DisposeOrphanSockets(object state)
        {
            // Called by the 1-second keep-alive timer.
            DisposeOrphanSockets(DateTime.UtcNow);
        }
        /// <summary>
        /// Free resources for expired sockets
        /// </summary>
        /// <param name="now"></param>
        private void DisposeOrphanSockets(DateTime now)
        {
            lock (orphanSockets)
            {
                while (true)
                {
                    if (orphanSockets.Count == 0)
                        break;
                    OrphanSocket orphan = orphanSockets.Peek();
                    // we don't need to sort of check if last socket is expired because we are have just one timer
                    if (orphan.Expiration > now)
                        break;
                    orphan = orphanSockets.Dequeue();

                    if (SNMPLog.IsLogEnabled("Verbose"))
                        SNMPLog.LogMessage("Verbose", string.Format("Shuttingdown socket on port {0}", orphan.Socket.GetActualPort()));

                    orphan.Socket.Dispose();
                }
            }
        }


        private void RefreshSocketRecycling(object state)
        {
            // The registry is read outside the lock, so a slow read does not block senders.
            TimeSpan newValue = GetSocketRecyclingInterval();
            TimeSpan keepValue = GetSocketKeepAliveInterval();

            lock (this)
            {
                TimeSpan oldValue = socketRecyclingPeriod;

                socketRecyclingPeriod = newValue;
                socketKeepAlivePeriod = keepValue;

                // no changes
                if (oldValue == socketRecyclingPeriod)
                    return;

                // Changing the setting to 0 later removes the recycle timer.
                if (socketRecyclingPeriod == TimeSpan.Zero)
                {
                    // drop timer
                    if (socketRecyclingTimer != null)
                        socketRecyclingTimer.Dispose();
                    socketRecyclingTimer = null;
                    return;
                }

                // initialize timer
                if (socketRecyclingTimer == null)
                    socketRecyclingTimer = new Timer(n => this.ShutdownSocket(), this, -1, -1);

                // if socket were configured before we start timer
                if (socket.IsReady())
                    socketRecyclingTimer.Change((int)socketRecyclingPeriod.TotalMilliseconds, -1);

                // initialize orphan sockets cleanup timer
                if (socketKeepAlivePeriod != TimeSpan.Zero && socketKeepAliveTimer == null)
                    socketKeepAliveTimer = new Timer(DisposeOrphanSockets, null, 1000 /*start in 1 sec*/, 1000 /*poll every 1 sec*/);
            }
        }

        /// <summary>
        /// Helper method to read the application setting from registry
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        private static string GetConfiguration(string tag, string defaultValue)
        {
            string basePath = @"Software\ValteMex.Net\SWNetPerfMon\Settings";
            // Correct value of IntPtr.Size is determining if process running on box with 
            // x64 is x64 process. In case when process running as x32 this property will return 4
            if (IntPtr.Size == 8)
                basePath = @"Software\Wow6432Node\ValteMex.Net\SWNetPerfMon\Settings";
            using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(basePath))
            {
                if (registryKey != null)
                {
                    try
                    {
                        // A value that is not a string, such as a DWORD, also falls back to the
                        // default.
                        return registryKey.GetValue(tag, defaultValue) as String ?? defaultValue;
                    }
                    catch (Exception ex)
                    {
                        SNMPLog.LogMessage("Error", string.Format("Can't read configuration [{0}], {1}", tag, ex));
                    }
                }
                else
                    SNMPLog.LogMessage("Verbose", string.Format("Registry path doesn't exists [{0}]", basePath));

            }
            return defaultValue;
        }



        /// <summary>
        /// Gets socket recycling interval from registry (NPM application settings)
        /// </summary>
        /// <returns></returns>
        private static TimeSpan GetSocketRecyclingInterval()
        {
            string defaultSRI = "30";
            string sriString = GetConfiguration("SNMP_SocketRecyclingInterval", defaultSRI);
            int sri = 0;
            // Text that does not parse falls back to 30 seconds.
            if (!int.TryParse(sriString, out sri))
            {
                // default
                SNMPLog.LogMessage("Error", string.Format("SNMP_SocketRecyclingInterval is incorrect [{0}]. Default value will be used", sriString));
                sri = int.Parse(defaultSRI);
            }
            int mintSocketRecyclingInterval = 10;
            // Socket recycling shouldn't faster off SNMP timeout
            if (sri != 0 && sri < mintSocketRecyclingInterval)
            {
                SNMPLog.LogMessage("Error", string.Format("SNMP_SocketRecyclingInterval is too low [{0}]. Minimum value {1} will be used", sri, mintSocketRecyclingInterval));
                sri = mintSocketRecyclingInterval;
            }
                
            if (SNMPLog.IsLogEnabled("Verbose"))
                SNMPLog.LogMessage("Verbose", string.Format("SNMP_SocketRecyclingInterval is [{0}] ", sri));

            return TimeSpan.FromSeconds(sri);
        }

        /// <summary>
        /// Get interval to keep socket expired
        /// </summary>
        /// <returns></returns>
        private static TimeSpan GetSocketKeepAliveInterval()
        {
            string defaultSKA = "10";
            string skaString = GetConfiguration("SNMP_SocketKeepAliveInterval", defaultSKA);
            int ska = 0;
            // Text that does not parse falls back to 10 seconds. There is no minimum; 0 disposes
            // replaced sockets immediately.
            if (!int.TryParse(skaString, out ska))
            {
                // default
                SNMPLog.LogMessage("Error", string.Format("SNMP_SocketKeepAliveInterval is incorrect [{0}]. Default value will be used", skaString));
                ska = int.Parse(defaultSKA);
            }

            if (SNMPLog.IsLogEnabled("Verbose"))
                SNMPLog.LogMessage("Verbose", string.Format("SNMP_SocketKeepAliveInterval is [{0}] ", ska));

            return TimeSpan.FromSeconds(ska);
        }
        #endregion

    }
}
