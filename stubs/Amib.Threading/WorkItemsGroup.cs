// Stands in for SmartThreadPool's work items group: runs at most its concurrency of items at once
// on the owning pool, in the order they were queued.
using System;
using System.Collections.Generic;

namespace Amib.Threading
{
    internal class WorkItemsGroup : IWorkItemsGroup
    {
        private readonly SmartThreadPool pool;
        private readonly int concurrency;
        private readonly Queue<Action> waiting = new Queue<Action>();
        private int running;

        public WorkItemsGroup(SmartThreadPool pool, int concurrency)
        {
            if (concurrency < 1) throw new ArgumentOutOfRangeException("concurrency");
            this.pool = pool;
            this.concurrency = concurrency;
        }

        /// <summary>
        /// Returns no IWorkItemResult, unlike SmartThreadPool's group.
        /// </summary>
        public void QueueWorkItem<T>(Action<T> action, T arg)
        {
            lock (waiting)
            {
                waiting.Enqueue(() => action(arg));
            }
            StartNext();
        }

        private void StartNext()
        {
            Action next;
            lock (waiting)
            {
                if (running >= concurrency || waiting.Count == 0)
                    return;
                running++;
                next = waiting.Dequeue();
            }

            pool.QueueWorkItem(() =>
            {
                try
                {
                    next();
                }
                finally
                {
                    lock (waiting)
                    {
                        running--;
                    }
                    StartNext();
                }
            });
        }
    }
}
