/*
 * Holds job ids in two FIFO queues, one per priority, and hands them out one at a time on a
 * background thread by raising JobAvailable. EnqueueJob adds to a queue under a lock and signals
 * jobEnqueued. The thread then wakes and drains both queues through TryDequeue until they are
 * empty or Stop has been called, and then waits again. Nothing is raised until Start runs. Stop
 * sets the stop event and joins the thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using ValteMex.Logging;

namespace ValteMex.JobEngine.WorkerProcess
{
    /// <summary>
    /// Hands out high priority jobs first. After recurringJobInterleave high priority jobs in a
    /// row one normal job is handed out, so normal jobs are not starved.
    /// </summary>
    internal class PrioritizedJobQueueManager : IJobQueueManager
    {
        private static readonly Log log = new Log();

        private readonly int recurringJobInterleave;
        private readonly Queue<Guid> highPriorityJobs = new Queue<Guid>();
        private readonly Queue<Guid> normalPriorityJobs = new Queue<Guid>();
        /// <summary>
        /// If several enqueues happen before the thread wakes, they collapse into one signal;
        /// nothing is lost because the inner loop drains until TryDequeue fails.
        /// </summary>
        private readonly AutoResetEvent jobEnqueued = new AutoResetEvent(false);
        private readonly ManualResetEvent stop = new ManualResetEvent(false);
        private int sequentialHighPriorityPicks;
        private Thread thread;

        public event EventHandler<JobAvailableEventArgs> JobAvailable;

        public PrioritizedJobQueueManager(int recurringJobInterleave)
        {
            this.recurringJobInterleave = recurringJobInterleave;
        }

        public void EnqueueJob(Guid jobId, JobPriority priority)
        {
            // One lock, taken on highPriorityJobs, guards both queues and
            // sequentialHighPriorityPicks.
            lock (highPriorityJobs)
            {
                if (priority == JobPriority.High)
                    highPriorityJobs.Enqueue(jobId);
                else
                    normalPriorityJobs.Enqueue(jobId);
            }
            jobEnqueued.Set();
        }

        public void Start()
        {
            thread = new Thread(QueueMain) { Name = "JobQueueManager", IsBackground = true };
            thread.Start();
        }

        public void Stop()
        {
            stop.Set();
            if (thread != null)
                thread.Join();
        }

        internal bool TryDequeue(out Guid jobId)
        {
            lock (highPriorityJobs)
            {
                // Example with an interleave of 3 and both queues full: the order is H, H, H, then
                // N (the counter resets), then H again. The counter resets only on a normal pick,
                // so after a long run of high jobs the next normal job goes first. With an
                // interleave of 0, normal jobs always go first.
                bool takeNormal = normalPriorityJobs.Count > 0
                    && (highPriorityJobs.Count == 0 || sequentialHighPriorityPicks >= recurringJobInterleave);
                if (takeNormal)
                {
                    sequentialHighPriorityPicks = 0;
                    jobId = normalPriorityJobs.Dequeue();
                    return true;
                }
                if (highPriorityJobs.Count > 0)
                {
                    sequentialHighPriorityPicks++;
                    jobId = highPriorityJobs.Dequeue();
                    return true;
                }
            }
            jobId = Guid.Empty;
            return false;
        }

        private void QueueMain()
        {
            WaitHandle[] handles = { stop, jobEnqueued };
            // WaitAny returns the lowest signalled index, so stop wins when both handles are set,
            // and a result of 0 ends the thread. stop is never reset, so after Stop a new Start
            // thread also exits at once.
            while (WaitHandle.WaitAny(handles) != 0)
            {
                Guid jobId;
                // Stop is checked before each dequeue, so jobs still queued at Stop are never
                // handed out.
                while (!stop.WaitOne(0, false) && TryDequeue(out jobId))
                {
                    try
                    {
                        // An exception from a handler is logged and the loop moves on; that job
                        // has already left the queue and is not retried.
                        JobAvailable?.Invoke(this, new JobAvailableEventArgs(jobId));
                    }
                    catch (Exception ex)
                    {
                        log.Error(string.Format("Error dispatching job {0}", jobId), ex);
                    }
                }
            }
        }
    }
}
