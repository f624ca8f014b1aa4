/*
 * Adds the datacenter and datastore name that datastore management jobs need.
 */
using System;

namespace ValteMex.VIM.VMware.Jobs.ActionsManagement
{
    [Serializable]
    public class ManagementDSJobDescription : ManagementJobDescriptionBase
    {
        public string DataCenterMoid { get; set; }
        public string DataStoreName { get; set; }
    }
}
