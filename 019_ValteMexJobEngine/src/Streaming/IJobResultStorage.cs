using System.IO;

namespace ValteMex.JobEngine.Streaming
{
    /// <summary>
    /// Where a job writes its result, as one or more named streams.
    /// </summary>
    public interface IJobResultStorage
    {
        Stream CreateStream(string streamName);
    }
}
