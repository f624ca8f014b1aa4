// Stands in for SmartThreadPool: queued work runs on the .NET thread pool, at most MaxThreads
// items at a time. Shutdown waits for the running items and drops the queued ones.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Amib.Threading
{
    public class SmartThreadPool : IDisposable
    {
        private readonly Queue<Action> waiting = new Queue<Action>();
        private int running;
        private int maxThreads;
        private bool shutdown;

        public SmartThreadPool()
            : this(new STPStartInfo())
        {
        }

        public SmartThreadPool(STPStartInfo startInfo)
        {
            if (startInfo == null) throw new ArgumentNullException("startInfo");
            // Only MaxWorkerThreads is used, raised to at least 1, so IdleTimeout and
            // MinWorkerThreads have no effect, unlike in SmartThreadPool, which keeps its own
            // worker threads within those bounds.
            maxThreads = Math.Max(1, startInfo.MaxWorkerThreads);
        }

        public SmartThreadPool(int idleTimeout, int maxWorkerThreads, int minWorkerThreads)
            : this(new STPStartInfo { IdleTimeout = idleTimeout, MaxWorkerThreads = maxWorkerThreads, MinWorkerThreads = minWorkerThreads })
        {
        }

        public int MaxThreads
        {
            get { return maxThreads; }
            set
            {
                lock (waiting)
                {
                    maxThreads = Math.Max(1, value);
                }
                StartNext();
            }
        }

        public IWorkItemsGroup CreateWorkItemsGroup(int concurrency)
        {
            return new WorkItemsGroup(this, concurrency);
        }

        public void QueueWorkItem(Action action)
        {
            if (action == null) throw new ArgumentNullException("action");
            lock (waiting)
            {
                if (shutdown) throw new InvalidOperationException("The pool has been shut down.");
                waiting.Enqueue(action);
            }
            StartNext();
        }

        public void QueueWorkItem<T>(Action<T> action, T arg)
        {
            QueueWorkItem(() => action(arg));
        }

        public void Shutdown()
        {
            lock (waiting)
            {
                shutdown = true;
                waiting.Clear();
                while (running > 0)
                    Monitor.Wait(waiting);
            }
        }

        public void Dispose()
        {
            Shutdown();
        }

        private void StartNext()
        {
            Action next;
            lock (waiting)
            {
                if (running >= maxThreads || waiting.Count == 0)
                    return;
                running++;
                next = waiting.Dequeue();
            }

            ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    next();
                }
                catch (Exception)
                {
                    // As in SmartThreadPool, an exception ends only its own work item.
                }
                finally
                {
                    lock (waiting)
                    {
                        running--;
                        Monitor.PulseAll(waiting);
                    }
                    StartNext();
                }
            });
        }
    }
}
