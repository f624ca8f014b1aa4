/*
 * Contract for reporting cloud instance creation, deletion and modification, each call keyed by
 * both a virtual machine id and an instance id.
 */
using System.Collections.Generic;

namespace ValteMex.VIM.Common.Notification
{
	public interface ICloudInstanceIndicationReporter
	{
		void ReportCloudInstanceCreated(int virtualMachineId, string instanceId,
		                                IDictionary<string, object> currentProperties);

		void ReportCloudInstanceDeleted(int virtualMachineId, string instanceId);

		/// <summary>
		/// Whole-set overload that takes the current and previous property dictionaries.
		/// </summary>
		void ReportCloudInstanceModified(int virtualMachineId, string instanceId,
		                                 IDictionary<string, object> currentProperties,
		                                 IDictionary<string, object> oldProperties);

		/// <summary>
		/// Single-property overload that takes one property name with its new and old values.
		/// </summary>
		void ReportCloudInstanceModified(int virtualMachineId, string instanceId, string propertyName,
		                                 object currentPropertyValue, object oldPropertyValue);
	}
}
