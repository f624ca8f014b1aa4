/*
 * Keeps an in-memory table of throttle job descriptions. The table is loaded from the data access
 * layer on first use and kept current by AddJob, UpdateJob, RemoveJob, RemoveJobs and ClearJobs,
 * all under one lock. CalculateScalingFactors turns frequency-scheduled jobs into weight per unit
 * time and compares it with the highest job rate over a unit time. It then raises
 * CalculationComplete with one shared factor for every throttle group, plus the raw and scaled
 * totals. CalculatePollingCompletion only logs, and neither method writes to the throttle group
 * cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Logging;

namespace ValteMex.JobEngine.Throttling
{
    /// <summary>
    /// Adds up the weight of the recurring jobs per unit time. While the total fits the highest
    /// job rate every throttle group keeps a factor of 1; above it the frequencies of the
    /// throttle groups are stretched by total / capacity.
    /// </summary>
    internal class ThrottleScaleFactorCalculator : IThrottleScaleFactorCalculator
    {
        private static readonly Log log = new Log();

        private readonly IThrottleJobDescriptionDAL jobDescriptionDal;
        private readonly IThrottleGroupCache throttleGroupCache;
        private readonly IUnitWeightProvider unitWeightProvider;
        private readonly IThrottleSettings throttleSettings;
        private readonly object syncRoot = new object();
        /// <summary>
        /// Stays null until the first read through Jobs.
        /// </summary>
        private Dictionary<Guid, ThrottleJobDescription> jobs;

        public event EventHandler<ThrottleDataCalculationEventArgs> CalculationComplete;

        public ThrottleScaleFactorCalculator(IThrottleJobDescriptionDAL jobDescriptionDal, IThrottleGroupCache throttleGroupCache,
            IUnitWeightProvider unitWeightProvider, IThrottleSettings throttleSettings)
        {
            if (jobDescriptionDal == null) throw new ArgumentNullException("jobDescriptionDal");
            if (throttleGroupCache == null) throw new ArgumentNullException("throttleGroupCache");
            if (unitWeightProvider == null) throw new ArgumentNullException("unitWeightProvider");
            if (throttleSettings == null) throw new ArgumentNullException("throttleSettings");

            this.jobDescriptionDal = jobDescriptionDal;
            this.throttleGroupCache = throttleGroupCache;
            this.unitWeightProvider = unitWeightProvider;
            this.throttleSettings = throttleSettings;
        }

        public void CalculateScalingFactors()
        {
            double unitTime = throttleSettings.ThrottleUnitTime.TotalSeconds;
            double unitWeight = unitWeightProvider.UnitWeight;
            var groupWeights = new Dictionary<string, double>();
            double ungroupedWeight = 0.0;

            lock (syncRoot)
            {
                foreach (ThrottleJobDescription job in Jobs.Values)
                {
                    // Only frequency-scheduled jobs with a positive frequency add weight, which
                    // also keeps the division below from dividing by zero.
                    if (job.ScheduleMethod != JobScheduleMethod.Frequency || job.Frequency <= TimeSpan.Zero)
                        continue;

                    // Weight of the job's starts in one unit time, e.g. weight 2 every 10 s with a
                    // unit time of 1 s gives 0.2.
                    double weight = job.Weight * unitWeight * unitTime / job.Frequency.TotalSeconds;
                    if (string.IsNullOrEmpty(job.ThrottleGroup))
                    {
                        ungroupedWeight += weight;
                    }
                    else
                    {
                        double groupWeight;
                        // TryGetValue leaves groupWeight at 0 for a new group, so the first job of
                        // a group starts its sum.
                        groupWeights.TryGetValue(job.ThrottleGroup, out groupWeight);
                        groupWeights[job.ThrottleGroup] = groupWeight + weight;
                    }
                }
            }

            double totalJobWeightRaw = ungroupedWeight + groupWeights.Values.Sum();
            double capacity = throttleSettings.JobExecutionPerSecondMaximum * unitTime;
            // For example, a maximum of 10 jobs per second and a unit time of 1 s give a capacity
            // of 10. Ungrouped weight 4 plus group weight 12 gives 16, so the factor is 1.6.
            double scalingFactor = totalJobWeightRaw > capacity ? totalJobWeightRaw / capacity : 1.0;

            // Every group gets the same factor rather than one based on its own weight, and
            // ungrouped jobs get no factor.
            var scalingFactors = groupWeights.Keys.ToDictionary(n => n, n => scalingFactor);
            // Only grouped weight is divided: continuing the example, 4 + 12 / 1.6 = 11.5. With a
            // factor of 1 this equals the raw total.
            double totalJobWeight = ungroupedWeight + groupWeights.Values.Sum() / scalingFactor;

            if (scalingFactor > 1.0)
            {
                log.WarnFormat("Job weight {0} per unit time is over the capacity {1}. Throttle groups are scaled by {2}.",
                    totalJobWeightRaw, capacity, scalingFactor);
            }

            // The event is raised outside the lock; with no subscribers the results are discarded.
            CalculationComplete?.Invoke(this, new ThrottleDataCalculationEventArgs(new ThrottleData(scalingFactors, totalJobWeight, totalJobWeightRaw)));
        }

        public void CalculatePollingCompletion(int averageJobDelay)
        {
            // Jobs starting later than one unit time on average mean the engine does not keep up
            // with the schedule.
            if (averageJobDelay > throttleSettings.ThrottleUnitTime.TotalMilliseconds)
            {
                // The delay is compared in milliseconds. With a 1 s unit time, a delay of 1500
                // logs this warning and a delay of 1000 does not.
                log.WarnFormat("Jobs start {0} ms late on average. Current job rate is {1} per second.",
                    averageJobDelay, throttleGroupCache.GetSchedulingJobsPerSecond());
            }
        }

        public void AddJob(ThrottleJobDescription job)
        {
            // An existing entry with the same JobId is replaced, which is all UpdateJob relies on.
            lock (syncRoot)
                Jobs[job.JobId] = job;
        }

        public void RemoveJob(Guid id)
        {
            // Removing an id that is not in the table does nothing.
            lock (syncRoot)
                Jobs.Remove(id);
        }

        public void RemoveJobs(Guid[] ids)
        {
            lock (syncRoot)
            {
                foreach (Guid id in ids)
                    Jobs.Remove(id);
            }
        }

        public void UpdateJob(ThrottleJobDescription job)
        {
            AddJob(job);
        }

        public void ClearJobs(string productNamespace)
        {
            lock (syncRoot)
            {
                // ToList collects the ids first because a Dictionary cannot be changed while it is
                // being enumerated. Namespaces match ignoring case, and a null namespace matches
                // only jobs whose namespace is null.
                foreach (Guid id in Jobs.Values.Where(n => string.Equals(n.JobNamespace, productNamespace, StringComparison.OrdinalIgnoreCase)).Select(n => n.JobId).ToList())
                    Jobs.Remove(id);
            }
        }

        /// <summary>
        /// Loaded from the stored jobs on first use; must be read under syncRoot.
        /// </summary>
        private Dictionary<Guid, ThrottleJobDescription> Jobs
        {
            get
            {
                // The first call, made under the lock, loads every stored description; if the
                // store returns a JobId twice, the later one wins.
                if (jobs == null)
                {
                    jobs = new Dictionary<Guid, ThrottleJobDescription>();
                    foreach (ThrottleJobDescription job in jobDescriptionDal.GetThrottleJobDescriptions())
                        jobs[job.JobId] = job;
                }
                return jobs;
            }
        }
    }
}
