// Stands in for the agent management messaging contract's Message: a message between the
// poller's job engine and an agent endpoint, with the files delivered alongside it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;

namespace ValteMex.AgentManagement.Messaging.Contract
{
    [DataContract(Namespace = "http://schemas.valtemex.com/2013/AgentManagement/Messaging")]
    public class Message : IDisposable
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

        [DataMember]
        public MessageResponseStatus ResponseStatus { get; set; }

        [DataMember]
        public TimeSpan Timeout { get; set; }

        /// <summary>
        /// Asks the messaging service for a Timeout or Error response when delivery fails.
        /// </summary>
        [DataMember]
        public bool GenerateResponseInCaseOfFailure { get; set; }

        [DataMember]
        public List<string> Files { get; set; }

        [DataMember]
        public bool OwnsFiles { get; set; }

        public bool IsResponse
        {
            get { return ResponseToMessageId != Guid.Empty; }
        }

        public Message GetResponseMessage(MessageResponseStatus status, string messageData)
        {
            return new Message(TargetPluginId, SourceEndpointId, SourcePluginId, MessageType, messageData)
            {
                ResponseToMessageId = MessageId,
                ResponseStatus = status,
                Timeout = Timeout
            };
        }

        /// <summary>
        /// Deletes the delivered files the message owns.
        /// </summary>
        public void Dispose()
        {
            if (!OwnsFiles || Files == null)
                return;
            foreach (string file in Files)
            {
                if (File.Exists(file))
                    File.Delete(file);
            }
            Files.Clear();
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "Id={0}, Type={1}, From={2}/{3}, To={4}/{5}{6}",
                MessageId, MessageType, SourceEndpointId, SourcePluginId, TargetEndpointId, TargetPluginId,
                IsResponse ? ", Response to " + ResponseToMessageId + " (" + ResponseStatus + ")" : string.Empty);
        }
    }
}
