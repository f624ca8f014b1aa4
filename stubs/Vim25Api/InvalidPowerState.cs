// Stand-in for the VMware vSphere SOAP SDK (Vim25Api): the fault of a power operation not allowed in the current power state

using System;
using System.Xml.Serialization;

namespace Vim25Api
{
    [Serializable]
    public class InvalidPowerState : InvalidState
    {
        public VirtualMachinePowerState requestedState;
        public bool requestedStateSpecified;
        public VirtualMachinePowerState existingState;
    }
}
