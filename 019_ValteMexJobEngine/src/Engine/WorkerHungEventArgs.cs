using System;

namespace ValteMex.JobEngine.Engine
{
    /// <summary>
    /// Provides informations about a hung worker.
    /// </summary>
    internal class WorkerHungEventArgs : EventArgs
    {
        #region Member Variables

        private Guid workerId;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the HungWorkerEventArgs class.
        /// </summary>
        /// <param name="workerId">The WorkerId of a worker.</param>
        public WorkerHungEventArgs(Guid workerId)
        {
            // The id can only be set here; handlers can read it but cannot change it.
            this.workerId = workerId;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The worker id of a hung worker.
        /// </summary>
        public Guid WorkerId
        {
            get { return workerId; }
        }

        #endregion
    }
}
