/*
 * Copies one stream into another in 81920-byte chunks until Read returns 0, and returns the number
 * of bytes copied. Neither stream is rewound, flushed or closed, and an empty source gives 0.
 */
using System;
using System.IO;

namespace ValteMex.JobEngine.Streaming
{
    internal static class StreamCopier
    {
        /// <summary>
        /// Copies from the current position of the source to its end.
        /// </summary>
        public static long Copy(Stream source, Stream destination)
        {
            if (source == null) throw new ArgumentNullException("source");
            if (destination == null) throw new ArgumentNullException("destination");

            byte[] buffer = new byte[81920];
            long total = 0;
            int read;
            while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
            {
                destination.Write(buffer, 0, read);
                total += read;
            }
            return total;
        }
    }
}
