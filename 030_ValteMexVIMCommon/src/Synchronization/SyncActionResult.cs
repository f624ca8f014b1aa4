/*
 * Records the outcome of one sync action for display: the node name and node type, a status, a
 * description and a help-link flag. The constructors chain from a diff, which supplies the node
 * name and node type, and each further overload adds the status, the description and then the
 * flag. Every write to Status also stamps the UTC time, which StatusUpdatedAt exposes; that time
 * is not a data member.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Synchronization
{
    [DataContract(Name = "SyncActionResult", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
    public class SyncActionResult
    {
        /// <summary>
        /// Used as the node name only when no diff is given.
        /// </summary>
        private const string Empty = "-";

        private DateTime _statusUpdatedAt;
        private SyncActionStatus _status;

        public SyncActionResult()
        {
            Status = SyncActionStatus.Initial;
            Node = Empty;
            NodeType = NodeType.Unknown;
        }

        public SyncActionResult(DataSourceDiff diff)
        {
            Status = SyncActionStatus.Initial;
            // NodeType throws for a host whose platform is neither VMware nor Hyper-V, so such a
            // diff cannot build a result.
            Node = diff.Name;
            NodeType = diff.NodeType;
        }

        public SyncActionResult(DataSourceDiff diff, SyncActionStatus status, string description) : this(diff)
        {
            Status = status;
            Description = description;
        }

        public SyncActionResult(DataSourceDiff diff, SyncActionStatus status, string description, bool showHelpLink) : this(diff, status, description)
        {
            ShowHelpLink = showHelpLink;
        }

        [DataMember]
        public string Node { get; set; }

        [DataMember]
        public NodeType NodeType { get; set; }

        [DataMember]
        public string Description { get; set; }

        public DateTime StatusUpdatedAt
        {
            get
            {
                return _statusUpdatedAt;
            }
        }

        [DataMember]
        public SyncActionStatus Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
                // The timestamp is not serialized, and deserialization writes Status through this
                // setter, so a deserialized result carries the time it was deserialized.
                _statusUpdatedAt = DateTime.UtcNow;
            }
        }

        [DataMember]
        public bool ShowHelpLink { get; set; }
    }
}
