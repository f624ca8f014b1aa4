/*
 * WCF service contract for a worker controller, with both operations marked NetDataContractFormat.
 * StartWorker is request-reply, while Stop is one-way, so its caller receives neither a reply nor
 * a fault.
 */
using System.ServiceModel;

namespace ValteMex.JobEngine.WorkerProcess
{
	[ServiceContract(Name = "IWorkerControllerService", Namespace = "http://schemas.jobengine.example/2007/10/jobengine")]
	public interface IWorkerControllerService
	{
		[OperationContract]
		[NetDataContractFormat]
		void StartWorker(string workerId, string workerSessionId, int maxConcurrentJobs, string assemblyName, string rootDataDirectory);

        [OperationContract(IsOneWay = true)]
        [NetDataContractFormat]
        void Stop();
    }
}
