/*
 * File system abstraction limited to listing directories under a path and checking whether a file
 * exists.
 */
using System.Collections.Generic;
using ValteMex.Logging;

namespace ValteMex.JobEngine.IO
{
    public interface IFileSystemService
    {
        IEnumerable<string> GetDirectories(string path);
        bool FileExists(string filePath);
    }
}
