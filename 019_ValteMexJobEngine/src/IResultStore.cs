/*
 * Stores job results by id, both as whole byte arrays and as streams, including named streams
 * within one result. ResultAdded and ResultRemoved signal changes, BytesUsed reports total size,
 * and DeleteOldEntries trims entries by a time threshold.
 */
using System;
using System.IO;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// Job results keyed by job execution id.
    /// </summary>
    internal interface IResultStore
    {
        event EventHandler ResultAdded;
        event EventHandler ResultRemoved;

        void AddJobResult(Guid jobId, Stream result);

        void AddJobResultStreamData(Guid jobId, Stream resultStreamData);

        byte[] GetJobResult(Guid jobId);

        Stream GetJobResultStream(Guid jobId);

        Stream GetJobResultStream(Guid jobId, string streamName);

        void DeleteJobResult(Guid jobId);

        Stream CreateJobResult(Guid jobId);

        long BytesUsed { get; }

        bool ContainsJobResult(Guid jobId);

        void DeleteOldEntries(DateTime threshold);

        void PersistJobResult(Guid jobId);
    }
}
