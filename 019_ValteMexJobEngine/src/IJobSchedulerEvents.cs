using System.ServiceModel;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// Contract of the listener at a scheduled job's notification address.
    /// </summary>
    [ServiceContract(Name = "JobSchedulerEvents", Namespace = "http://schemas.valtemex.com/2007/10/jobengine")]
    public interface IJobSchedulerEvents
    {
        [OperationContract]
        void OnJobFinished(FinishedJobInfo[] jobFinishedInfo);

        [OperationContract]
        void OnJobProgress(JobProgress[] jobProgress);
    }
}
