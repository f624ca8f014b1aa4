/*
 * Carries the result of account automonitoring as a data contract list of AWS cloud instances
 * found during polling.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using ValteMex.VIM.Common.Models.CloudMonitoring;

using ValteMex.Orion.Pollers.Framework;

namespace ValteMex.VIM.Pollers.CloudAWS.Results
{
	[Serializable]
	[DataContract(Name = "AutomonitoringPollerResult", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
	public class AccountAutomonitoringPollerResult : PollerResultBase
	{
		public AccountAutomonitoringPollerResult()
		{
			// The list is created here, so a new instance starts with an empty list rather than
			// null.
			CloudInstances = new List<AwsCloudInstance>();
		}

		[DataMember]
		public List<AwsCloudInstance> CloudInstances { get; set; }
	}
}
