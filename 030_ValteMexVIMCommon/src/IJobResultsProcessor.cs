/*
 * Processes the results or the failure of the scheduled job named by ScheduledJobId, within
 * ResultsGroupId.
 */
using System;

namespace ValteMex.VIM.Common
{
    public interface IJobResultsProcessor
    {
        int ResultsGroupId { get; }
        Guid ScheduledJobId { get; }
        void ProcessJobResults();
        void ProcessJobFailure();
        bool TransferResultToDataProcessor { get; }
    }
}
