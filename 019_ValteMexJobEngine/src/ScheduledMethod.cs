namespace ValteMex.JobEngine
{
    /// <summary>
    /// An operation that <see cref="ScheduledOperationManager"/> runs on its interval.
    /// </summary>
    public delegate void ScheduledMethod();
}
