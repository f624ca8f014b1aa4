/*
 * Holds job results in a dictionary keyed by job id, with every access guarded by a lock on that
 * dictionary. CreateJobResult hands out a ThresholdStream, and AddJobResult later records that
 * stream's underlying storage, either a byte array or a disk file, together with a UTC creation
 * time. GetJobResult returns only content that JobResultSet reports as a buffered response, and
 * GetJobResultStream returns only content that it does not. Named result streams live in a
 * separate ".result.streamdata" file beside each job. DeleteJobResult, DeleteOldEntries and
 * PersistJobResult remove entries or move them to disk.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

using ValteMex.Logging;
using ValteMex.JobEngine.Streaming;

namespace ValteMex.JobEngine
{
    internal class VolatileResultStore : ResultStoreBase
    {
        private static readonly Log log = new Log();

        private Dictionary<Guid, StorageEntry> store = new Dictionary<Guid, StorageEntry>();
        /// <summary>
        /// This is the default root for spilled result files and stream-data files. It is used
        /// whenever the constructor gets a null or empty folder.
        /// </summary>
        private string rootFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"ValteMex\JobEngine.v2\ThresholdStreams\VolatileStore");

        public VolatileResultStore()
            : this(null)
        {
        }

        public VolatileResultStore(string rootFolder)
        {
            if (!String.IsNullOrEmpty(rootFolder))
            {
                this.rootFolder = rootFolder;
            }

            // The folder is created up front so that ThresholdStreams and stream-data files can be
            // written without further checks.
            CreateRootFolder();
        }

        private void CreateRootFolder()
        {
            if (!Directory.Exists(rootFolder))
            {
                Directory.CreateDirectory(rootFolder);
            }
        }

        #region IResultStore Members

        public override void AddJobResult(Guid jobId, Stream jobResult)
        {
            if (null == jobResult)
            {
                throw new ArgumentNullException("jobResult");
            }

            // The result is not read here. Its storage is taken directly from the ThresholdStream,
            // which is why no other stream type is accepted.
            ThresholdStream thresholdStream = jobResult as ThresholdStream;
            if (null == thresholdStream)
            {
                throw new ArgumentException("jobResult is not a ThresholdStream");
            }

            lock (store)
            {
                if (store.ContainsKey(jobId))
                {
                    throw new ArgumentException("job already exists");
                }

                ThresholdStream.StorageMedia storageMedium;
                var storageEntry = thresholdStream.GetUnderlyingStorage(out storageMedium);

                FileInfo fileEntry = null;
                byte[]   byteEntry = null;

                // Disk storage keeps a FileInfo, and memory or any other medium keeps a byte
                // array. If the "as" cast does not match, that field stays null and the entry is
                // still added.
                switch (storageMedium)
                {
                case ThresholdStream.StorageMedia.Disk:
                    fileEntry = storageEntry as FileInfo;
                    break;
                case ThresholdStream.StorageMedia.Memory:
                default:
                    byteEntry = storageEntry as byte[];
                    break;
                }

                store.Add(jobId, new StorageEntry(DateTime.UtcNow, fileEntry, byteEntry));
            }

            // Raised after the lock is released, and only when the entry was actually added.
            OnResultAdded();
        }

        public override void AddJobResultStreamData(Guid jobId, Stream resultStreamData)
        {
            if (null == resultStreamData)
            {
                throw new ArgumentNullException("resultStreamData");
            }

            try
            {
                // The job's dictionary entry is not checked here. A missing root folder or path
                // surfaces as JobNotFoundException.
                using (FileStream stream = System.IO.File.OpenWrite(GetJobResultStreamFileName(jobId)))
                {
                    StreamCopier.Copy(resultStreamData, stream);
                    // The caller's source stream is consumed and closed by this method.
                    resultStreamData.Close();
                }
            }
            catch (DirectoryNotFoundException e)
            {
                log.Warn("Error writing job result stream", e);
                throw new JobNotFoundException(jobId);
            }
            catch (FileNotFoundException e)
            {
                log.Warn("Error writing job result stream", e);
                throw new JobNotFoundException(jobId);
            }
        }

        public override byte[] GetJobResult(Guid jobId)
        {
            lock (store)
            {
                if (!store.ContainsKey(jobId))
                {
                    throw new JobNotFoundException(jobId);
                }

                var entry = store[jobId];
                if (entry == null)
                {
                    return null;
                }

                byte[] result = null;

                // In-memory bytes are returned only when they form a buffered response. Otherwise
                // null is returned, and the content is expected to be read through
                // GetJobResultStream instead.
                if (null != entry.ByteEntry)
                {
                    result = entry.ByteEntry;
                    using (MemoryStream testStream = new MemoryStream(result))
                    {
                        if (!JobResultSet.IsBufferedResponseStream(testStream))
                        {
                            result = null;
                        }
                    }
                }
                else if (null != entry.FileEntry && entry.FileEntry.Exists)
                {
                    try
                    {
                        // FileShare.Delete lets DeleteJobResult remove the file while this read is
                        // still in progress.
                        using (FileStream stream = entry.FileEntry.Open(FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Delete))
                        {
                            if (JobResultSet.IsBufferedResponseStream(stream))
                            {
                                // Rewind, because the buffered-response check has already read
                                // from the stream.
                                stream.Seek(0, SeekOrigin.Begin);

                                // The whole file is copied into a single array. The int cast
                                // limits this to files under 2 GiB.
                                result = new byte[stream.Length];
                                stream.Read(result, 0, (int)stream.Length);
                            }
                            else
                            {
                                result = null;
                            }
                        }
                    }
                    catch (DirectoryNotFoundException)
                    {
                        throw new JobNotFoundException(jobId);
                    }
                    catch (FileNotFoundException)
                    {
                        throw new JobNotFoundException(jobId);
                    }
                }

                // Null is returned when the entry is null, when the content is not buffered, or
                // when the entry's file no longer exists.
                return result;
            }
        }

        public override Stream GetJobResultStream(Guid jobId)
        {
            Stream result = null;

            lock (store)
            {
                if (!store.ContainsKey(jobId))
                {
                    throw new JobNotFoundException(jobId);
                }

                var entry = store[jobId];
                if (entry == null)
                {
                    result = null;
                }
                else if (null != entry.ByteEntry)
                {
                    // Wraps the stored array without copying it into a new buffer.
                    result = new MemoryStream(entry.ByteEntry);

                    //we aren't interested in non-streamed results here
                    if (JobResultSet.IsBufferedResponseStream(result))
                    {
                        result.Dispose();
                        result = null;
                    }
                    else
                    {
                        result.Seek(0, SeekOrigin.Begin);
                    }
                }
                else if (entry.FileEntry != null)
                {
                    // Unlike GetJobResult, which returns null for a vanished file, this method
                    // throws.
                    if (!entry.FileEntry.Exists)
                    {
                        throw new FileNotFoundException("The underlying stream file does not exist.");
                    }

                    // The lock covers only the opening of the file. The returned stream belongs to
                    // the caller, who must dispose it.
                    result = entry.FileEntry.Open(FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Delete);

                    //we aren't interested in non-streamed results here
                    if (JobResultSet.IsBufferedResponseStream(result))
                    {
                        result.Dispose();
                        result = null;
                    }
                    else
                    {
                        result.Seek(0, SeekOrigin.Begin);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reads directly from the job's stream-data file and does not consult the dictionary.
        /// </summary>
        public override Stream GetJobResultStream(Guid jobId, string streamName)
        {
            var reader = new NamedStreamReader(GetJobResultStreamFileName(jobId));
            return reader.OpenStream(streamName);
        }

        public override void DeleteJobResult(Guid jobId)
        {
            StorageEntry entry = null;

            lock (store)
            {
                if (!store.TryGetValue(jobId, out entry))
                {
                    throw new JobNotFoundException(jobId);
                }

                // The entry is removed under the lock. File deletion happens afterwards outside
                // it, so a slow disk does not block other callers.
                store.Remove(jobId);
            }

            try
            {
                if (null != entry.FileEntry && entry.FileEntry.Exists)
                {
                    entry.FileEntry.Delete();
                }

                string resultStreamFile = GetJobResultStreamFileName(jobId);
                if (System.IO.File.Exists(resultStreamFile))
                {
                    System.IO.File.Delete(resultStreamFile);
                }
            }
            catch(Exception e)
            {
                // Cleanup failures are only logged. The entry is already gone, so OnResultRemoved
                // is still raised.
                log.Debug("Error while cleaning up results from volatile store.  Results will be cleaned up at a later time.", e);
            }

            OnResultRemoved();
        }

        public override bool ContainsJobResult(Guid jobId)
        {
            lock (store)
            {
                return store.ContainsKey(jobId);
            }
        }

        public override Stream CreateJobResult(Guid jobId)
        {
            ThresholdStream stream = new ThresholdStream(131072, rootFolder, String.Format("{0}-{1}", jobId, Guid.NewGuid()));
            return stream;
        }
        #endregion

        /// <summary>
        /// Sums the array lengths plus the sizes of disk files that still exist. Stream-data files
        /// are not counted. For example, one 1000-byte array and one 200000-byte file give 201000.
        /// </summary>
        public override long BytesUsed
        {
            get 
            {
                lock (store)
                {
                    long bytesUsed = 0;
                    foreach(var entry in store.Values)
                    {
                        if (entry.ByteEntry != null)
                        {
                            bytesUsed += entry.ByteEntry.Length;
                        }
                        else if (entry.FileEntry != null && entry.FileEntry.Exists)
                        {
                            bytesUsed += entry.FileEntry.Length;
                        }
                    }
                    return bytesUsed;
                }
            }
        }

        public override void DeleteOldEntries(DateTime threshold)
        {
            List<Guid> deletionTargets = new List<Guid>();

            //find the entries to delete
            lock (store)
            {
                foreach (var item in store)
                {
                    // CreationTime comes from DateTime.UtcNow, so the threshold is compared
                    // against UTC times. An entry created exactly at the threshold is kept.
                    if (item.Value.CreationTime < threshold)
                    {
                        deletionTargets.Add(item.Key);
                    }
                }
            }

            //delete the entries outside of our lock -- DeleteJobResult handles locking locally itself
            foreach (var jobId in deletionTargets)
            {
                // Each call takes the lock itself and raises OnResultRemoved once per deleted job.
                DeleteJobResult(jobId);
            }
        }

        public override void PersistJobResult(Guid jobId)
        {
            lock (store)
            {
                StorageEntry entry = null;

                if (!store.TryGetValue(jobId, out entry))
                {
                    throw new JobNotFoundException(jobId);
                }

                // A null entry, or one already backed by a file, is left unchanged.
                if (null == entry || null != entry.FileEntry)
                {
                    return;
                }

                if (null != entry.ByteEntry)
                {
                    // Copies the in-memory bytes into a new ThresholdStream with a threshold of 0,
                    // named "<jobId>.result" under the root folder.
                    using (ThresholdStream stream = new ThresholdStream(0, rootFolder, String.Format(CultureInfo.InvariantCulture, "{0}.result", jobId)))
                    {
                        stream.Write(entry.ByteEntry, 0, entry.ByteEntry.Length);
    
                        //remove the item from the volatile store
                        store.Remove(jobId);

                        //add the item as a persitent one
                        AddJobResult(jobId, stream);
                    }
                }
            }
        }

        internal string GetJobResultStreamFileName(Guid jobId)
        {
            // The Guid text contains no dot, so ChangeExtension appends to it. This gives
            // "<root>\<jobId>.result.streamdata".
            return Path.ChangeExtension(Path.Combine(rootFolder, jobId.ToString()), ".result.streamdata");
        }

        /// <summary>
        /// An immutable record of one stored result. AddJobResult sets at most one of FileEntry and
        /// ByteEntry, depending on the storage medium.
        /// </summary>
        private class StorageEntry
        {
            private DateTime     creationTime;
            private FileInfo     fileEntry;
            private byte[]       byteEntry;

            public StorageEntry(DateTime creationTime, FileInfo fileEntry, byte[] byteEntry)
            {
                this.creationTime  = creationTime;
                this.fileEntry     = fileEntry;
                this.byteEntry     = byteEntry;
            }

            public FileInfo FileEntry
            {
                get { return fileEntry; }
            }

            public byte[] ByteEntry
            {
                get { return byteEntry; }
            }

            public DateTime CreationTime
            {
                get { return creationTime; }
            }
        }
    }
}
