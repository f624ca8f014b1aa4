/*
 * Takes an active job's execution mode and exposes it as a JobExecutionInfoService through the
 * public service interface.
 */
using System;

namespace ValteMex.JobEngine.WorkerProcess
{
    internal class InternalJobExecutionInfoService
    {
        readonly IInternalJobExecutionInfoService service;
        public InternalJobExecutionInfoService(ActiveJob activeJob)
        {
            if (activeJob == null) throw new ArgumentNullException("activeJob");

            service = new JobExecutionInfoService((JobExecutionMode)activeJob.JobExecutionInfo.ExecutionMode);
        }

        public IJobExecutionInfoService Service
        {
            get { return service; }
        }
    }
}
