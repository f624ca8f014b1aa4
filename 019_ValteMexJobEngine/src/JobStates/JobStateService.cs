using System;
using System.Data.SqlServerCe;
using System.IO;
using System.Reflection;
using System.ServiceModel;
using ValteMex.Data;
using ValteMex.JobEngine.Data;
using ValteMex.JobEngine.Streaming;
using ValteMex.Logging;

namespace ValteMex.JobEngine.JobStates
{
    /// <summary>
    /// Holds the state of one scheduled job across runs: results are read back keyed by
    /// scheduledJobID, while the temporary write file is named after executionJobID so each run
    /// writes its own file.
    /// </summary>
    internal sealed class JobStateService : IInternalJobStateService, IDisposable
    {
        private Guid scheduledJobID;
        private Guid executionJobID;

        private ThresholdStream writeStream;

        // track whether we sucessfully completed last state of the job, otherwise the stream data will be committed twice
        private bool wasInRegistry;
        private bool wasInFile;

        private IJobStateStorage smallResultStorage;
        private IJobStateStorage bigResultStorage;

        readonly private int memoryThreshold;

        #region Constructor

        public JobStateService(Guid scheduledJobID,
            Guid executionJobID,
            int memoryThreshold,
            IJobStateStorage smallResultStorage,
            IJobStateStorage bigResultStorage)
        {
            this.scheduledJobID = scheduledJobID;
            this.executionJobID = executionJobID;
            writeStream = null;
            this.memoryThreshold = memoryThreshold;
            this.smallResultStorage = smallResultStorage;
            this.bigResultStorage = bigResultStorage;
        }

        #endregion

        #region IJobStateService Implementation

        /// <summary>
        /// The small store is checked first; whichever store answers is remembered so CommitState
        /// can clear the other copy if the new result lands in the opposite store.
        /// </summary>
        public Stream OpenRead()
        {
            var stream = smallResultStorage.Get(scheduledJobID);
            if (stream != null)
            {
                // remember result from regitry
                wasInRegistry = true;
                return stream;
            }

            var fileStream = bigResultStorage.Get(scheduledJobID);
            if (fileStream != null)
            {
                // remember result from file
                wasInFile = true;
                return fileStream;
            }

            return null;
        }

        /// <summary>
        /// Each call replaces writeStream, so only the stream opened last is committed or cleaned
        /// up by Dispose.
        /// </summary>
        public Stream OpenWrite()
        {
            // Content stays in memory up to memoryThreshold and then spills to a file in
            // TemporaryResultDirectory, which decides which store CommitState uses.
            writeStream = new ThresholdStream(memoryThreshold, TemporaryResultDirectory, executionJobID.ToString());

            return writeStream;
        }

        public void Clear()
        {
            smallResultStorage.Clear(scheduledJobID);
            bigResultStorage.Clear(scheduledJobID);
        }

        #endregion

        #region IInternalJobStateService Implementation

        /// <summary>
        /// Temporary result files are written next to the executing assembly, so that directory
        /// must be writable by the process.
        /// </summary>
        internal string TemporaryResultDirectory
        {
            get
            {
                string directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                return directory;
            }
        }

        /// <summary>
        /// Does nothing unless OpenWrite was called and the job finished; any other state leaves
        /// both stores untouched, including the old result.
        /// </summary>
        public void CommitState(JobState jobFinishedStatus)
        {
            if (writeStream == null)
                return;

            // perform data commit only for finished job
            if (jobFinishedStatus != JobState.Complete)
                return;

            // A result that stayed in memory goes to the small store, a spilled one to the big
            // store, so one job's result is kept in only one of them.
            if (writeStream.StorageMedium == ThresholdStream.StorageMedia.Memory)
            {
                using (var stream = writeStream.GetContentStream())
                {
                    smallResultStorage.Set(scheduledJobID, stream);
                }

                if (wasInFile)
                {
                    // cleanup data that was previously committed to the big result storage.
                    bigResultStorage.Clear(scheduledJobID);
                }
            }
            else
            {
                using (var stream = writeStream.GetContentStream())
                {
                    bigResultStorage.Set(scheduledJobID, stream);
                }

                if (wasInRegistry)
                {
                    // cleanup data that was previously comitted to registry.
                    smallResultStorage.Clear(scheduledJobID);
                }
            }

            // reset state as we have written results from last status update
            wasInFile = wasInRegistry = false;
        }

        /// <summary>
        /// Disposes of any underlying resources being used
        /// </summary>
        /// <remarks>Dispose method is separated from IJobStateService instances as client code is not
        /// required to dispose job results after use</remarks>
        public void Dispose()
        {
            if (writeStream == null)
                return;

            // The temporary file is deleted even after a commit, so the stores must not keep a
            // reference to it.
            writeStream.DeleteUnderlyingFile();
            writeStream = null;
        }

        #endregion

    }
}
