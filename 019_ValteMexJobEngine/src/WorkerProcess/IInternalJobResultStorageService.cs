/*
 * Opens a named stream into which a job writes one of its results.
 */
using System.IO;

namespace ValteMex.JobEngine.WorkerProcess
{
    internal interface IInternalJobResultStorageService
    {
        Stream CreateStream(string streamName);
    }
}
