/*
 * Bundles one polling task with the host it polled and the virtual machines found on it, as a
 * single data contract. Each member starts as an empty object or empty list when built with new,
 * so callers can add to VirtualMachines directly, though the setters still accept null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ValteMex.VIM.Common.SerializableRawStructures;

namespace ValteMex.VIM.Common.Models
{
    [Serializable]
    [DataContract(Name = "HostPollerResult", Namespace = VICommonContracts.NAMESPACE)]
    public class HostPollerResult
    {
        private PollingTask pollingTask = new PollingTask();
        private Host host = new Host();
        private List<VirtualMachine> virtualMachines = new List<VirtualMachine>();

        [DataMember]
        public PollingTask PollingTask
        {
            get { return pollingTask; }
            set { pollingTask = value; }
        }

        [DataMember]
        public Host Host
        {
            get { return host; }
            set { host = value; }
        }

        [DataMember]
        public List<VirtualMachine> VirtualMachines
        {
            get { return virtualMachines; }
            set { virtualMachines = value; }
        }
    }
}
