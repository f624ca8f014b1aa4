/*
 * Immutable record pairing a worker process with its Guid and job priority. The constructor
 * rejects a null process but accepts any id, including Guid.Empty.
 */
using System;

namespace ValteMex.JobEngine.Engine
{
    class WorkerProcessInfo
    {
        private readonly Guid id;
        private readonly WorkerProcess process;
        private readonly JobPriority priority;

        public Guid Id
        {
            get { return id; }
        }

        public WorkerProcess Process
        {
            get { return process; }
        }

        public JobPriority Priority
        {
            get { return priority; }
        }

        public WorkerProcessInfo(Guid id, WorkerProcess process, JobPriority priority)
        {
            if (process == null)
            {
                throw new ArgumentNullException("process");
            }

            this.id = id;
            this.process = process;
            this.priority = priority;
        }
    }
}
