using System;
using ValteMex.Orion.Pollers.Framework;

namespace PollerCollectorHost
{
    /// <summary>
    /// The collector's progress service: prints each progress report of a running poll.
    /// </summary>
    public class ConsoleProgressService : IPollerProgressService
    {
        public void UpdateProgress(PollerResultBase progress)
        {
            Console.WriteLine("Progress: {0}", progress);
        }
    }
}
