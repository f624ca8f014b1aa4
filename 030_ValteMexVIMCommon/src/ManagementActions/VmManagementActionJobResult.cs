/*
 * Result of an action on a virtual machine: its ID, name and resulting state, plus snapshots,
 * resource-type number pairs and auditing name/value pairs.
 */
using System;
using ValteMex.VIM.Common.Enums;
using ValteMex.VIM.Common.Models;

namespace ValteMex.VIM.Common.ManagementActions
{
    [Serializable]
    public class VmManagementActionJobResult : ManagementActionJobResult
    {
        public int VirtualMachineId { get; set; }

        public string VirtualMachineName { get; set; }

        public VirtualMachineStateType CurrentState { get; set; }

        public bool NeedRedirectToHost { get; set; }

        public SnapshotEntity[] Data { get; set; }

        /// <summary>
        /// Uses KVPair arrays rather than a dictionary, because XmlSerializer cannot write
        /// dictionaries.
        /// </summary>
        public KVPair<ManagementEnums.ResourceType, int>[] SprawlData { get; set; }

        public SerializableKeyValuePair<string, object>[] AuditingProperties { get; set; }
    }
}
