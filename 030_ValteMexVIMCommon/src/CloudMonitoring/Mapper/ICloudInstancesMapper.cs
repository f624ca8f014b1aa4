using System.Collections.Generic;
using ValteMex.VIM.Common.Models.CloudMonitoring;

namespace ValteMex.VIM.Common.CloudMonitoring.Mapper
{
	/// <summary>
	/// A cloud instances mapper interface
	/// </summary>
	public interface ICloudInstancesMapper
	{
		/// <summary>
		/// Maps aws cloud instance to cloud instance
		/// </summary>
		/// <param name="awsCloudInstance">Aws cloud instance to map</param>
		/// <returns>Cloud instance mapped</returns>
		CloudInstance Map(AwsCloudInstance awsCloudInstance);

		/// <summary>
		/// Maps aws cloud instances to cloud instances
		/// </summary>
		/// <param name="awsCloudInstances">Aws cloud instances to map</param>
		/// <returns>Cloud instances mapped</returns>
		IEnumerable<CloudInstance> Map(IEnumerable<AwsCloudInstance> awsCloudInstances);
	}
}
