/*
 * Single-method contract yielding throttle job descriptions as an enumerable.
 */
using System.Collections.Generic;

using ValteMex.JobEngine.Serialization;

namespace ValteMex.JobEngine.Throttling
{
	public interface IThrottleJobDescriptionDAL
	{
		IEnumerable<ThrottleJobDescription> GetThrottleJobDescriptions();
	}
}
