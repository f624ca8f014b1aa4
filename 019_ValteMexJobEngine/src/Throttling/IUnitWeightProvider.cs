namespace ValteMex.JobEngine.Throttling
{
    /// <summary>
    /// The weight of one unit of job weight; refreshed on the throttle settings' interval.
    /// </summary>
    public interface IUnitWeightProvider
    {
        double UnitWeight { get; }

        void Refresh();
    }
}
