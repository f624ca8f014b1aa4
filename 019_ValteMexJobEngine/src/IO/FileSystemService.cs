/*
 * Thin wrapper over the static Directory and File calls, so code can depend on IFileSystemService
 * instead of the file system directly.
 */
using System.Collections.Generic;
using System.IO;

namespace ValteMex.JobEngine.IO
{
    public class FileSystemService : IFileSystemService
    {
        public IEnumerable<string> GetDirectories(string path)
        {
            return Directory.GetDirectories(path);
        }

        public bool FileExists(string filePath)
        {
            return File.Exists(filePath);
        }
    }
}
