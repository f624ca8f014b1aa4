/*
 * Holds the result of a throttle calculation: a scaling factor per string key, plus a total job
 * weight and a raw total job weight. A null dictionary is rejected. The dictionary is stored by
 * reference, so later changes the caller makes to it show through ScalingFactors.
 */
using System;
using System.Collections.Generic;

namespace ValteMex.JobEngine.Throttling
{
    public class ThrottleData
    {
        public ThrottleData(Dictionary<string, double> scalingFactors, double totalJobWeight, double totalJobWeightRaw)
        {
            if (scalingFactors == null) throw new ArgumentNullException("scalingFactors");
            ScalingFactors = scalingFactors;
            TotalJobWeight = totalJobWeight;
            TotalJobWeightRaw = totalJobWeightRaw;
        }

        public Dictionary<string, double> ScalingFactors { get; private set; }

        public double TotalJobWeight { get; private set; }

        public double TotalJobWeightRaw { get; private set; }
    }
}
