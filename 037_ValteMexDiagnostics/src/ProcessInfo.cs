using System.Collections.Generic;
using System.Management;

namespace ValteMex.Diagnostics
{
	/// <summary>
	/// Name-to-value lookup holding details of one process.
	/// </summary>
	class ProcessInfo : Dictionary<string, string>
	{
		public ProcessInfo() { }
	}
}
