// Stands in for SmartThreadPool's STPStartInfo.
namespace Amib.Threading
{
    public class STPStartInfo
    {
        public STPStartInfo()
        {
            IdleTimeout = 60000;
            MinWorkerThreads = 0;
            MaxWorkerThreads = 25;
        }

        public int IdleTimeout { get; set; }

        public int MinWorkerThreads { get; set; }

        public int MaxWorkerThreads { get; set; }
    }
}
