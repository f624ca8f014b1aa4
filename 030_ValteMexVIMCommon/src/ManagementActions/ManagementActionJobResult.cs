/*
 * Base result of a management action job, written with XmlSerializer; the XmlInclude list lets a
 * base-typed reference carry any of the five derived results.
 */
using System;
using System.Xml.Serialization;
using ValteMex.VIM.Common.Enums;

namespace ValteMex.VIM.Common.ManagementActions
{
    [Serializable]
    [XmlInclude(typeof(VmManagementActionJobResult))]
    [XmlInclude(typeof(VmMigrationActionJobResult))]
    [XmlInclude(typeof(VmRelocationActionJobResult))]
    [XmlInclude(typeof(DsManagementActionJobResult))]
    [XmlInclude(typeof(DeleteDataStoreFileActionJobResult))]
    public class ManagementActionJobResult
    {
        public bool JobSucceed { get; set; }

        public string FailureMessage { get; set; }

        public bool IsCanceled { get; set; }

        public ManagementEnums.FaultType Fault { get; set; }

        public ManagementEnums.ActionName ActionName { get; set; }

        public ManagementEnums.ManagedObjectType ManagedObjectType { get; set; }

        public string UserId { get; set; }

        [XmlIgnore]
        public TimeSpan Duration { get; set; }

        /// <summary>
        /// XmlSerializer writes a TimeSpan as an empty element, so Duration is ignored and travels
        /// as a tick count instead; setting 10,000,000 ticks rebuilds a Duration of one second.
        /// </summary>
        public long DurationTicks
        {
            get { return Duration.Ticks; }
            set { Duration = TimeSpan.FromTicks(value); }
        }
    }
}
