/*
 * Describes one conflict found during synchronization. It is tied to a diff through the diff's
 * guid and through the diff's polling source taken at creation. The constructors chain: the first
 * assigns a new id, the typed one sets Type and picks its default resolve mode, and the diff one
 * records the diff. SyncExceptionKey combines the diff id, the stored source and the type into one
 * string.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.VIM.Common.Models;

namespace ValteMex.VIM.Common.Synchronization
{
    [DataContract(Name = "SyncException", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
    public class SyncException
    {
        /// <summary>
        /// Read from diff.Source in the constructor and used only to build SyncExceptionKey.
        /// </summary>
        [DataMember]
        private PollingSource _diffSource;

        public SyncException()
        {
            Id = Guid.NewGuid();
        }

        public SyncException(SyncExceptionType type) : this()
        {
            Type = type;
            // Runs after Type is set, because the default mode depends on it. A type not in the
            // switch throws, so only the four listed types can be built this way.
            SetDefaultResolveMode();
        }

        public SyncException(SyncExceptionType type, DataSourceDiff diff) : this(type)
        {
            // This check runs after the chained constructors, so an unlisted type throws before a
            // null diff is reported.
            if (diff == null)
            {
                throw new ArgumentNullException("diff", "Argument 'diff' cannot be null.");
            }
            DiffId = diff.DiffGuid;
            _diffSource = diff.Source;
        }

        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public SyncExceptionType Type { get; private set; }

        [DataMember]
        public Guid DiffId { get; private set; }

        [DataMember]
        public SyncExceptionResolveMode ResolveMode { get; set; }

        [DataMember]
        public bool IsSelectedResolvedMode { get; set; }

        private void SetDefaultResolveMode()
        {
            switch (Type)
            {
                case SyncExceptionType.CredentialConflict:
                    ResolveMode = SyncExceptionResolveMode.CredentialConflictUseVManCredential;
                    break;
                case SyncExceptionType.BadCollectionTarget:
                    ResolveMode = SyncExceptionResolveMode.BadCollectionTargetPollParent;
                    break;
                case SyncExceptionType.PartialEnvironment:
                    ResolveMode = SyncExceptionResolveMode.PartialEnvironmentChangeSource;
                    break;
                case SyncExceptionType.LicenseExceeded:
                    // LicenseExceeded has no default resolution and starts as NotSelected.
                    ResolveMode = SyncExceptionResolveMode.NotSelected;
                    break;
                default:
                    throw new NotImplementedException(string.Format("Not implemented for type '{0}'.", Type));
            }
        }

        public string SyncExceptionKey { get
        {
            // Two exceptions of the same type for the same diff and source give equal keys even
            // though their Ids differ.
            return $"{DiffId}{_diffSource}{Type}";
        } }
    }
}
