/*
 * Declares the WCF contracts through which clients schedule jobs, poll their progress and status,
 * fetch and remove results, and edit or copy scheduled jobs, plus a separate contract that streams
 * a result file. Result operations return the abstract ScheduledJobResultBase, so each concrete
 * result class is registered as a known type. The client then reads the data by calling
 * GetJobResults on whichever subtype arrives, and ScheduledJobRemoteResult reaches back through
 * IStreamedDataService to fetch its file.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using ValteMex.JobEngine;
using ValteMex.NTM.Data.Models.Discovery;
using ValteMex.NTM.JobSchedulingService.Contract.Enums;
using ValteMex.NTM.JobSchedulingService.Contract.Faults;

namespace ValteMex.NTM.JobSchedulingService.Contract
{
	[ServiceContract(Name = "JobSchedulingService", Namespace = "http://www.contracts.example/NTM/ServiceContract/2012/03")]
	public interface IJobSchedulingService
	{
		[OperationContract(Name = "ScheduleJob")]
		[FaultContract(typeof (NTMJobsFault))]
        Guid ScheduleJob(ScheduledJob job);

		[OperationContract(Name = "GetJobProgressRecords")]
		[FaultContract(typeof (NTMJobsFault))]
        IEnumerable<String> GetJobProgressRecords(Guid jobId, Int32 startingIndex);

		/// <summary>
		/// No fault contract is declared, so a service-side exception reaches the client as a
		/// generic fault rather than an NTMJobsFault.
		/// </summary>
		[OperationContract(Name = "GetJobStatus")]
		JobStatus GetJobStatus(Guid jobId);

        [OperationContract(Name = "GetJobResult")]
        [FaultContract(typeof (NTMJobsFault))]
        [ServiceKnownType(typeof (ScheduledJobDirectResult))]
        [ServiceKnownType(typeof (ScheduledJobLocalResult))]
        [ServiceKnownType(typeof (ScheduledJobRemoteResult))]
        ScheduledJobResultBase GetJobResult(Guid jobId, Boolean cleanResults);

		[OperationContract(Name = "GetAllJobResults")]
		[FaultContract(typeof (NTMJobsFault))]
		[ServiceKnownType(typeof (ScheduledJobDirectResult))]
        [ServiceKnownType(typeof(ScheduledJobLocalResult))]
        [ServiceKnownType(typeof(ScheduledJobRemoteResult))]
		IEnumerable<ScheduledJobResultBase> GetAllJobResults(Guid jobId);

		[OperationContract(Name = "CancelJob")]
		void CancelJob(Guid jobId);

		/// <summary>
		/// One-way, so the client gets no reply or fault and does not wait for the removal to
		/// finish.
		/// </summary>
		[OperationContract(Name = "RemoveJobs", IsOneWay = true)]
		void RemoveJobs(Guid[] jobIds);

		[OperationContract(Name = "RemoveJobResults")]
		void RemoveJobResults(Guid jobId);

		[OperationContract(Name = "UpdateJob")]
		[FaultContract(typeof(InvalidScheduledJobFault))]
		[FaultContract(typeof(JobNotFoundFault))]
		void UpdateJob(Guid jobId, ScheduledJob job, Boolean executeImmediately);

		[OperationContract(Name = "CopyScheduledJob")]
		Guid CopyScheduledJob(Guid jobId);

		[OperationContract(Name = "AddLastHistoryRecord")]
		void AddLastHistoryRecord(Guid jobId, IEnumerable<DiscoveredNodeEntry> lstDiscoveredNodes, String password);

		[OperationContract(Name = "GetPublicKey")]
		String GetPublicKey();
	}
}
namespace ValteMex.NTM.JobSchedulingService.Contract
{
	/// <summary>
	/// Returns a raw Stream, so callers need a binding with streamed transfer;
	/// ScheduledJobRemoteResult calls it over such a binding.
	/// </summary>
	[ServiceContract(Name = "StreamedDataService", Namespace = "http://www.contracts.example/NTM/ServiceContract/2012/03")]
	public interface IStreamedDataService
	{
		[OperationContract(Name = "GetStreamedData")]
		System.IO.Stream GetStreamedData(Guid jobId, string filePath);
	}
}
