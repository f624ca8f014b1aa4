// Stands in for the agent host's plug-in communication channel. The agent host is not rebuilt:
// this channel connects over TCP to the endpoint ("host:port") that the host hands to the plug-in
// and exchanges messages as 4-byte big-endian lengths followed by the data contract XML of each
// message. Whoever listens on the endpoint plays the agent host.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Threading;
using ValteMex.Agent.Plugin.Contract;

namespace ValteMexAgentPluginClient
{
    public sealed class Communications : IMessagingService
    {
        private static readonly Communications instance = new Communications();
        private static readonly DataContractSerializer serializer = new DataContractSerializer(typeof(Message));

        private readonly object writeLock = new object();
        private readonly ManualResetEvent closed = new ManualResetEvent(true);
        private TcpClient client;
        private NetworkStream stream;
        private string clientId;

        public static Communications Instance
        {
            get { return instance; }
        }

        public event EventHandler<Message> OnMessageReceived;

        public event EventHandler<Message> OnMessageFailed;

        /// <summary>
        /// Connects to the host's endpoint and starts receiving messages on a background thread.
        /// </summary>
        public void Start(string endpoint, string clientId)
        {
            if (endpoint == null) throw new ArgumentNullException("endpoint");

            int separator = endpoint.LastIndexOf(':');
            client = new TcpClient();
            client.Connect(IPAddress.Parse(endpoint.Substring(0, separator)), int.Parse(endpoint.Substring(separator + 1)));
            stream = client.GetStream();
            this.clientId = clientId;
            closed.Reset();

            var reader = new Thread(ReceiveMain) { Name = "AgentPluginClient", IsBackground = true };
            reader.Start(stream);
        }

        /// <summary>
        /// Blocks until the host closes the connection or Stop is called.
        /// </summary>
        public void Wait()
        {
            closed.WaitOne();
        }

        public void Stop()
        {
            if (client != null)
            {
                client.Close();
                client = null;
            }
            closed.Set();
        }

        public SendMessageResult SendMessage(Message message, int maxPending)
        {
            try
            {
                message.SourcePluginId = message.SourcePluginId ?? clientId;
                using (var buffer = new MemoryStream())
                {
                    serializer.WriteObject(buffer, message);
                    byte[] length = BitConverter.GetBytes(IPAddress.HostToNetworkOrder((int)buffer.Length));
                    lock (writeLock)
                    {
                        stream.Write(length, 0, length.Length);
                        buffer.WriteTo(stream);
                    }
                }
                return new SendMessageResult(true, 0);
            }
            catch (Exception)
            {
                OnMessageFailed?.Invoke(this, message);
                return new SendMessageResult(false, maxPending);
            }
        }

        private void ReceiveMain(object state)
        {
            var input = (NetworkStream)state;
            try
            {
                byte[] length = new byte[4];
                while (ReadExactly(input, length))
                {
                    byte[] data = new byte[IPAddress.NetworkToHostOrder(BitConverter.ToInt32(length, 0))];
                    if (!ReadExactly(input, data))
                        break;
                    var message = (Message)serializer.ReadObject(new MemoryStream(data));
                    ThreadPool.QueueUserWorkItem(n => OnMessageReceived?.Invoke(this, message));
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            finally
            {
                closed.Set();
            }
        }

        private static bool ReadExactly(Stream input, byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int count = input.Read(buffer, read, buffer.Length - read);
                if (count == 0)
                    return false;
                read += count;
            }
            return true;
        }
    }
}
