using System;
using System.Collections.Generic;
using ValteMex.JobEngine.Configuration;

namespace ValteMex.JobEngine.Throttling
{
    /// <summary>
    /// Caches throttle group values so that we do not have to go to the 
    /// database for every job.
    /// </summary>
    internal class ThrottleGroupCache : IThrottleGroupCache
    {
        private double _totalJobWeight;
        private double _totalJobWeightRaw;
        private Dictionary<string, double> _scalingFactorCache = new Dictionary<string, double>();
        private object _syncObject = new object();

        /// <summary>
        /// Calculates the number of jobs per second that this router can execute
        /// </summary>
        private int CalculateJobsPerSecond(double totalJobWeight)
        {
            // get the jobs per second that this router can execute
            double jobsPerSecond = totalJobWeight / unitTime;

            // add on a bonus value
            jobsPerSecond += (double)jobExecutionPerSecondBonus;

            // ensure that the values are within set boundaries;
            jobsPerSecond = Math.Max(jobsPerSecond, jobExecutionPerSecondMinimum);
            jobsPerSecond = Math.Min(jobsPerSecond, jobExecutionPerSecondMaximum);

            // cast to an int as we do with the original algorithms
            return (int)jobsPerSecond;
        }

        private int _jobsPerSecond;

        private readonly int jobExecutionPerSecondMaximum;
        private readonly int jobExecutionPerSecondMinimum;
        private readonly int jobExecutionPerSecondBonus;
        private readonly double unitTime;
        
        public ThrottleGroupCache()
        {
            ThrottleSettings throttleSettings = ThrottleSettings.GetSection();

            this.jobExecutionPerSecondMaximum = throttleSettings.JobExecutionPerSecondMaximum;
            this.jobExecutionPerSecondMinimum = throttleSettings.JobExecutionPerSecondMinimum;
            this.jobExecutionPerSecondBonus = throttleSettings.JobExecutionPerSecondBonus;
            this.unitTime = throttleSettings.ThrottleUnitTime.TotalSeconds;
            // Starts from weight zero, so until a raw weight is set the rate is the bonus limited
            // by the minimum and maximum.
            this._jobsPerSecond = CalculateJobsPerSecond(0.0);
        }

        /// <summary>
        /// Gets the cached scaling factor for the throttle group.
        /// </summary>
        /// <param name="throttleGroup">The throttle group being queried.</param>
        /// <returns>The scaling factor for the throttle group.</returns>
        public double GetScalingFactor(string throttleGroup)
        {
            double scalingFactor;

            if (string.IsNullOrEmpty(throttleGroup))
            {
                return 1.0;
            }

            // A missing group or a factor below 1.0 gives 1.0, so a cached factor never lowers the
            // rate.
            lock (_syncObject)
            {
                // return the cached value
                if (!_scalingFactorCache.TryGetValue(throttleGroup, out scalingFactor) || scalingFactor < 1.0)
                {
                    scalingFactor = 1.0;
                }
            }

            return scalingFactor;
        }

        /// <summary>
        /// Sets the throttle group scaling factors.
        /// </summary>
        /// <param name="scalingFactors">Pairs of throttle groups and scaling factors</param>
        public void SetScalingFactors(Dictionary<string, double> scalingFactors)
        {
            // validate the scaling factors
            foreach (KeyValuePair<string, double> entry in scalingFactors)
            {
                if (string.IsNullOrEmpty(entry.Key))
                {
                    throw new ArgumentException("A null or empty throttle group is not allowed.", "throttleGroup");
                }
                // Zero passes validation but GetScalingFactor still returns 1.0 for it.
                if (entry.Value < 0.0)
                {
                    throw new ArgumentException("A negative scaling factor is not allowed.", "scalingFactor");
                }
            }

            // update the cache
            lock (_syncObject)
            {
                // Keeps the caller's dictionary itself, so later changes the caller makes to it
                // show up in this cache.
                _scalingFactorCache = scalingFactors;
            }
        }

        /// <summary>
        /// Get the cached job weight of this router.
        /// </summary>
        /// <returns>The job weight of this router.</returns>
        public double GetTotalJobWeight()
        {
            double jobWeight;

            lock (_syncObject)
            {
                jobWeight = _totalJobWeight;
            }

            return jobWeight;
        }

        /// <summary>
        /// Sets the job weight of the router
        /// </summary>
        /// <param name="totalJobWeight">The job weight of the router.</param>
        public void SetTotalJobWeight(double totalJobWeight)
        {
            lock (_syncObject)
            {
                _totalJobWeight = totalJobWeight;
            }
        }

        public double GetTotalJobWeightRaw()
        {
            double jobWeight;

            lock (_syncObject)
            {
                jobWeight = _totalJobWeightRaw;
            }

            return jobWeight;
        }

        public void SetTotalJobWeightRaw(double totalJobWeight)
        {
            lock (_syncObject)
            {
                _totalJobWeightRaw = totalJobWeight;
                // Only the raw weight drives the jobs-per-second rate; SetTotalJobWeight leaves it
                // unchanged.
                _jobsPerSecond = CalculateJobsPerSecond(totalJobWeight);
            }
        }

        public int GetSchedulingJobsPerSecond()
        {
            // Read without the lock; an int read is atomic, so the value is only ever old or new.
            return _jobsPerSecond;
        }
    }
}
