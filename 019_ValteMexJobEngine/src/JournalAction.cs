namespace ValteMex.JobEngine
{
    /// <summary>
    /// Actions written to the scheduled job journal; stored as a TinyInt.
    /// </summary>
    public enum JournalAction : byte
    {
        Started = 1,
        Finished = 2
    }
}
