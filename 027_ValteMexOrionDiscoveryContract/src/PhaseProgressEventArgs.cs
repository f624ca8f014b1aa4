/*
 * Event data that carries a callback which applies a change to a job progress object; a null
 * callback is rejected at construction.
 */
using System;
using ValteMex.Orion.Core.Models.Discovery;

namespace ValteMex.Orion.Discovery.Contract
{
    public class PhaseProgressEventArgs : EventArgs
    {
        public Action<OrionDiscoveryJobProgressInfo> ProgressAction;

        public PhaseProgressEventArgs(Action<OrionDiscoveryJobProgressInfo> action)
        {
            if (action == null)
                throw new ArgumentNullException("Progress action");

            ProgressAction = action;
        }
    }
}
