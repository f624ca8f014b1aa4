/*
 * Turns a result set into one read-only, forward-only stream whose whole payload the constructor
 * builds in memory. The constructor opens every stream of the set and copies them into a
 * MemoryStream, either raw or in the named-streams layout. It then disposes the sources and
 * rewinds the buffer, so Read serves from memory and disposing releases it.
 */
using System;
using System.IO;

namespace ValteMex.JobEngine.Streaming
{
    /// <summary>
    /// Reads the streams of a result set as one stream. A single stream no larger than the
    /// threshold is passed through as a buffered response; anything else is written as named
    /// streams, each as its name, length and content after the header.
    /// </summary>
    internal class NamedStreamConcat : Stream
    {
        private readonly MemoryStream content = new MemoryStream();

        public NamedStreamConcat(IJobResultSet streamSet, int sendAsStreamThreshold)
        {
            if (streamSet == null) throw new ArgumentNullException("streamSet");

            var streams = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, Stream>>(streamSet.OpenStreams());
            try
            {
                // For example, with a threshold of 65536 a single 10000-byte stream is copied raw,
                // while two streams, no streams, or one 70000-byte stream are written with the
                // header.
                if (streams.Count == 1 && streams[0].Value.Length <= sendAsStreamThreshold)
                {
                    StreamCopier.Copy(streams[0].Value, content);
                }
                else
                {
                    // The writer is never disposed, because disposing a BinaryWriter would close
                    // content.
                    var writer = new BinaryWriter(content);
                    JobResultSet.WriteNamedStreamsHeader(writer, streams.Count);
                    foreach (var pair in streams)
                    {
                        // Each entry holds the name as a length-prefixed string, then its Int64
                        // length, then its bytes, in the order NamedStreamReader reads them back.
                        writer.Write(pair.Key);
                        writer.Write(pair.Value.Length);
                        writer.Flush();
                        StreamCopier.Copy(pair.Value, content);
                    }
                    writer.Flush();
                }
            }
            finally
            {
                // The source streams are disposed even when copying fails.
                streams.ForEach(n => n.Value.Dispose());
            }
            // The buffer is rewound so readers start at the first byte.
            content.Position = 0;
        }

        public override bool CanRead
        {
            get { return true; }
        }

        public override bool CanSeek
        {
            get { return false; }
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        public override long Length
        {
            get { return content.Length; }
        }

        public override long Position
        {
            get { return content.Position; }
            set { throw new NotSupportedException(); }
        }

        public override void Flush()
        {
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return content.Read(buffer, offset, count);
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                content.Dispose();
            base.Dispose(disposing);
        }
    }
}
