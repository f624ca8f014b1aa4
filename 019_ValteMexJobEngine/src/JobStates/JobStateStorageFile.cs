/*
 * Stores job state on disk, one file per scheduled job, named by its id with a .state extension
 * under the job states root. Reads load the whole file into a read-only memory stream, writes
 * replace the file, and listing recovers the ids from the file names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ValteMex.JobEngine.IO;

namespace ValteMex.JobEngine.JobStates
{
    /// <summary>
    /// Keeps larger job states as files under the job states folder, one per scheduled job.
    /// </summary>
    internal class JobStateStorageFile : IJobStateStorage
    {
        private static string GetPath(Guid scheduledJobId)
        {
            return Path.Combine(WellKnownLocations.JobStatesRoot, scheduledJobId + ".state");
        }

        public Stream Get(Guid scheduledJobId)
        {
            string path = GetPath(scheduledJobId);
            // The file is read whole up front, so the returned stream holds no file handle; a
            // missing file gives null.
            return File.Exists(path) ? new MemoryStream(File.ReadAllBytes(path), false) : null;
        }

        public void Set(Guid scheduledJobId, Stream state)
        {
            // Creates the folder on the first write; FileMode.Create truncates any earlier state
            // for the job.
            Directory.CreateDirectory(WellKnownLocations.JobStatesRoot);
            using (var file = new FileStream(GetPath(scheduledJobId), FileMode.Create, FileAccess.Write))
            {
                state.CopyTo(file);
            }
        }

        public void Clear(Guid scheduledJobId)
        {
            string path = GetPath(scheduledJobId);
            if (File.Exists(path))
                File.Delete(path);
        }

        public IEnumerable<Guid> EnumerateData()
        {
            var ids = new List<Guid>();
            if (Directory.Exists(WellKnownLocations.JobStatesRoot))
            {
                foreach (string path in Directory.GetFiles(WellKnownLocations.JobStatesRoot, "*.state"))
                {
                    Guid id;
                    // Files whose names do not parse as GUIDs are skipped, so they do not break
                    // the listing.
                    if (Guid.TryParse(Path.GetFileNameWithoutExtension(path), out id))
                        ids.Add(id);
                }
            }
            return ids;
        }
    }
}
