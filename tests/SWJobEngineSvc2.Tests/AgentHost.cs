/*
 * AgentHost listens on a loopback port picked by the system, and Endpoint gives that address to
 * the engine. Accept must succeed before Send or Receive, since it sets the client they both use.
 * Send writes one framed message. Receive reads frames in order, dropping each non-matching one,
 * until one matches or the shared deadline passes.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using ValteMex.Agent.Plugin.Contract;

namespace ValteMex.JobEngineService.v2.Tests
{
    /// <summary>
    /// Plays the agent host for a plug-in: accepts the plug-in's connection and exchanges messages
    /// as the agent plug-in client does, a 4-byte big-endian length and the message's data
    /// contract XML.
    /// </summary>
    public sealed class AgentHost : IDisposable
    {
        private static readonly DataContractSerializer serializer = new DataContractSerializer(typeof(Message));
        /// <summary>
        /// Port 0 lets the operating system choose a free port, so tests never clash over it.
        /// </summary>
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private TcpClient client;

        public AgentHost()
        {
            listener.Start();
        }

        public string Endpoint
        {
            get { return "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public void Accept(TimeSpan timeout)
        {
            var accepted = listener.AcceptTcpClientAsync();
            // On timeout the pending accept stays outstanding; Dispose stops the listener.
            if (!accepted.Wait(timeout))
                throw new TimeoutException("The plug-in did not connect.");
            client = accepted.Result;
        }

        public void Send(Message message)
        {
            using (var buffer = new MemoryStream())
            {
                serializer.WriteObject(buffer, message);
                // HostToNetworkOrder makes the prefix big-endian on any host: a 300-byte message
                // is sent as 00 00 01 2C.
                byte[] length = BitConverter.GetBytes(IPAddress.HostToNetworkOrder((int)buffer.Length));
                client.GetStream().Write(length, 0, length.Length);
                buffer.WriteTo(client.GetStream());
            }
        }

        /// <summary>
        /// The next message from the plug-in that matches, skipping the others.
        /// </summary>
        public Message Receive(Func<Message, bool> match, TimeSpan timeout)
        {
            DateTime deadline = DateTime.UtcNow + timeout;
            while (true)
            {
                // Each read gets only the time left. After the deadline the span is negative, Read
                // raises it to 1 ms, and the read fails almost at once instead of waiting.
                Message message = Read(deadline - DateTime.UtcNow);
                if (match(message))
                    return message;
            }
        }

        private Message Read(TimeSpan timeout)
        {
            NetworkStream stream = client.GetStream();
            // ReadTimeout bounds each Read call separately, not the whole message.
            stream.ReadTimeout = (int)Math.Max(1, timeout.TotalMilliseconds);
            byte[] length = ReadExactly(stream, 4);
            byte[] data = ReadExactly(stream, IPAddress.NetworkToHostOrder(BitConverter.ToInt32(length, 0)));
            return (Message)serializer.ReadObject(new MemoryStream(data));
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            // Read may return fewer bytes than asked, so it loops until count bytes arrive. A
            // return of 0 means the peer closed the connection.
            for (int read = 0; read < count; )
            {
                int n = stream.Read(buffer, read, count - read);
                if (n == 0)
                    throw new EndOfStreamException("The plug-in closed the connection.");
                read += n;
            }
            return buffer;
        }

        public void Dispose()
        {
            if (client != null)
                client.Close();
            listener.Stop();
        }
    }
}
