/*
 * Event data carrying only the Guid of the worker concerned, fixed at construction.
 */
using System;

namespace ValteMex.JobEngine.Engine
{
    class WorkerChangedEventArgs : EventArgs
    {
        private Guid workerId;
        public WorkerChangedEventArgs(Guid workerId)
        {
            this.workerId = workerId;
        }

        public Guid WorkerId
        {
            get { return workerId; }
        }
    }
}
