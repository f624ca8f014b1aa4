namespace ValteMex.JobEngine
{
    public interface IJobProgressService
    {
        /// <summary>
        /// The progress text is passed to the notification address of the scheduled job.
        /// </summary>
        void UpdateProgress(string progress);
    }
}
