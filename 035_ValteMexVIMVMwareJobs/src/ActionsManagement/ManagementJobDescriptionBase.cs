/*
 * Holds the settings shared by every management job: target host, connection details, timeout,
 * user, object type and the requested action.
 */
using System;
using System.Xml.Serialization;
using ValteMex.VIM.Common.Enums;
using ValteMex.VIM.Common.ManagementActions;

namespace ValteMex.VIM.VMware.Jobs.ActionsManagement
{
    /// <summary>
    /// The XmlInclude attributes let XmlSerializer write and read the VM and datastore subclasses
    /// when they are held as this base type.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(ManagementVMJobDescription))]
    [XmlInclude(typeof(ManagementDSJobDescription))]
    public class ManagementJobDescriptionBase
    {
        public int HostId { get; set; }
        public string TargetIp { get; set; }
        public string HostManagedObjectId { get; set; }
        public string ServiceURI { get; set; }
        public int APITimeout { get; set; }
        public string UserId { get; set; }
        public ManagementEnums.ManagedObjectType ManagedObjectType { get; set; }
        public string ActiveJob { get; set; }
        public ManagementAction Action { get; set; }
    }
}
