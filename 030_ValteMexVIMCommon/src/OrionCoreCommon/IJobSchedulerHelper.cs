/*
 * Reads a named result stream of a job and deletes a job's results; it is disposable.
 */
using System;
using System.IO;

namespace ValteMex.Orion.Core.Common.JobEngine
{
    public interface IJobSchedulerHelper : IDisposable
    {
        Stream GetJobResultStream(Guid jobId, string streamName);

        void DeleteJobResult(Guid jobId);
    }
}
