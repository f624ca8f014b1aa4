using System;
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Xml;

namespace ValteMex.NTM.JobSchedulingService.Contract
{
	[DataContract(Name = "ScheduledJobRemoteResult", Namespace = "http://www.contracts.example/NTM/DataContract/2012/03")]
    public class ScheduledJobRemoteResult : ScheduledJobResultBase
	{
		[DataMember(Name = "JobId")]
		public Guid JobId { get; set; }

		public EndpointAddress Endpoint { get; set; }

		// EndpointAddress itself is no data contract; it travels in its WS-Addressing 1.0 form.
		[DataMember(Name = "Endpoint")]
		private EndpointAddress10 EndpointData
		{
			get { return Endpoint == null ? null : EndpointAddress10.FromEndpointAddress(Endpoint); }
			set { Endpoint = value == null ? null : value.ToEndpointAddress(); }
		}

		[DataMember(Name = "FilePath")]
		public string FilePath { get; set; }

		[DataMember(Name = "Password")]
		public string Password { get; set; }

        /// <summary>
        /// One factory shared by all instances and created on first use, since building a
        /// ChannelFactory is costly.
        /// </summary>
        private static readonly Lazy<ChannelFactory<IStreamedDataService>> Factory = new Lazy<ChannelFactory<IStreamedDataService>>(() => 
            new ChannelFactory<IStreamedDataService>(new NetTcpBinding { TransferMode = TransferMode.Streamed, MaxReceivedMessageSize = long.MaxValue, ReaderQuotas = XmlDictionaryReaderQuotas.Max }));

		public override Stream GetJobResults()
		{

            // A failed call aborts the channel. Otherwise it stays open while the returned stream
            // is read; streamed transfer holds no session, and the connection is freed with the stream.
            var client = Factory.Value.CreateChannel(Endpoint);
		    if (client != null)
		    {
                try
                {
                    return client.GetStreamedData(JobId, FilePath);
                }
                catch
                {
                    ((IClientChannel)client).Abort();
                    throw;
                }
		    }

            throw new CommunicationException("proxy is null");
		}
	}
}
