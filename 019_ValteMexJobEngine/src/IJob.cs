using ValteMex.JobEngine.Streaming;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// A job plug-in. The engine creates it in a worker and calls Execute once.
    /// </summary>
    public interface IJob
    {
        void Execute(IJobResultStorage output);

        void Cancel();
    }
}
