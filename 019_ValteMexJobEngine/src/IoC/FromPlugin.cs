/*
 * Turns a plugin description into a Windsor installer by resolving the plugin's assembly and
 * returning FromAssembly.Instance for it. The resolver searches the application base directory,
 * then the optional AssemblyResolvePath, then RootPath. It throws AssemblyNotResolvedException
 * when the assembly cannot be found.
 */
using System;
using System.Reflection;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Castle.Windsor.Installer;
using ValteMex.AssemblyResolver;

namespace ValteMex.JobEngine.IoC
{
	public static class FromPlugin
	{
		public static IWindsorInstaller Instance(PluginInfo pluggableExtension)
		{
			if (pluggableExtension == null) throw new ArgumentNullException("pluggableExtension");

			// AssemblyResolvePath is included only when it is not null or empty, and it sits
			// between the base directory and RootPath.
			string [] paths = string.IsNullOrEmpty(pluggableExtension.AssemblyResolvePath)
				? new [] {
					AppDomain.CurrentDomain.BaseDirectory,
					pluggableExtension.RootPath
				}
				: new [] {
					AppDomain.CurrentDomain.BaseDirectory,
					pluggableExtension.AssemblyResolvePath,
					pluggableExtension.RootPath
				};

			var assemblyResolver =  new ValteMexAssemblyResolver(paths);
            
			Assembly ass = assemblyResolver.Resolve(pluggableExtension.AssemblyName);
            
			if (ass == null)
				throw new AssemblyNotResolvedException("Could not resolve assembly "
					+ pluggableExtension.AssemblyName
				);
			
			return FromAssembly.Instance(ass);
		}
	}
}
