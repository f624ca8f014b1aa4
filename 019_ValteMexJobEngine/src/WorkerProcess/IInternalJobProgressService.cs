/*
 * Lets a running job report its current progress as free text.
 */
namespace ValteMex.JobEngine.WorkerProcess
{
    internal interface IInternalJobProgressService
    {
        void UpdateProgress(string progress);
    }
}
