/*
 * Turns a string into gzip bytes and back. CompressString encodes the text as UTF-8 and compresses
 * it into an in-memory buffer. DecompressString inflates the bytes and decodes them as UTF-8, so
 * the two methods are inverses.
 */
using System.IO;
using System.IO.Compression;
using System.Text;

namespace ValteMex.VIM.Common.Helpers
{
    public class CompressorHelper
    {

        public static byte[] CompressString(string text)
        {
            byte[] uncompressedBytes = Encoding.UTF8.GetBytes(text);
            using (var gZipBuffer = new MemoryStream())
            {
                // leaveOpen is true so that gZipBuffer is still readable after the gzip stream is
                // disposed. That disposal writes the final compressed block, which is why ToArray
                // runs only after the inner using ends.
                using (var gZipStream = new GZipStream(gZipBuffer, CompressionMode.Compress, true))
                {
                    gZipStream.Write(uncompressedBytes, 0, uncompressedBytes.Length);
                }
                return gZipBuffer.ToArray();
            }
        }        

        public static string DecompressString(byte[] gZipBuffer)
        {
            byte[] buffer;
            int count;

            using (var dataBuffer = new MemoryStream())
            {
                using (var stream = new MemoryStream(gZipBuffer))
                {
                    buffer = new byte[8192];
                    using (var gZipStream = new GZipStream(stream, CompressionMode.Decompress))
                    {
                        // Reads in 8192-byte chunks until Read returns 0, so output of any length
                        // is copied in full.
                        while ((count = gZipStream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            dataBuffer.Write(buffer, 0, count);
                        }
                    }
                }
                return Encoding.UTF8.GetString(dataBuffer.ToArray());
            }
        }      
        
    }
}
