/*
 * Buffers written bytes in a MemoryStream until a write would take the buffer past the threshold,
 * then moves them to a file in the folder and keeps writing there. Stream members go through
 * Current, which is the file once spilled and the memory buffer before that. GetContentStream and
 * GetUnderlyingStorage read the content without moving the position. Closing releases the file
 * handle but keeps filePath, so the content stays readable until DeleteUnderlyingFile.
 */
using System;
using System.IO;

namespace ValteMex.JobEngine.Streaming
{
    /// <summary>
    /// Keeps written data in memory until it passes the threshold, then moves it to a file in the
    /// given folder. Closing the stream keeps the file; DeleteUnderlyingFile removes it.
    /// </summary>
    public class ThresholdStream : Stream
    {
        public enum StorageMedia
        {
            Memory,
            Disk
        }

        private readonly int threshold;
        private readonly string folder;
        private readonly string fileName;
        private MemoryStream memory = new MemoryStream();
        private FileStream file;
        private string filePath;
        private bool closed;

        public ThresholdStream(int threshold, string folder, string fileName)
        {
            if (folder == null) throw new ArgumentNullException("folder");
            if (fileName == null) throw new ArgumentNullException("fileName");

            this.threshold = threshold;
            this.folder = folder;
            this.fileName = fileName;
        }

        /// <summary>
        /// The medium is decided by filePath, which outlives closing, so a closed stream that
        /// spilled still reports Disk.
        /// </summary>
        public StorageMedia StorageMedium
        {
            get { return filePath != null ? StorageMedia.Disk : StorageMedia.Memory; }
        }

        /// <summary>
        /// Returns the FileInfo of the spilled file, or a copy of the bytes held in memory.
        /// </summary>
        public object GetUnderlyingStorage(out StorageMedia storageMedium)
        {
            storageMedium = StorageMedium;
            if (storageMedium == StorageMedia.Disk)
            {
                // Flushing first ensures the file, and the length in the new FileInfo, hold every
                // byte written so far.
                if (file != null)
                    file.Flush();
                return new FileInfo(filePath);
            }
            return memory.ToArray();
        }

        /// <summary>
        /// Opens the written content for reading from its start.
        /// </summary>
        public Stream GetContentStream()
        {
            if (StorageMedium == StorageMedia.Disk)
            {
                if (file != null)
                    file.Flush();
                // Opens a separate read handle. Sharing ReadWrite lets it open while the write
                // handle is still open, and sharing Delete lets the file be removed while readers
                // hold it.
                return new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
            }
            // The reader gets a read-only copy of the buffer, so later writes do not change what
            // it sees.
            return new MemoryStream(memory.ToArray(), false);
        }

        public void DeleteUnderlyingFile()
        {
            // Close runs first so the write handle is released before the file is deleted; any
            // content held in memory is kept.
            Close();
            if (filePath != null && File.Exists(filePath))
            {
                File.Delete(filePath);
            }
        }

        private Stream Current
        {
            get
            {
                if (closed) throw new ObjectDisposedException("ThresholdStream");
                // After closing, every member that goes through Current throws
                // ObjectDisposedException.
                return (Stream)file ?? memory;
            }
        }

        public override bool CanRead
        {
            get { return !closed; }
        }

        public override bool CanSeek
        {
            get { return !closed; }
        }

        public override bool CanWrite
        {
            get { return !closed; }
        }

        public override long Length
        {
            get { return Current.Length; }
        }

        public override long Position
        {
            get { return Current.Position; }
            set { Current.Position = value; }
        }

        public override void Flush()
        {
            Current.Flush();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return Current.Read(buffer, offset, count);
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            return Current.Seek(offset, origin);
        }

        public override void SetLength(long value)
        {
            Current.SetLength(value);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            // For example, with a threshold of 1000 and 900 bytes buffered, a 100-byte write stays
            // in memory and a 101-byte write spills first. Once file is set, this check is
            // skipped.
            if (file == null && memory.Length + count > threshold)
            {
                SpillToDisk();
            }
            Current.Write(buffer, offset, count);
        }

        private void SpillToDisk()
        {
            Directory.CreateDirectory(folder);
            filePath = Path.Combine(folder, fileName);
            file = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete);
            // The whole buffer is copied and the position restored, so a write made after seeking
            // back lands at the same offset on disk.
            long position = memory.Position;
            memory.WriteTo(file);
            file.Position = position;
            // The buffer is replaced by an empty one so memory no longer holds the spilled bytes.
            memory = new MemoryStream();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !closed)
            {
                // Only the file handle is released; the memory buffer and filePath stay for
                // GetContentStream, and disposing again does nothing.
                closed = true;
                if (file != null)
                {
                    file.Dispose();
                    file = null;
                }
            }
            base.Dispose(disposing);
        }
    }
}
