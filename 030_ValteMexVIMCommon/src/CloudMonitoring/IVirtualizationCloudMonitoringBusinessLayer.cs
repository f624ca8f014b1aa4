/*
 * WCF service contract for monitoring cloud instances, exposed as a business layer. Every
 * operation uses the job engine's NetDataContractFormat, which the using alias above selects, and
 * declares both CoreFaultContract and VirtualizationFaultContract as possible faults. Read
 * operations take AwsCredentials or a cloud account id and return a CloudInstancesResult. Write
 * operations take lists of AwsCloudInstance for an account. Management operations return a
 * ManagementActionResult, and GetCloudAccount returns a single account.
 */
using System.Collections.Generic;
using System.ServiceModel;
using ValteMex.CloudMonitoring.Contract.Credentials;
using ValteMex.Orion.Core.Common;
using NetDataContractFormatAttribute = ValteMex.JobEngine.NetDataContractFormatAttribute;
using ValteMex.VIM.Common.Models.CloudMonitoring;

namespace ValteMex.VIM.Common.CloudMonitoring
{
	/// <summary>
	/// Interface for virtual manager cloud statistics tool ws
	/// </summary>
	[ServiceContract(Namespace = "http://schemas.valtemex.com/2008/VirtualizationCloudMonitoring", Name = "VirtualizationCloudMonitoringBusinessLayer")]
	public interface IVirtualizationCloudMonitoringBusinessLayer : IBusinessLayer
	{
		/// <summary>
		/// The Name values are what clients bind to, so renaming a C# method leaves the wire name
		/// unchanged. This read takes only credentials and no account id.
		/// </summary>
		[OperationContract(Name = "GetCloudInstances")]
		[NetDataContractFormat]
		[FaultContract(typeof(CoreFaultContract))]
		[FaultContract(typeof(VirtualizationFaultContract))]
		CloudInstancesResult GetCloudInstances(AwsCredentials credentials);

		[OperationContract(Name = "AddCloudInstances")]
		[NetDataContractFormat]
		[FaultContract(typeof(CoreFaultContract))]
		[FaultContract(typeof(VirtualizationFaultContract))]
		void AddCloudInstances(int cloudAccountId, List<AwsCloudInstance> cloudInstances);

		/// <summary>
		/// Unlike the DbOnly variant, this read also receives an auto-monitoring flag and
		/// credentials with the account id.
		/// </summary>
		[OperationContract(Name = "GetInstancesForCloudAccount")]
		[NetDataContractFormat]
		[FaultContract(typeof(CoreFaultContract))]
		[FaultContract(typeof(VirtualizationFaultContract))]
		CloudInstancesResult GetInstancesForCloudAccount(int cloudAccountId, bool cloudAccountAutoMonitoring, AwsCredentials awsCredentials);

		/// <summary>
		/// Takes only the account id and no credentials.
		/// </summary>
		[OperationContract(Name = "GetInstancesForCloudAccountDbOnly")]
		[NetDataContractFormat]
		[FaultContract(typeof(CoreFaultContract))]
		[FaultContract(typeof(VirtualizationFaultContract))]
		CloudInstancesResult GetInstancesForCloudAccountDbOnly(int cloudAccountId);

		/// <summary>
		/// Callers must pass two lists for the same account: one built by the client and one from
		/// AWS.
		/// </summary>
		[OperationContract(Name = "UpdateCloudInstances")]
		[NetDataContractFormat]
		[FaultContract(typeof(CoreFaultContract))]
		[FaultContract(typeof(VirtualizationFaultContract))]
		void UpdateCloudInstances(int cloudAccountId, List<AwsCloudInstance> cloudInstancesFromClient, List<AwsCloudInstance> cloudInstancesFromAws);

		/// <summary>
		/// Works from the client list alone, with no account id, and returns a result instead of
		/// void.
		/// </summary>
		[OperationContract(Name = "RemoveNotManagedAndMonitoredCloudInstances")]
		[NetDataContractFormat]
		[FaultContract(typeof(CoreFaultContract))]
		[FaultContract(typeof(VirtualizationFaultContract))]
		CloudInstancesResult RemoveNotManagedAndMonitoredCloudInstances(List<AwsCloudInstance> cloudInstancesFromClient);

		[OperationContract(Name = "GetAllCloudInstances")]
		[NetDataContractFormat]
		[FaultContract(typeof(CoreFaultContract))]
		[FaultContract(typeof(VirtualizationFaultContract))]
		CloudInstancesResult GetAllCloudInstances(AwsCredentials credentials);

		/// <summary>
		/// Targets the instance by virtual machine id and records the acting username.
		/// </summary>
		[OperationContract(Name = "ExecuteManagementAction")]
		[NetDataContractFormat]
		[FaultContract(typeof(CoreFaultContract))]
		[FaultContract(typeof(VirtualizationFaultContract))]
		ManagementActionResult ExecuteManagementAction(CloudInstanceManagementAction action, int virtualMachineId, string username);

		/// <summary>
		/// Same action as above, but the target is passed as a CloudInstance object instead of an
		/// id.
		/// </summary>
		[OperationContract(Name = "ExecuteManagementActionForInstance")]
		[NetDataContractFormat]
		[FaultContract(typeof(CoreFaultContract))]
		[FaultContract(typeof(VirtualizationFaultContract))]
		ManagementActionResult ExecuteManagementActionForInstance(CloudInstanceManagementAction action, CloudInstance instance, string username);

        /// <summary>
        /// The only operation that returns a CloudAccount rather than instance data.
        /// </summary>
        [OperationContract(Name = "GetCloudAccount")]
        [NetDataContractFormat]
        [FaultContract(typeof (CoreFaultContract))]
        [FaultContract(typeof (VirtualizationFaultContract))]
	    CloudAccount GetCloudAccount(int cloudAccountId);
	}
}
