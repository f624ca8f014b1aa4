/*
 * Abstract base for job result stores. Every IResultStore member is left to subclasses; the class
 * adds only the ResultAdded and ResultRemoved events, which subclasses raise through OnResultAdded
 * and OnResultRemoved with empty event data.
 */
using System;
using System.IO;

namespace ValteMex.JobEngine
{
    abstract class ResultStoreBase : IResultStore
    {
        #region IResultStore Members

        public abstract void AddJobResult(Guid jobId, Stream result);

        public abstract void AddJobResultStreamData(Guid jobId, Stream resultStreamData);

        public abstract byte[] GetJobResult(Guid jobId);

        public abstract Stream GetJobResultStream(Guid jobId);

        public abstract Stream GetJobResultStream(Guid jobId, string streamName);

        public abstract void DeleteJobResult(Guid jobId);

        public abstract Stream CreateJobResult(Guid jobId);

        public abstract long BytesUsed { get; }

        public abstract bool ContainsJobResult(Guid jobId);

        public abstract void DeleteOldEntries(DateTime threshold);

        public abstract void PersistJobResult(Guid jobId);

        public event EventHandler ResultAdded;
        public event EventHandler ResultRemoved;

        #endregion

        /// <summary>
        /// Does nothing when no handler is subscribed; the sender passed is the store itself.
        /// </summary>
        protected void OnResultAdded()
        {
            if (this.ResultAdded != null)
            {
                this.ResultAdded(this, EventArgs.Empty);
            }
        }

        protected void OnResultRemoved()
        {
            if (this.ResultRemoved != null)
            {
                this.ResultRemoved(this, EventArgs.Empty);
            }
        }
    }
}
