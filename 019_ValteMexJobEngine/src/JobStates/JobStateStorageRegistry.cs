/*
 * Stores job state as binary registry values, one per scheduled job, under a fixed key in the
 * local machine hive and named by the id's string form. Reads wrap the stored bytes in a read-only
 * stream, and writes buffer the whole input first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;

namespace ValteMex.JobEngine.JobStates
{
    /// <summary>
    /// Keeps small job states as binary registry values, one per scheduled job.
    /// </summary>
    internal class JobStateStorageRegistry : IJobStateStorage
    {
        private const string StatesKeyPath = @"SOFTWARE\ValteMex\JobEngine.v2\JobStates";

        public Stream Get(Guid scheduledJobId)
        {
            // Opened read-only; a missing key, a missing value and a value that is not binary all
            // give null.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(StatesKeyPath))
            {
                byte[] value = key == null ? null : key.GetValue(scheduledJobId.ToString()) as byte[];
                return value == null ? null : new MemoryStream(value, false);
            }
        }

        public void Set(Guid scheduledJobId, Stream state)
        {
            // CreateSubKey opens the key writable and creates it when absent; the input is
            // buffered because SetValue takes a byte array.
            using (var buffer = new MemoryStream())
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(StatesKeyPath))
            {
                state.CopyTo(buffer);
                key.SetValue(scheduledJobId.ToString(), buffer.ToArray(), RegistryValueKind.Binary);
            }
        }

        public void Clear(Guid scheduledJobId)
        {
            // Opened writable; passing false stops DeleteValue from throwing when the value is
            // absent, so clearing an unknown job does nothing.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(StatesKeyPath, true))
            {
                if (key != null)
                    key.DeleteValue(scheduledJobId.ToString(), false);
            }
        }

        public IEnumerable<Guid> EnumerateData()
        {
            var ids = new List<Guid>();
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(StatesKeyPath))
            {
                if (key != null)
                {
                    foreach (string name in key.GetValueNames())
                    {
                        Guid id;
                        // Value names that do not parse as GUIDs are skipped.
                        if (Guid.TryParse(name, out id))
                            ids.Add(id);
                    }
                }
            }
            return ids;
        }
    }
}
