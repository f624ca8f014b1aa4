/*
 * Task scheduler that runs each queued task on a SmartThreadPool. The pool keeps at least one
 * thread, has no practical upper limit, and retires threads idle for 60000 ms. Inline execution is
 * always attempted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Amib.Threading;
using ValteMex.Logging;

namespace ValteMex.JobEngine.WorkerProcess
{
    internal class JobsTaskScheduler : TaskScheduler
    {
        private readonly SmartThreadPool pool;

        public JobsTaskScheduler()
        {
            var startInfo = new STPStartInfo
                                {
                                    IdleTimeout = 60000,
                                    MinWorkerThreads = 1,
                                    MaxWorkerThreads = Int32.MaxValue
                                };
            pool = new SmartThreadPool(startInfo);
        }

        protected override IEnumerable<Task> GetScheduledTasks()
        {
            // Returning an empty list means debuggers see no queued tasks.
            return Enumerable.Empty<Task>();
        }

        protected override void QueueTask(Task task)
        {
            pool.QueueWorkItem(() => TryExecuteTask(task));
        }

        protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
        {
            return TryExecuteTask(task);
        }
    }
}
