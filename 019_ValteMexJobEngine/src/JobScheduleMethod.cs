namespace ValteMex.JobEngine
{
    /// <summary>
    /// How the next execution of a scheduled job is worked out.
    /// </summary>
    public enum JobScheduleMethod
    {
        Frequency,
        RunAtTime,
        CronExpression
    }
}
