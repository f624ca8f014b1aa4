/*
 * Satisfies the throttle scale-factor calculator contract with no behavior for agent mode. Every
 * method returns immediately without storing jobs or computing factors. CalculationComplete is
 * declared but never raised by this class, so subscribers receive no notifications from it.
 */
using System;
using ValteMex.JobEngine.Throttling;


namespace ValteMex.JobEngine.AgentSupport
{
    internal class AgentThrottleScaleFactorCalculator : ValteMex.JobEngine.Throttling.IThrottleScaleFactorCalculator
    {

        public void CalculateScalingFactors()
        {
            // noop
        }

        public void CalculatePollingCompletion(int averageJobDelay)
        {
            // noop
        }

        public void AddJob(ThrottleJobDescription job)
        {
            // noop
        }

        public void RemoveJob(Guid id)
        {
            // noop
        }

        public void RemoveJobs(Guid[] ids)
        {
            // noop
        }

        public void UpdateJob(ThrottleJobDescription job)
        {
            // noop
        }

        public void ClearJobs(string productNamespace)
        {
            // noop
        }

        public event EventHandler<ThrottleDataCalculationEventArgs> CalculationComplete;
    }
}
