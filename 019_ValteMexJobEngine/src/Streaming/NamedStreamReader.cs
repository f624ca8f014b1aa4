/*
 * Opens a file holding a named-streams payload and returns one stream by name, copied into a
 * read-only MemoryStream. It walks the entries in order, skipping the bytes of each one that does
 * not match. It throws if the file is a buffered response or if the name is absent.
 */
using System;
using System.IO;

namespace ValteMex.JobEngine.Streaming
{
    /// <summary>
    /// Finds one named stream in a file written by <see cref="NamedStreamConcat"/>.
    /// </summary>
    internal class NamedStreamReader
    {
        private readonly string path;

        public NamedStreamReader(string path)
        {
            if (path == null) throw new ArgumentNullException("path");
            this.path = path;
        }

        public Stream OpenStream(string streamName)
        {
            if (streamName == null) throw new ArgumentNullException("streamName");

            using (var file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Delete))
            {
                if (JobResultSet.IsBufferedResponseStream(file))
                {
                    throw new InvalidDataException(string.Format("File {0} does not hold named streams", path));
                }

                var reader = new BinaryReader(file);
                // The magic check has already consumed four bytes, so this reads the stream count.
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    string name = reader.ReadString();
                    long length = reader.ReadInt64();
                    // The first entry with exactly this name is returned, so later duplicates are
                    // never reached.
                    if (name == streamName)
                    {
                        return new MemoryStream(reader.ReadBytes((int)length), false);
                    }
                    // Skips the content of an entry that does not match to reach the next name.
                    file.Seek(length, SeekOrigin.Current);
                }
            }
            throw new ArgumentException(string.Format("Stream {0} not found in job result", streamName), "streamName");
        }
    }
}
