namespace ValteMex.JobEngine.Scheduling
{
    /// <summary>
    /// Which queue of a <see cref="ScheduledJobMultiQueue"/> the next job comes from.
    /// </summary>
    internal enum QueueChoices
    {
        None,
        Recurring,
        OneOff
    }
}
