using System.IO;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// State a recurring job keeps from one execution to the next. What is written is kept only
    /// when the execution completes.
    /// </summary>
    public interface IJobStateService
    {
        Stream OpenRead();

        Stream OpenWrite();

        void Clear();
    }
}
