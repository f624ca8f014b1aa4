/*
 * Implements IAsyncResult for ICMP echo operations in two forms. A pending operation carries an
 * unsignaled event that the native send signals when it finishes, plus a Guid key that EndEcho
 * uses to look up and free its native buffers. A finished-on-arrival operation carries an error
 * EchoResponse and an event that is already signaled, so EndEcho returns that response without any
 * lookup. CompletedSynchronously is true only for the second form.
 */
using System;
using System.Threading;
using System.Net.Sockets;

namespace ValteMex.Net.ICMP
{
    /// <summary>
    /// Represents the state of an asychronous operation.
    /// </summary>
    class AsyncResult : IAsyncResult
    {
        ManualResetEvent _handle;
        Object _userObject;
        bool _completedAsync;
        Guid _key;
        EchoResponse _echoResponse;

        /// <summary>
        /// Pending form: Response stays null, and key must match the PendingRequests entry added
        /// before the send.
        /// </summary>
        public AsyncResult(ManualResetEvent handle, Guid key, Object asyncState)
        {
            if (handle == null)
            {
                throw new ArgumentNullException("handle");
            }
            _handle = handle;
            _userObject = asyncState;
            _key = key;
        }

        /// <summary>
        /// Immediate form: the event starts signaled so any wait returns at once, and Key stays
        /// Guid.Empty.
        /// </summary>
        public AsyncResult(EchoResponse response, Object asyncState)
        {
            if (response == null)
            {
                throw new ArgumentNullException("response");
            }

            _userObject = asyncState;

            _echoResponse = response;
            _handle = new ManualResetEvent(true);
            _completedAsync = true;
        }

        public EchoResponse Response
        {
            get
            {
                return _echoResponse;
            }
        }

        public Guid Key
        {
            get
            {
                return _key;
            }
        }

        public Object AsyncState
        {
            get
            {
                return _userObject;
            }
        }

        public WaitHandle AsyncWaitHandle
        {
            get
            {
                return _handle;
            }
        }

        public Boolean CompletedSynchronously
        {
            get
            {
                return _completedAsync;
            }
        }

        public bool IsCompleted
        {
            get
            {
                // A zero timeout polls the event without blocking, so this reports true once the
                // event is signaled.
                return _handle.WaitOne(0, false);
            }
        }
    }
}
