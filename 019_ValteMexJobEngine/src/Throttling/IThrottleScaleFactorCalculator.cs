using System;

namespace ValteMex.JobEngine.Throttling
{
    /// <summary>
    /// Works out how far the frequencies of each throttle group are stretched so that the jobs
    /// fit the engine's rate.
    /// </summary>
    public interface IThrottleScaleFactorCalculator
    {
        event EventHandler<ThrottleDataCalculationEventArgs> CalculationComplete;

        void CalculateScalingFactors();

        void CalculatePollingCompletion(int averageJobDelay);

        void AddJob(ThrottleJobDescription job);

        void RemoveJob(Guid id);

        void RemoveJobs(Guid[] ids);

        void UpdateJob(ThrottleJobDescription job);

        void ClearJobs(string productNamespace);
    }
}
