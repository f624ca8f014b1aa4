using System;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// Jobs whose worker went away before they finished.
    /// </summary>
    internal class JobLostEventArgs : EventArgs
    {
        public JobLostEventArgs(Guid[] jobs)
        {
            if (jobs == null) throw new ArgumentNullException("jobs");
            Jobs = jobs;
        }

        public Guid[] Jobs { get; private set; }
    }
}
