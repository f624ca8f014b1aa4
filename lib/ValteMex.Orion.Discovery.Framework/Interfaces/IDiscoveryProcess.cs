using System;
using ValteMex.Orion.Discovery.Contract;

namespace ValteMex.Orion.Discovery.Framework.Interfaces
{
    /// <summary>
    /// One discovery: detection of the endpoints' protocols, inventory of the live endpoints,
    /// de-duplication and post processing.
    /// </summary>
    public interface IDiscoveryProcess
    {
        /// <summary>
        /// Carries changes of the job's progress made by the process and by its activities.
        /// </summary>
        event EventHandler<PhaseProgressEventArgs> OnPhaseProgress;

        event EventHandler<PhaseCompleteEventArgs> OnPhaseComplete;

        /// <summary>
        /// Runs the discovery to its end (or its cancellation) and returns the endpoints found.
        /// </summary>
        DiscoveryRun Run();

        void Cancel();
    }
}
