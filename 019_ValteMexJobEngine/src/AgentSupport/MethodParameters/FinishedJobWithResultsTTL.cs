/*
 * Pairs one finished job's information with how long its results are to be kept, as one entry of a
 * finished-jobs batch.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.JobEngine.AgentSupport.MethodParameters
{
    [DataContract(Name = "FinishedJobWithResultsTTL", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public class FinishedJobWithResultsTTL
    {
        public FinishedJobWithResultsTTL(FinishedJobInfo finishedJob, TimeSpan resultTTL)
        {
            if (finishedJob == null) throw new ArgumentNullException("finishedJob");

            FinishedJob = finishedJob;
            // The lifetime is not checked; zero or negative spans are stored unchanged.
            ResultTTL = resultTTL;
        }

        [DataMember(Name = "ResultTTL")]
        public TimeSpan ResultTTL { get; private set; }

        [DataMember(Name = "FinishedJob")]
        public FinishedJobInfo FinishedJob { get; private set; }
    }
}
