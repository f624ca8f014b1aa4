using System.ServiceProcess;

namespace ValteMex.ConfigurationWizard.Plugin.Common
{
	/// <summary>
	/// A class to store windows service information by Port #
	/// </summary>
	class TypeServicePort
	{
		public int Port;

		public string ServiceName;

		public int Enabled;

		public int System;
	}
}
