/*
 * Entry point: tags the log context with version data, configures logging and runs the service
 * with the shared container.
 */
using System;
using ValteMex.JobEngine.ServiceProcess;
using log4net;
using ValteMex.Logging;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using ValteMex.JobEngine.Data;
using System.Reflection;
using System.Runtime.InteropServices;
using System.ServiceProcess;

namespace ValteMex.JobEngineService.v2
{
	static class Program
	{
		private static void Main(string[] args)
		{
			var ver = Assembly.GetExecutingAssembly().GetName().Version;
			GlobalContext.Properties["asmVer"] = ver.ToString();
			GlobalContext.Properties["asmShortVer"] =
				string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}_{1}", ver.Major, ver.Minor);
			GlobalContext.Properties["runtimeVer"] = Assembly.GetEntryAssembly().ImageRuntimeVersion;

			Log.Configure("");
			
			// The service runs under the name QuadaVia, using the container built by IoC.
			ValteMexService.Run("QuadaVia", IoC.Container, args);
		}

	}
}
