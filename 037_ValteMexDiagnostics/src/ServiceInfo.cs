using System.Collections.Generic;
using System.Management;

namespace ValteMex.Diagnostics
{
	/// <summary>
	/// Name-to-value lookup holding details of one service.
	/// </summary>
	class ServiceInfo : Dictionary<string, string>
    {
	    public ServiceInfo() { }
	}
}
