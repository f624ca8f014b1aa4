/*
 * Result of a single instance action: the base success flag and message, plus the affected
 * instance id and its state before and after the action.
 */
namespace ValteMex.VIM.VMware.Jobs.CloudMonitoring
{
    using System;

    using ValteMex.VIM.Common.Models;
    using ValteMex.VIM.VMware.Jobs.OneTimeJobs;

    [Serializable]
    public class ManagementActionJobResult : OneTimeJobResultBase
    {
        public CloudInstanceState CurrentState { get; set; }

        public CloudInstanceState PreviousState { get; set; }

        public String InstanceId { get; set; }
    }
}
