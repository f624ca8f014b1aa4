/*
 * Copies the throttle totals and per-key scaling factors from a ThrottleData into a serializable
 * message body.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ValteMex.JobEngine.Throttling;

namespace ValteMex.JobEngine.AgentSupport.MethodParameters
{
    [DataContract(Name = "UpdateThrottlingDataParameters", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    internal class UpdateThrottlingDataParameters
    {
        #region .Ctors

        /// <summary>
        /// Other code cannot create an empty instance; the data contract serializer does not call
        /// constructors, so deserialization does not pass through here.
        /// </summary>
        private UpdateThrottlingDataParameters() { }

        public UpdateThrottlingDataParameters(ThrottleData data)
        {
            // The dictionary is shared by reference with the ThrottleData, so later changes to it
            // show in both. A null data argument throws NullReferenceException here.
            ScalingFactors = data.ScalingFactors;
            TotalJobWeight = data.TotalJobWeight;
            TotalJobWeightRaw = data.TotalJobWeightRaw;
        }

        #endregion


        #region Properties

        [DataMember(Name = "TotalJobWeightRaw")]
        public double TotalJobWeightRaw { get; private set; }

        [DataMember(Name = "TotalJobWeight")]
        public double TotalJobWeight { get; private set; }

        [DataMember(Name = "ScalingFactors")]
        public Dictionary<string, double> ScalingFactors { get; private set; }

        #endregion
    }
}
