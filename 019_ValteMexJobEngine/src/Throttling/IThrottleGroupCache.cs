using System.Collections.Generic;

namespace ValteMex.JobEngine.Throttling
{
    /// <summary>
    /// The scheduler's current throttling: scaling factors per throttle group and the rate of
    /// job starts.
    /// </summary>
    public interface IThrottleGroupCache
    {
        double GetScalingFactor(string throttleGroup);

        void SetScalingFactors(Dictionary<string, double> scalingFactors);

        double GetTotalJobWeight();

        void SetTotalJobWeight(double totalJobWeight);

        double GetTotalJobWeightRaw();

        void SetTotalJobWeightRaw(double totalJobWeight);

        int GetSchedulingJobsPerSecond();
    }
}
