/*
 * Holds the named result streams of one job, each a ThresholdStream that spills to a file once it
 * passes the per-stream threshold. Writers add streams through CreateStream, OpenStreams hands out
 * readers over the content written so far, and Dispose closes every stream and deletes every
 * spilled file. The static members define the header that marks a named-streams payload, which
 * NamedStreamConcat writes and NamedStreamReader checks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ValteMex.JobEngine.IO;

namespace ValteMex.JobEngine.Streaming
{
    /// <summary>
    /// Collects the named result streams of one job execution in the worker. The streams live in
    /// memory or in files under the worker session's temporary folder until the set is disposed.
    /// </summary>
    internal class JobResultSet : SelfSponsoredMarshalByRefObject, IJobResultSet, IDisposable
    {
        /// <summary>
        /// Every named-streams payload starts with these four bytes; any other start, or fewer than
        /// four bytes, is taken as a buffered single stream.
        /// </summary>
        private static readonly byte[] NamedStreamsMagic = { 0, (byte)'N', (byte)'S', (byte)'C' };

        private readonly Guid jobId;
        private readonly int threshold;
        private readonly string folder;
        private readonly List<KeyValuePair<string, ThresholdStream>> streams = new List<KeyValuePair<string, ThresholdStream>>();

        public JobResultSet(Guid jobId, int threshold, string workerSession, TimeSpan? objectLifetime)
            : base(objectLifetime)
        {
            this.jobId = jobId;
            this.threshold = threshold;
            // With no session name the files go directly under the temporary root, because
            // Path.Combine with an empty part returns the root.
            this.folder = Path.Combine(WellKnownLocations.ThresholdStreamTempRoot, workerSession ?? string.Empty);
        }

        public int StreamCount
        {
            get
            {
                lock (streams)
                    return streams.Count;
            }
        }

        public Stream CreateStream(string streamName)
        {
            if (streamName == null) throw new ArgumentNullException("streamName");

            // The file name joins the job id with a fresh GUID, so two streams of the same job,
            // even under the same stream name, do not share a spill file.
            var stream = new ThresholdStream(threshold, folder, string.Format("{0}-{1}", jobId, Guid.NewGuid()));
            lock (streams)
            {
                streams.Add(new KeyValuePair<string, ThresholdStream>(streamName, stream));
            }
            return stream;
        }

        public IEnumerable<KeyValuePair<string, Stream>> OpenStreams()
        {
            // The list is copied under the lock and each stream is opened lazily outside it, one
            // per enumeration step, so streams added after the copy are left out.
            KeyValuePair<string, ThresholdStream>[] copy;
            lock (streams)
                copy = streams.ToArray();

            foreach (var pair in copy)
            {
                yield return new KeyValuePair<string, Stream>(pair.Key, pair.Value.GetContentStream());
            }
        }

        /// <summary>
        /// A buffered response holds the bytes of a single small stream as they are; a streamed
        /// response starts with the named streams header written by <see cref="NamedStreamConcat"/>.
        /// </summary>
        public static bool IsBufferedResponseStream(Stream stream)
        {
            if (stream == null) throw new ArgumentNullException("stream");

            // Read is called in a loop because Stream.Read may return fewer bytes than asked. The
            // bytes read stay consumed, so on false the stream sits just past the magic, where the
            // count follows.
            byte[] header = new byte[NamedStreamsMagic.Length];
            int read = 0;
            int count;
            while (read < header.Length && (count = stream.Read(header, read, header.Length - read)) > 0)
            {
                read += count;
            }
            // A stream shorter than the magic, for example an empty one, counts as buffered.
            if (read < header.Length)
                return true;
            for (int i = 0; i < header.Length; i++)
            {
                if (header[i] != NamedStreamsMagic[i])
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The header is the magic bytes followed by the stream count as a four-byte little-endian
        /// Int32.
        /// </summary>
        internal static void WriteNamedStreamsHeader(BinaryWriter writer, int streamCount)
        {
            writer.Write(NamedStreamsMagic);
            writer.Write(streamCount);
        }

        public void Dispose()
        {
            lock (streams)
            {
                // DeleteUnderlyingFile closes each stream first; streams that never spilled have
                // no file and are only closed.
                foreach (var pair in streams)
                {
                    pair.Value.DeleteUnderlyingFile();
                }
                streams.Clear();
            }
            RenewLease = false;
        }
    }
}
