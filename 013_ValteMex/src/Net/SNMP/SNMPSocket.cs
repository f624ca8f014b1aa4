/*
 * Wraps a UDP endpoint for SNMP traffic. Init binds an IPv4 socket, plus an IPv6 socket when one
 * can be created, and starts a background thread per socket; each thread polls for datagrams and
 * passes them to the callback as ByteBuffers. SendData picks the socket by the destination's
 * address family. The threads and Dispose share quitEvent, the sockets and the readiness flags:
 * Dispose sets the event, joins the threads and closes any sockets still open. SetPort must come
 * before Init, Init works once per instance, and SendData returns false unless Init has succeeded
 * and the IPv4 receive thread is still running.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;


namespace ValteMex.Net.SNMP
{
    class SNMPSocket : ISNMPSocket, IDisposable
    {
        /// <summary>
        /// Set only by DoDispose; both receive threads test it without waiting at the top of each
        /// loop pass.
        /// </summary>
        private ManualResetEvent quitEvent;
        private Socket sock = null;
        private int port = 0;

        private bool supportsV6 = false;
        private Socket sockV6 = null;
        private int portV6 = 0;
        private Thread threadV6 = null;

        /// <summary>
        /// The IPv4 receive thread clears this, together with initRun and initSuccess, when it
        /// exits, so IsReady and GetActualPort then report the socket as unusable.
        /// </summary>
        private bool threadStillRunning = false;

        bool initRun = false;
        bool initSuccess = false;
        object cs;

        public SNMPSocket()
        {
            quitEvent = new ManualResetEvent(false);
            cs = new object();
        }

        Thread thread = null;

        public delegate void RecvDataDelegate(ByteBuffer buffer);

        /// <summary>
        /// Invoked on the receive threads, so with IPv6 available it can be entered from two
        /// threads at once.
        /// </summary>
        RecvDataDelegate recvFunc;

        private bool disposed = false;

        /// <summary>
        /// Passes false, so finalization only marks the instance disposed and leaves threads and
        /// sockets to their own finalization.
        /// </summary>
        ~SNMPSocket()
        {
            this.DoDispose(false);
        }

        /// <summary>
        /// Returns false on a second call or when the IPv4 socket cannot be created; an IPv6
        /// failure does not fail Init. Bind runs outside the try, so a bind error such as the port
        /// being taken propagates as an exception instead of returning false.
        /// </summary>
        public bool Init(RecvDataDelegate callBack)
        {
            checkIfDisposed();

            if (initRun)
                return false;

            if (callBack == null)
            {
                throw new System.ArgumentNullException();
            }

            this.recvFunc = callBack;


            try
            {
                sock = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.IP);
                if (sock != null)
                {

                    // Broadcast lets SendTo target broadcast addresses, and non-blocking mode
                    // suits RecvThread, which calls Receive only after Poll and Available show
                    // data.
                    sock.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, true);
                    sock.Blocking = false;
                }

            }
            catch (SocketException socketException)
            {
                if (SNMPLog.IsLogEnabled("Error"))
                    SNMPLog.LogMessage("Error", String.Format("Error Creating Socket!, Error: {0}", socketException.ErrorCode));

                return false;
            }
            catch (Exception e)
            {
                if (SNMPLog.IsLogEnabled("Error"))
                    SNMPLog.LogMessage("Error", String.Format("Error Creating Socket!, Error: {0}", e.Message));

                return false;
            }

            // Port 0 (the default) lets the system choose a free local port, which is read back below.
            IPEndPoint localEP = new IPEndPoint(IPAddress.Any, port);

            sock.Bind(localEP);

            IPEndPoint ep = (IPEndPoint)sock.LocalEndPoint;

            // Reading the bound endpoint back replaces a requested port of 0 with the one the
            // system picked, which GetActualPort then returns.
            port = ep.Port;

            threadStillRunning = true;
            thread = new Thread(new ParameterizedThreadStart(SNMPSocket.RecvThread));
            thread.IsBackground = true;
            thread.Start(this);

            // IPv6 is optional: when InitV6 returns false, only the IPv4 thread runs.
            if (this.InitV6())
            {
                this.threadV6 = new Thread(new ParameterizedThreadStart(SNMPSocket.RecvThreadV6));
                threadV6.IsBackground = true;
                threadV6.Start(this);
            }

            initRun = initSuccess = true;

            return true;
        }


        public bool IsReady()
        {
            return threadStillRunning && initRun && initSuccess;
        }

        /// <summary>
        /// Accepted only before Init: SetPort(161) followed by Init binds port 161 and returns
        /// true, while a call after Init changes nothing and returns false. The IPv6 socket binds
        /// with portV6, not this value.
        /// </summary>
        public bool SetPort(UInt16 port)
        {
            if (!initRun)
                this.port = port;

            return !initRun;
        }

        /// <summary>
        /// Sends from the buffer's CurrentPos to its end, advancing CurrentPos by each SendTo
        /// result, so the buffer is left fully consumed. A 40-byte buffer at position 0 normally
        /// goes out in one call that returns 40. Send errors are logged and return false, while a
        /// null buffer or a disposed instance throws.
        /// </summary>
        public bool SendData(ByteBuffer buffer, System.Net.IPAddress ip, int port)
        {

            checkIfDisposed();

            if (buffer == null)
            {
                throw new System.ArgumentNullException("Buffer");
            }

            if (!IsReady())
            {
                if (SNMPLog.IsLogEnabled("Error"))
                    SNMPLog.LogMessage("Error", "SNMPSocket::SendData() - Called before Init has ben run!");

                return false;
            }

            if (sock == null)
            {
                if (SNMPLog.IsLogEnabled("Error"))
                    SNMPLog.LogMessage("Error", "SNMPSocket::SendData() - Socket not valid!");

                return false;
            }

            try
            {


                IPEndPoint endPoint = new IPEndPoint(ip, port);

                bool V6 = endPoint.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6;

                // This case is only logged; execution still continues into the IPv6 branch below.
                if (V6 && !supportsV6)
                {
                    if (SNMPLog.IsLogEnabled("Error"))
                        SNMPLog.LogMessage("Error", "SNMPSocket::SendData() - Unable to send to V6 address, IPv6 not available");
                }


                if (!V6)
                {
                    while (buffer.RemainingDataSize > 0)
                    {
                        buffer.CurrentPos += sock.SendTo(buffer.Buffer, buffer.CurrentPos, buffer.RemainingDataSize, System.Net.Sockets.SocketFlags.None, endPoint);
                    }
                }
                else
                {
                    while (buffer.RemainingDataSize > 0)
                    {
                        buffer.CurrentPos += sockV6.SendTo(buffer.Buffer, buffer.CurrentPos, buffer.RemainingDataSize, System.Net.Sockets.SocketFlags.None, endPoint);
                    }
                }

            }
            catch (System.Net.Sockets.SocketException e)
            {
                if (SNMPLog.IsLogEnabled("Error"))
                    SNMPLog.LogMessage("Error", String.Format("SNMPSocket::SendData() Socket Exception: {0}", e.SocketErrorCode));

                return false;
            }
            catch (Exception e)
            {
                if (SNMPLog.IsLogEnabled("Error"))
                    SNMPLog.LogMessage("Error", String.Format("SNMPSocket::SendData() Exception: {0}", e.Message));

                return false;

            }

            return true;
        }


        /// <summary>
        /// Returns 0 before Init and again after the IPv4 receive thread has stopped, since that
        /// thread clears initRun.
        /// </summary>
        public int GetActualPort()
        {
            if (initRun)
                return port;

            return 0;
        }

        /// <summary>
        /// Runs until quitEvent is set or a non-tolerated error occurs. Each pass polls for up to
        /// 200000 microseconds (0.2 s), so an idle thread notices the event within about that time.
        /// It then reads while Available is non-zero, taking one datagram per Receive.
        /// </summary>
        internal static void RecvThread(Object lpData)
        {
            if (SNMPLog.IsLogEnabled("Error") || SNMPLog.IsLogEnabled("SNMPSocket"))
                SNMPLog.LogMessage(new String[] { "Debug", "SNMPSocket" }, "SNMPSocket RecvThread starting!");

            if (lpData == null)
            {
                throw new System.ArgumentNullException();
            }

            SNMPSocket socket = (SNMPSocket)lpData;

            Byte[] buffer = new Byte[1500];

            if (buffer == null)
            {
                throw new System.OutOfMemoryException();
            }

            while (!socket.quitEvent.WaitOne(0, false))
            {
                try
                {

                    //While data is waiting for us.
                    if (socket.sock.Poll(200000, SelectMode.SelectRead))
                    {
                        if (SNMPLog.IsLogEnabled("Verbose") || SNMPLog.IsLogEnabled("Recv"))
                            SNMPLog.LogMessage(new String[] { "Verbose", "Recv" }, "RecvThread - Data waiting!");

                        while (socket.sock.Available > 0)
                        {

                            // Available counts every queued byte and can exceed one datagram, so
                            // growing to it keeps the array large enough for the next datagram.
                            // The array is never shrunk.
                            if (buffer.Length < socket.sock.Available)
                                buffer = new Byte[socket.sock.Available];

                            // The ByteBuffer takes a copy, so the next receive can reuse the array.
                            int bytesRecvd = socket.sock.Receive(buffer);

                            ByteBuffer buff = new ByteBuffer(bytesRecvd, buffer, bytesRecvd);

                            if (socket.recvFunc != null)
                                socket.recvFunc(buff);
                        }
                    }
                }
                catch (SocketException e)
                {
                    //Masive Hack to get around failing on no ICMP. :(
                    if (e.SocketErrorCode == SocketError.ConnectionReset || e.SocketErrorCode == SocketError.NetworkReset || e.SocketErrorCode == SocketError.NetworkUnreachable)
                    {
                        // On Windows a UDP socket reports ConnectionReset when an earlier send
                        // drew an ICMP unreachable reply. These reset and unreachable codes are
                        // only logged at Verbose and the loop continues, while any other socket
                        // error ends the thread.
                        if (SNMPLog.IsLogEnabled("Verbose"))
                            SNMPLog.LogMessage("Verbose", String.Format("SNMPSocket::RecvData() Error Receiving Data!, Error: {0}", e.ErrorCode));
                    }
                    else
                    {
                        if (SNMPLog.IsLogEnabled("Error"))
                            SNMPLog.LogMessage("Error", String.Format("SNMPSocket::RecvData() Error Receiving Data!Critical, Error: {0}", e.ErrorCode));
                        break;
                    }
                }
                catch (Exception e)
                {
                    if (SNMPLog.IsLogEnabled("Error"))
                        SNMPLog.LogMessage("Error", String.Format("SNMPSocket::RecvData() Exception : {0}", e.Message));
                    break;
                }

            }//end while(!quitEvent.WaitOne(0,false))

            if (SNMPLog.IsLogEnabled("Verbose") || SNMPLog.IsLogEnabled("SNMPSocket"))
                SNMPLog.LogMessage(new String[] { "Verbose", "SNMPSocket" }, "SNMPSocket RecvThread stopping!");

            // Once the loop ends the instance no longer counts as ready. The IPv4 socket is closed
            // and nulled here so DoDispose finds nothing left to close.
            socket.threadStillRunning = false;
            socket.initRun = false;
            socket.initSuccess = false;

            if (socket.sock != null)
            {
                try
                {
                    try { socket.sock.Shutdown(SocketShutdown.Both); } catch (SocketException) { } // a datagram socket that never connected has nothing to shut down
                    socket.sock.Close();
                    socket.sock = null;
                }
                catch (Exception)
                {
                }
            }
        }


        public bool SupportsV6
        {
            get
            {
                return supportsV6;
            }
        }

        /// <summary>
        /// Creates the IPv6 socket with the same options as the IPv4 one and binds it to portV6,
        /// which is 0 on the first call, so the system picks the port. supportsV6 is set before
        /// Bind, and Bind sits outside the try, so a bind error propagates out of Init after the
        /// IPv4 thread has already started.
        /// </summary>
        public bool InitV6()
        {
            supportsV6 = false;

            try
            {
                sockV6 = new Socket(AddressFamily.InterNetworkV6, SocketType.Dgram, ProtocolType.IP);
                if (sockV6 != null)
                {

                    sockV6.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, true);
                    sockV6.Blocking = false;
                }

            }
            catch (SocketException socketException)
            {
                if (SNMPLog.IsLogEnabled("Error"))
                    SNMPLog.LogMessage("Error", String.Format("Error Creating Socket!, Error: {0}", socketException.ErrorCode));

                return false;
            }
            catch (Exception e)
            {
                if (SNMPLog.IsLogEnabled("Error"))
                    SNMPLog.LogMessage("Error", String.Format("Error Creating Socket!, Error: {0}", e.Message));

                return false;
            }//end Try Catch

            supportsV6 = true;

            IPEndPoint localEP = new IPEndPoint(IPAddress.IPv6Any, portV6);

            sockV6.Bind(localEP);

            IPEndPoint ep = (IPEndPoint)sockV6.LocalEndPoint;

            portV6 = ep.Port;

            return true;
        }

        /// <summary>
        /// Mirrors RecvThread for the IPv6 socket with two differences: only ConnectionReset is
        /// tolerated, and on exit it leaves threadStillRunning, initRun and initSuccess untouched.
        /// The instance therefore still reports ready for IPv4 after this thread stops.
        /// </summary>
        internal static void RecvThreadV6(Object lpData)
        {
            if (SNMPLog.IsLogEnabled("Verbose") || SNMPLog.IsLogEnabled("SNMPSocket"))
                SNMPLog.LogMessage(new String[] { "Verbose", "SNMPSocket" }, "SNMPSocket RecvThread starting!");

            if (lpData == null)
            {
                throw new System.ArgumentNullException();
            }

            SNMPSocket socket = (SNMPSocket)lpData;

            Byte[] buffer = new Byte[1500];

            if (buffer == null)
            {
                throw new System.OutOfMemoryException();
            }

            while (!socket.quitEvent.WaitOne(0, false))
            {
                try
                {

                    //While data is waiting for us.
                    if (socket.sockV6.Poll(200000, SelectMode.SelectRead))
                    {
                        if (SNMPLog.IsLogEnabled("Verbose") || SNMPLog.IsLogEnabled("Recv"))
                            SNMPLog.LogMessage(new String[] { "Verbose", "Recv" }, "RecvThread - Data waiting!");

                        while (socket.sockV6.Available > 0)
                        {

                            if (buffer.Length < socket.sockV6.Available)
                                buffer = new Byte[socket.sockV6.Available];

                            int bytesRecvd = socket.sockV6.Receive(buffer);

                            ByteBuffer buff = new ByteBuffer(bytesRecvd, buffer, bytesRecvd);

                            if (socket.recvFunc != null)
                                socket.recvFunc(buff);
                        }
                    }
                }
                catch (SocketException e)
                {
                    if (e.SocketErrorCode != SocketError.ConnectionReset)
                    {
                        if (SNMPLog.IsLogEnabled("Error"))
                            SNMPLog.LogMessage("Error", String.Format("SNMPSocket::RecvThreadV6() Error Receiving Data!, Error: {0}", e.ErrorCode));

                        break;
                    }

                }

                catch (Exception e)
                {
                    if (SNMPLog.IsLogEnabled("Error"))
                        SNMPLog.LogMessage("Error", String.Format("SNMPSocket::RecvThreadV6() Exception : {0}", e.Message));
                    break;
                }//end Try Catch

            }//end while(!quitEvent.WaitOne(0,false))

            if (SNMPLog.IsLogEnabled("Verbose") || SNMPLog.IsLogEnabled("SNMPSocket"))
                SNMPLog.LogMessage(new String[] { "Verbose", "SNMPSocket" }, "SNMPSocket RecvThread stopping!");

            if (socket.sockV6 != null)
            {
                try
                {
                    try { socket.sockV6.Shutdown(SocketShutdown.Both); } catch (SocketException) { } // a datagram socket that never connected has nothing to shut down
                    socket.sockV6.Close();
                    socket.sockV6 = null;
                }
                catch (Exception)
                {
                }
            }
        }

        public virtual void Dispose()
        {
            this.DoDispose(true);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing true, sets quitEvent and joins the IPv4 thread and then the IPv6 thread,
        /// so neither is still using the sockets or the event when they are closed. Sockets already
        /// closed by the threads are null and skipped. The event is closed last because the threads
        /// read it until they exit. disposed is set in finally, so a failure partway still leaves
        /// the instance marked disposed.
        /// </summary>
        private void DoDispose(bool disposing)
        {
            if (!(this.disposed))
            {
                try
                {
                    if (disposing)
                    {
                        if (this.thread != null)
                        {
                            this.quitEvent.Set();
                            this.thread.Join();

                            if (this.threadV6 != null)
                                this.threadV6.Join();
                        }

                        if (this.sock != null)
                        {

                            try { sock.Shutdown(SocketShutdown.Both); } catch (SocketException) { } // a datagram socket that never connected has nothing to shut down
                            sock.Close();
                            sock = null;

                        }

                        if (this.sockV6 != null)
                        {
                            try { sockV6.Shutdown(SocketShutdown.Both); } catch (SocketException) { } // a datagram socket that never connected has nothing to shut down
                            sockV6.Close();
                            sockV6 = null;
                        }

                        if (this.quitEvent != null)
                        {
                            quitEvent.Close();
                            this.quitEvent = null;
                        }
                    }

                }//try
                finally
                {
                    this.disposed = true;
                }//finally
            }//if
        }

        /// <summary>
        /// Init and SendData call this, so using the instance after Dispose throws
        /// ObjectDisposedException.
        /// </summary>
        private void checkIfDisposed()
        {
            if (this.disposed)
            {
                throw new ObjectDisposedException("SNMPSocket");
            }
        }

    }
}
