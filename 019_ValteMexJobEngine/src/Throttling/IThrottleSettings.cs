/*
 * Throttling settings. The scale factor calculator takes JobExecutionPerSecondMaximum times the
 * ThrottleUnitTime seconds as capacity and compares job delays with ThrottleUnitTime.
 */
using System;

namespace ValteMex.JobEngine.Throttling
{
    public interface IThrottleSettings
    {
        int JobExecutionPerSecondMaximum { get; }

        int JobExecutionPerSecondMinimum { get; }

        int JobExecutionPerSecondBonus { get; }

        TimeSpan ThrottleUnitTime { get; }

        double UnitWeight { get; }

        TimeSpan UnitWeightRefreshInterval { get; }
    }
}
