/*
 * Contract for reporting cloud volume create, delete and modify events. Each event is identified
 * by an id, a disk identifier and a source class name, and modification also takes current and
 * previous property dictionaries.
 */
using System.Collections.Generic;

namespace ValteMex.VIM.Common.Notification
{
	public interface ICloudVolumeIndicationReporter
	{
		void ReportCloudVolumeCreate(int id, string diskIdentifier, string sourceClassName, IDictionary<string, object> currentProperties);

		void ReportCloudVolumeDelete(int id, string diskIdentifier, string sourceClassName);

		void ReportCloudVolumeModified(int id, string diskIdentifier, string sourceClassName, IDictionary<string, object> currentProperties,
									   IDictionary<string, object> oldProperties);
	}
}
