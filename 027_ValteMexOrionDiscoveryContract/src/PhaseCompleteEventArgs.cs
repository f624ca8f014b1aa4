/*
 * Event data that names a finished phase and its discovery run; both are required and fixed once
 * constructed.
 */
using System;

namespace ValteMex.Orion.Discovery.Contract
{
    public class PhaseCompleteEventArgs : EventArgs
    {
        public string PhaseName { get; private set; }
        public DiscoveryRun DiscoveryRun { get; private set; }

        public PhaseCompleteEventArgs(string phaseName, DiscoveryRun discoveryRun)
        {
            // An empty phase name is accepted; only null is rejected.
            if (phaseName == null)
            {
                throw new ArgumentNullException("phaseName");
            }

            if (discoveryRun == null)
            {
                throw new ArgumentNullException("discoveryRun");
            }

            PhaseName = phaseName;
            DiscoveryRun = discoveryRun;
        }
    }
}
