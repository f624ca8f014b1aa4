using System;
using System.Net;
using ValteMex.Orion.Discovery.Contract;

namespace ValteMex.Orion.Discovery.Job.Logging
{
    /// <summary>
    /// One activity result of a dumped run with the address of its endpoint.
    /// </summary>
    internal class ActivityInfo
    {
        public ActivityResultBase ActivityResult { get; set; }

        public IPAddress IP { get; set; }

        public TimeSpan ExecutionTime { get; set; }
    }
}
