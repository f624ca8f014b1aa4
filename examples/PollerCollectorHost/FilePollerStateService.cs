using System.IO;
using ValteMex.Orion.Pollers.Framework;

namespace PollerCollectorHost
{
    /// <summary>
    /// The collector's state service: keeps a poller's state between runs of one job in a file beside the job.
    /// </summary>
    public class FilePollerStateService : IPollerStateService
    {
        private readonly string path;

        public FilePollerStateService(string path)
        {
            this.path = path;
        }

        public Stream OpenRead()
        {
            return File.Exists(path) ? File.OpenRead(path) : null;
        }

        public Stream OpenWrite()
        {
            return File.Create(path);
        }

        public void Clear()
        {
            File.Delete(path);
        }
    }
}
