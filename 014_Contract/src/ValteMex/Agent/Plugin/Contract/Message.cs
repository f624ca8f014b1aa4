using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

namespace ValteMex.Agent.Plugin.Contract
{
    /// <summary>
    /// A message passed between a plugin and the agent's messaging service. The agent stamps the
    /// source endpoint on delivery; a response carries the id of the message it answers.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = Constants.MessagingServiceNamespace)]
    public class Message
    {
        public Message(string sourcePluginId, string targetEndpointId, string targetPluginId, string messageType, string messageData)
        {
            MessageId = Guid.NewGuid();
            SourcePluginId = sourcePluginId;
            TargetEndpointId = targetEndpointId;
            TargetPluginId = targetPluginId;
            MessageType = messageType;
            MessageData = messageData;
            Timeout = TimeSpan.FromMinutes(2);
            Files = new List<string>();
        }

        [DataMember]
        public Guid MessageId { get; set; }

        /// <summary>
        /// Id of the request this message answers; empty for a request.
        /// </summary>
        [DataMember]
        public Guid ResponseToMessageId { get; set; }

        [DataMember]
        public string SourceEndpointId { get; set; }

        [DataMember]
        public string SourcePluginId { get; set; }

        [DataMember]
        public string TargetEndpointId { get; set; }

        [DataMember]
        public string TargetPluginId { get; set; }

        [DataMember]
        public string MessageType { get; set; }

        [DataMember]
        public string MessageData { get; set; }

        /// <summary>
        /// Name of a <see cref="MessageResponseStatus"/> member; null for a request.
        /// </summary>
        [DataMember]
        public string ResponseStatus { get; set; }

        [DataMember]
        public TimeSpan Timeout { get; set; }

        /// <summary>
        /// Paths of files delivered with the message.
        /// </summary>
        [DataMember]
        public List<string> Files { get; set; }

        /// <summary>
        /// True when the files are to be deleted once the message has been delivered.
        /// </summary>
        [DataMember]
        public bool OwnsFiles { get; set; }

        public bool IsResponse
        {
            get { return ResponseToMessageId != Guid.Empty; }
        }

        /// <summary>
        /// The response goes back to the endpoint and plugin this message came from.
        /// </summary>
        public Message GetResponseMessage(MessageResponseStatus status, string messageData)
        {
            return new Message(TargetPluginId, SourceEndpointId, SourcePluginId, MessageType, messageData)
            {
                ResponseToMessageId = MessageId,
                ResponseStatus = status.ToString(),
                Timeout = Timeout
            };
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "Id={0}, Type={1}, From={2}/{3}, To={4}/{5}{6}",
                MessageId, MessageType, SourceEndpointId, SourcePluginId, TargetEndpointId, TargetPluginId,
                IsResponse ? ", Response to " + ResponseToMessageId + " (" + ResponseStatus + ")" : string.Empty);
        }
    }
}
