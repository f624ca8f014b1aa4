/*
 * Event data carrying the identifier of a job that has become available, fixed at construction.
 */
using System;

namespace ValteMex.JobEngine
{
    public class JobAvailableEventArgs : EventArgs
    {
        private Guid id;

        public JobAvailableEventArgs(Guid id)
        {
            this.id = id;
        }

        public Guid Id
        {
            get { return id; }
        }
    }
}
