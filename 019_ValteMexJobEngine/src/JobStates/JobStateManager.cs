using System;

using ValteMex.Logging;

namespace ValteMex.JobEngine.JobStates
{
    /// <summary>
    /// JobStateManager - expose service for storing and reading job states.
    /// </summary>
    internal class JobStateManager : IJobStateManager
    {
        private static readonly Log log = new Log();

        private IJobStateStorage smallResultStorage;
        private IJobStateStorage bigResultStorage;

        /// <summary>
        /// Default constructor, using default storage strategies.
        /// </summary>
        public JobStateManager()
            : this(new JobStateStorageRegistry(), new JobStateStorageFile())
        { }

        /// <summary>
        /// Copied into each service by GetService, so later changes do not affect services already
        /// handed out.
        /// </summary>
        private int thresholdLimit = 300;

        /// <summary>
        /// Construct job state manager, using custom storage objects.
        /// </summary>
        /// <param name="smallResultStorage">Small result storage.</param>
        /// <param name="bigResultStorage">Big result storage.</param>
        public JobStateManager(IJobStateStorage smallResultStorage, IJobStateStorage bigResultStorage)
        {
            // Both storages are required because every service and both cleanup methods use them
            // unconditionally.
            if (smallResultStorage == null) throw new ArgumentNullException("smallResultStorage");
            if (bigResultStorage == null) throw new ArgumentNullException("bigResultStorage");
            this.smallResultStorage = smallResultStorage;
            this.bigResultStorage = bigResultStorage;
        }

        /// <summary>
        /// Number of bytes, when serialized binary state is considered big (treshold).
        /// </summary>
        public int ThresholdByteLimit 
        {
            get { return thresholdLimit; }
            // No range check: zero or a negative value is passed on unchanged.
            set { thresholdLimit = value; }
        }

        /// <summary>
        /// Get service for particular job ID.
        /// </summary>
        public IInternalJobStateService GetService(Guid scheduledJobID, Guid executionJobID)
        {
            return new JobStateService(scheduledJobID, executionJobID, ThresholdByteLimit, smallResultStorage, bigResultStorage);
        }

        /// <summary>
        /// Remove all orphan states.
        /// </summary>
        public void RemoveAllOrphanStates(Func<Guid, bool> isValidJob)
        {
            if (isValidJob == null) throw new ArgumentNullException("isValidJob");

            // Small storage is swept before big storage; an exception from isValidJob or Clear
            // stops the sweep, leaving big storage untouched. An ID found in both storages is
            // checked twice.
            foreach (Guid jobID in smallResultStorage.EnumerateData())
            {
                if (!isValidJob(jobID))
                {
                    log.DebugFormat("Clearing obsolete registry state for {0}", jobID);
                    smallResultStorage.Clear(jobID);
                }
            }

            foreach (Guid jobID in bigResultStorage.EnumerateData())
            {
                if (!isValidJob(jobID))
                {
                    log.DebugFormat("Clearing obsolete file state for {0}", jobID);
                    bigResultStorage.Clear(jobID);
                }
            }
        }

        /// <summary>
        /// Clear all data saved in job state storages.
        /// </summary>
        public void Clear(Guid scheduledJobID)
        {
            // Both storages are cleared, since the manager does not record which one holds a job's
            // state.
            smallResultStorage.Clear(scheduledJobID);
            bigResultStorage.Clear(scheduledJobID);
        }
    }
}
