namespace ValteMex.JobEngine
{
    /// <summary>
    /// A scheduled operation that gets the state it was added with.
    /// </summary>
    public delegate void ParameterizedScheduledMethod(object state);
}
