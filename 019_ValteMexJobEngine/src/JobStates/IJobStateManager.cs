/*
 * Internal contract that hands out a state service per execution and clears stored states for one
 * job or by a validity predicate.
 */
using System;

namespace ValteMex.JobEngine.JobStates
{
    internal interface IJobStateManager
    {
        int ThresholdByteLimit { get; set; }

        IInternalJobStateService GetService(Guid scheduledJobID, Guid executionJobID);

        void RemoveAllOrphanStates(Func<Guid, bool> isValidJob);

        void Clear(Guid scheduledJobID);
    }
}
