using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.Xml.Schema;
using ValteMex.Logging;

namespace ValteMex.VIM.Common.Helpers
{
	/// <summary>
	/// Helper methods for operation with WCF.
	/// </summary>
	public static class WCFHelper
	{
		private static readonly Log Log = new Log();

		/// <summary>
		/// Create a Binding out of a IBindingConfigurationElement.
		/// </summary>
		/// <param name="configurationElement">IBindingConfigurationElement</param>
		/// <returns>Binding</returns>
		private static Binding GetBinding(IBindingConfigurationElement configurationElement)
		{
			// Returns an empty binding of the type that matches the element. Its settings are
			// copied onto it later by ApplyConfiguration.
			if (configurationElement is CustomBindingElement)
				return new CustomBinding();
			else if (configurationElement is BasicHttpBindingElement)
				return new BasicHttpBinding();
			else if (configurationElement is NetMsmqBindingElement)
				return new NetMsmqBinding();
			else if (configurationElement is NetNamedPipeBindingElement)
				return new NetNamedPipeBinding();
			else if (configurationElement is NetPeerTcpBindingElement)
				return new NetPeerTcpBinding();
			else if (configurationElement is NetTcpBindingElement)
				return new NetTcpBinding();
			else if (configurationElement is WSDualHttpBindingElement)
				return new WSDualHttpBinding();
			else if (configurationElement is WSHttpBindingElement)
				return new WSHttpBinding();
			else if (configurationElement is WSFederationHttpBindingElement)
				return new WSFederationHttpBinding();

			// Any element type not tested above yields null, and the caller hands that back as no
			// binding.
			return null;
		}

		/// <summary>
		/// Load WCF binding from configuration.
		/// </summary>
		/// <param name="config">App configuration with binding configurations.</param>
		/// <param name="bindingName">Binding name.</param>
		/// <returns>Binding instance.</returns>
		public static Binding GetBindingFromConfiguration(System.Configuration.Configuration config, string bindingName)
		{
			if (config == null)
			{
				Log.Error("Can't load binding. Parameter 'config' is null.");
				return null;
			}

			if (string.IsNullOrEmpty(bindingName))
			{
				Log.Error("Can't load binding. Parameter 'bindingName' is null or empty.");
				return null;
			}

			// Find binding configuration.
			IBindingConfigurationElement bindingConfig = null;
			// Every failure in this block, including a name that is not found, is logged and
			// returned as null.
			try
			{
				ServiceModelSectionGroup serviceModel = ServiceModelSectionGroup.GetSectionGroup(config);

				if (serviceModel != null)
				{
					// First throws InvalidOperationException when no collection holds the name,
					// and the catch turns that into null. Names are compared case-sensitively, and
					// if several binding types define the same name, the first collection wins.
					var bindingCollection = serviceModel.Bindings.BindingCollections.First(bc => bc.ConfiguredBindings.Any(b => b.Name == bindingName));
					bindingConfig = bindingCollection.ConfiguredBindings.First(b => b.Name == bindingName);
				}

				// bindingConfig is still null here when the section group is absent.
				if (bindingConfig == null)
				{
					Log.ErrorFormat("Can't load binding with name '{0}'. 'bindingConfig' is null.", bindingName);
					return null;
				}

				// Apply configuration.
				Binding binding = GetBinding(bindingConfig);
				if (binding != null)
					bindingConfig.ApplyConfiguration(binding);

				return binding;
			}
			catch (Exception ex)
			{
				Log.Error("Can't load binding with name '" + bindingName + "'.", ex);
				return null;
			}
		}

		/// <summary>
		/// Open configurations from dlls directory and load WCF binding.
		/// </summary>
		/// <param name="dllPath">Path to dll e.g. System.Configuration.dll. Include the library name with its extension please.</param>
		/// <param name="bindingName">Binding name.</param>
		/// <returns>Binding instance.</returns>
		public static Binding GetBindingFromDllConfig(string dllPath, string bindingName)
		{
			// OpenExeConfiguration appends ".config" to the path, so "Foo.dll" opens
			// "Foo.dll.config". Errors thrown here are not caught.
			var config = ConfigurationManager.OpenExeConfiguration(dllPath);
			return GetBindingFromConfiguration(config, bindingName);
		}

		/// <summary>
		/// Return service endpoint configuration of just first service endpoint.
		/// </summary>
		/// <param name="appConfig">Application configuration with services endpoints</param>
		/// <param name="serviceName">Name of the service</param>
		/// <returns>Service endpoint configuration</returns>
		public static ServiceEndpointElement GetEndpointConfigurationFromConfig(System.Configuration.Configuration appConfig, string serviceName)
		{
			if (string.IsNullOrEmpty(serviceName))
			{
				throw new ArgumentException("serviceName");
			}

			ServiceModelSectionGroup serviceModel = ServiceModelSectionGroup.GetSectionGroup(appConfig);

			if (serviceModel == null)
			{
				return null;
			}

			ServiceElementCollection services = serviceModel.Services.Services;

			// Returns the first endpoint of the first matching service that has any endpoints. A
			// match with no endpoints is passed over.
			foreach (ServiceElement serviceElement in services)
			{
				if (serviceElement.Name == serviceName && serviceElement.Endpoints.Count > 0)
				{
					return serviceElement.Endpoints[0];
				}
			}
			return null;
		}

		/// <summary>
		/// Return service endpoint configuration of just first service endpoint.
		/// </summary>
		/// <param name="dllPath">Path to dll e.g. System.Configuration.dll. Include the library name with its extension please.</param>
		/// <param name="serviceName">Name of the service.</param>
		/// <returns>Service endpoint configuration.</returns>
		public static ServiceEndpointElement GetEndpointConfigurationFromDllConfig(string dllPath, string serviceName)
		{
			var config = ConfigurationManager.OpenExeConfiguration(dllPath);
			return GetEndpointConfigurationFromConfig(config, serviceName);
		}
	}
}
