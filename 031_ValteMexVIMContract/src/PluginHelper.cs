/*
 * Finds plug-in assemblies under the parent of this assembly's folder. For each concrete type of
 * the requested kind, it creates a separate AppDomain rooted at the plug-in's folder, instantiates
 * the type there and wraps it in a VimVmwareModuleExtensionWrapper keyed by module name.
 * GetConfigurationFile picks each domain's config file, and RegisterAssemblyResolver installs a
 * resolver inside each new domain. The static constructor attaches Resolver to the current domain
 * before any of this runs.
 */
using ValteMex.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting;
using System.Linq;
using System.Security.Policy;

namespace ValteMex.VIM.Contract
{
    internal static class PluginHelper
    {
        private static readonly Log log = new Log();

        static PluginHelper()
        {
            // Runs once before the first use of this class, so the Assembly.LoadFrom calls in
            // LoadPlugins already have the fallback resolver for dependencies in the current
            // domain.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(Resolver.AssemblyResolve);
        }

        /// <summary>
        /// Defaults to the assembly path plus ".config", e.g. C:\Ext\FooJobExtension.dll.config. A
        /// given name is tried as a path, then by file name in the assembly's folder, then searched
        /// recursively under that folder's parent, taking the first hit. Any error is logged and
        /// the default is kept, and the default is returned whether or not that file exists.
        /// </summary>
        private static string GetConfigurationFile(string assemblyName, string directoryName, string configFileName)
        {
            var result = assemblyName + ".config";
            if (!string.IsNullOrEmpty(configFileName))
            {
                try
                {
                    var defaultFile = new FileInfo(configFileName);
                    if (defaultFile.Exists)
                        result = defaultFile.FullName;
                    else
                    {
                        defaultFile = new FileInfo(Path.Combine(directoryName, defaultFile.Name));
                        if (defaultFile.Exists)
                            result = defaultFile.FullName;
                        else
                        {
                            var dirInfo = new DirectoryInfo(directoryName);
                            var files = dirInfo.Parent.GetFiles(configFileName, SearchOption.AllDirectories);
                            if (files != null && files.Length != 0)
                                result = files[0].FullName;
                        }
                    }
                }
                catch (Exception ex)
                {
                    log.ErrorFormat(string.Format("Can't find configuration file '{0}'", configFileName), ex);
                }
            }

            return result;
        }

        /// <summary>
        /// Gives the plug-in its own domain, named "domain-" plus the type's full name, whose base
        /// and private bin path are the plug-in's folder, and copies the current domain's evidence
        /// into it.
        /// </summary>
        public static AppDomain CreateDomain(Type type, string assemblyName, string configFileName)
        {
            var directoryName = Path.GetDirectoryName(assemblyName);
            var configuration = GetConfigurationFile(assemblyName, directoryName, configFileName);

            var setup = new AppDomainSetup();
            setup.ApplicationName = type.FullName;
            setup.ApplicationBase = directoryName;
            setup.PrivateBinPath = directoryName;
            if (!string.IsNullOrEmpty(configuration))
                setup.ConfigurationFile = configuration;

            var domainName = string.Format("domain-{0}", type.FullName);

            var evidence = new Evidence(AppDomain.CurrentDomain.Evidence);
            var appDomain = AppDomain.CreateDomain(domainName, evidence, setup);
            RegisterAssemblyResolver(appDomain);

            return appDomain;
        }

        private static void RegisterAssemblyResolver(AppDomain appDomain)
        {
            var sharedAssemblyResolverType = typeof(ValteMex.AssemblyResolver.ValteMexAssemblyResolver);
            // Loads the resolver's assembly into the new domain from the same file this domain
            // loaded it from, and creates the resolver there.
            var assemblyResolver =
                (ValteMex.AssemblyResolver.ValteMexAssemblyResolver)
                appDomain.CreateInstanceFromAndUnwrap(
                    sharedAssemblyResolverType.Assembly.CodeBase,
                    sharedAssemblyResolverType.FullName);

            assemblyResolver.AttachToOwnApplicationDomain();
        }

        /// <summary>
        /// Find assemblies matching the search pattern in all folders under the parent of the current assembly's directory.
        /// </summary>
        /// <returns>List of dll file names</returns>
        public static List<string> GetAssemblyNames(string searchPattern)
        {
            // get current location
            List<string> assemblyNames;

            try
            {
                // CodeBase is a file URI and LocalPath turns it into a path. Searching from the
                // parent folder also covers sibling folders: with this assembly in C:\App\Bin,
                // C:\App and every folder below it are searched. Any error yields an empty list,
                // so no plug-ins load.
                var uri = new Uri((Assembly.GetExecutingAssembly().GetName().CodeBase));
                var dir1 = new DirectoryInfo(Path.GetDirectoryName(uri.LocalPath));
                assemblyNames = dir1.Parent.GetFiles(searchPattern, SearchOption.AllDirectories).Select(f => f.FullName).ToList();
            }
            catch (Exception ex)
            {
                log.Error("Error during loading extension assemblies.", ex);
                assemblyNames = new List<string>();
            }

            return assemblyNames;
        }


        /// <summary>
        /// Instantiates each concrete type assignable to T from every matching file in its own
        /// domain and wraps it. When two types share a module name, the first found is kept and the
        /// later one is logged. The wrapper implements the module, polling and result-processor
        /// interfaces, so the (T)(object) cast succeeds when T is any of them.
        /// </summary>
        public static Dictionary<string, T> LoadPlugins<T>(string searchPattern) where T : IVimVmwareModuleExtension
        {
            log.DebugFormat("Loading plugins for type {0}", typeof(T).FullName);

            var extensionObjects = new Dictionary<string, T>();
            var extAssemblyNames = GetAssemblyNames(searchPattern);

            foreach (var name in extAssemblyNames)
            {
                // Any failure, such as a type that cannot be loaded, abandons the rest of this
                // file's types, while plug-ins already added from the file stay in the result.
                try
                {
                    // load assembly
                    Assembly assembly = Assembly.LoadFrom(name);

                    // get types that are compatible with specified type T (T can be interface or base class)
                    var types = assembly.GetTypes();
                    foreach (var type in types)
                    {
                        // Declared inside the type loop, so it is null for every type and each
                        // matching type gets its own domain.
                        AppDomain appDomain2 = null;
                        if (typeof(T).IsAssignableFrom(type) && !type.IsAbstract)
                        {
                            log.DebugFormat("Found type {0}...", type.FullName);

                            if (appDomain2 == null)
                            {
                                // The first ExtensionSettingsAttribute, inherited ones included,
                                // names the config file; without one, the assembly's default
                                // config is used.
                                var configurationFile = type.GetCustomAttributes(typeof(ExtensionSettingsAttribute), true);
                                string configFileName = null;

                                if (configurationFile != null && configurationFile.Length > 0)
                                    configFileName = ((ExtensionSettingsAttribute) configurationFile[0]).ConfigurationFile;

                                appDomain2 = CreateDomain(type, name, configFileName);

                                if (appDomain2 != null)
                                    log.DebugFormat("New app domain created for type {0}. AppDomainName = {1}; AppDomainConfigFile = {2}",
                                                    type.FullName,
                                                    appDomain2.FriendlyName,
                                                    appDomain2.SetupInformation.ConfigurationFile);
                            }

                            // create instance for a type
                            var inst = appDomain2.CreateInstanceFrom(name, type.FullName);
                            // For types derived from this library's MarshalByRefObject base
                            // classes, this is a proxy, so calls on it run in the plug-in's
                            // domain.
                            var obj = inst.Unwrap();
                            if (obj != null && obj is T)
                            {
                                // add new instance to dictionary only if module isn't loaded already
                                T o = (T) obj;
                                var proxy = new VimVmwareModuleExtensionWrapper(o);
                                if (!extensionObjects.ContainsKey(proxy.ModuleName))
                                    extensionObjects.Add(proxy.ModuleName, (T) (object) proxy);
                                else
                                    log.ErrorFormat("Result processor object for module '{0}' is already loaded.", o.ModuleName);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    log.Error("Error during loading extension assemblies.", ex);
                }
            }

            return extensionObjects;
        }
    }
}
