/*
 * Describes one host or vCenter data source as seen from both the VIM side and the VMan side, and
 * serializes as a data contract. It carries the ids, parent ids, credentials and engine from both
 * sides. It also holds a change tracker for the polling source, which keeps the initial value and
 * the current value. The copy constructor keeps the diff guid and rebuilds the tracker from the
 * original's initial and current values. The derived properties decide whether the diff is top
 * level and which node type it shows as.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.VIM.Common.Models;

namespace ValteMex.VIM.Common.Synchronization
{
    [DataContract(Name ="DataSourceDiff", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
    public class DataSourceDiff
    {
        /// <summary>
        /// Source, SourceHasChanged and SourceInitialValue all read through this tracker. The
        /// tracker itself is the data member; Source is not.
        /// </summary>
        [DataMember]
        internal ChangeTracker<PollingSource> _Source;

        /// <summary>
        /// The backing field is serialized instead of Name, so an unset name stays null and Name
        /// keeps falling back to IPAddress after a round trip.
        /// </summary>
        [DataMember]
        private string _name = null;

        public DataSourceDiff()
        {
            // Every new diff gets its own guid. SyncAction and SyncException carry it as DiffId to
            // point back to this diff.
            DiffGuid = Guid.NewGuid();
            _Source = new ChangeTracker<PollingSource>();
        }

        public DataSourceDiff(DataSourceDiff source)
        {
            DiffGuid = source.DiffGuid;
            // The original's initial value is assigned first and its current value second.
            // Swapping the two assignments would change what the copy's tracker starts from.
            _Source = new ChangeTracker<PollingSource>
                {
                    Value = source._Source.InitialValue
                };
            _Source.Value = source._Source.Value;
            VManId = source.VManId;
            VManParent = source.VManParent;
            IPAddress = source.IPAddress;
            Name = source.Name;
            Type = source.Type;
            VimId = source.VimId;
            VimParent = source.VimParent;
            Platform = source.Platform;
            VimCredentialId = source.VimCredentialId;
            VimCredentialName = source.VimCredentialName;
            VManCredentialId = source.VManCredentialId;
            VManCredentialName = source.VManCredentialName;
            EngineId = source.EngineId;
            // The test connection status is not copied, so every copy starts as Unknown. It is
            // also not a data member.
            TestConnectionStatus = ConnectionStatus.Unknown;
        }

        [DataMember]
        public Guid DiffGuid { get; set; }

        [DataMember]
        public Guid? VManId { get; set; }

        [DataMember]
        public Guid? VManParent { get; set; }

        [DataMember]
        public string IPAddress { get; set; }

        public string Name
        {
            // While no name has been set, the IP address is used, so a diff built from an address
            // alone still has a display name.
            get { return _name ?? IPAddress; }
            set { _name = value; }
        }

        /// <summary>
        /// Host | VCenter
        /// </summary>
        [DataMember]
        public DataSourceType Type { get; set; }

        [DataMember]
        public int? VimId { get; set; }

        [DataMember]
        public int? VimParent { get; set; }

        [DataMember]
        public VirtualizationPlatform Platform { get; set; }

        [DataMember]
        public long? VimCredentialId { get; set; }

        [DataMember]
        public string VimCredentialName { get; set; }

        [DataMember]
        public Guid? VManCredentialId { get; set; }
        
        [DataMember]
        public string VManCredentialName { get; set; }

        public PollingSource Source
        {
            get { return _Source.Value; }
            set { _Source.Value = value; }
        }

        [DataMember]
        public Int32? EngineId { get; set; }

        public bool IsTopLevel
        {
            get
            {
                // True when neither parent id is set. A Hyper-V host counts as top level even when
                // it has a parent; a VMware host with VimParent 3 does not.
                return !(VManParent.HasValue || VimParent.HasValue) || (this.Type == DataSourceType.Host && this.Platform == VirtualizationPlatform.HyperV);
            }
        }

        public bool SourceHasChanged
        {
            get
            { return _Source.HasChanged; }
        }

        public PollingSource SourceInitialValue
        {
            get
            { return _Source.InitialValue; }
        }

        public void ForceSetSource(PollingSource initialValue)
        {           
            // Replaces the tracker with a new one whose first value is the given one. Any earlier
            // tracking is discarded, and later SourceHasChanged reads come from the new tracker.
            _Source = new ChangeTracker<PollingSource>
            {
                Value = initialValue
            };
        }

        public ConnectionStatus TestConnectionStatus { get; set; }

        public NodeType NodeType
        {
            get
            {
                // A vCenter type is checked before platform. A host maps by platform, for example
                // a VMware host gives EsxHost, and any other platform throws.
                if (Type == DataSourceType.VCenter)
                {
                    return NodeType.VCenter;
                }
                if (Platform == VirtualizationPlatform.Vmware)
                {
                    return NodeType.EsxHost;
                }
                if (Platform == VirtualizationPlatform.HyperV)
                {
                    return NodeType.HyperV;
                }
                throw new ArgumentOutOfRangeException("NodeType");
            }
        }

        [DataContract(Name = "DataSourceType", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
        public enum DataSourceType
        {
            [EnumMember(Value = "Host")]
            Host,
            [EnumMember(Value = "VCenter")]
            VCenter
        }
    }
}
