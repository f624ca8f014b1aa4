using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ValteMex.JobEngine.Configuration;
using ValteMex.JobEngine.ServiceProcess;
using ValteMex.JobEngine.WorkerProcess;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// Resolves the job engine assembly from a given path inside the domain that created it.
    /// </summary>
    public class AssemblyResolver : MarshalByRefObject, IDisposable 
    {
        private string jobEngineAssemblyPath;
        private readonly List<string> resolvePaths = new List<string>();

        public AssemblyResolver()
        {
            AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
        }

        /// <summary>
        /// Created in a worker domain, so the engine's settings there are read for the service's
        /// operation mode.
        /// </summary>
        public AssemblyResolver(int operationMode)
            : this()
        {
            JobEngineSettings.ServiceOperationMode = (ServiceOperationMode)operationMode;
        }

        // Return null to force lease on remote instance to never expire.
        public override object InitializeLifetimeService()
        {
            return null;
        }
        
        /// <summary>
        /// Load ValteMex.JobEngine assembly from specified path.
        /// </summary>
        private Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            var name = new AssemblyName(args.Name);
            // Only the job engine assembly is handled; returning null leaves other names to other
            // resolvers.
            if (name.Name.Equals("ValteMex.JobEngine"))
            {
                return Assembly.LoadFrom(jobEngineAssemblyPath);
            }
            foreach (string path in resolvePaths)
            {
                string file = Path.Combine(path, name.Name + ".dll");
                if (File.Exists(file))
                {
                    return Assembly.LoadFrom(file);
                }
            }
            return null;
        }

        public void SanitizeAppDomain()
        {
            AppDomainAssemblySanitizer.SanitizeAppDomain();
        }

        /// <summary>
        /// Assemblies not found otherwise are looked for in this folder too.
        /// </summary>
        public void AddResolvePath(string path)
        {
            resolvePaths.Add(path);
        }

        /// <summary>
        /// Must be set before a resolve happens.
        /// </summary>
        public void SetJobEngineAssemblyPath(string jobEngineAssemblyPath)
        {
            this.jobEngineAssemblyPath = jobEngineAssemblyPath;
        }

        /// <summary>
        /// Detaches the handler from the current domain.
        /// </summary>
        public void Dispose()
        {
            AppDomain.CurrentDomain.AssemblyResolve -= OnAssemblyResolve;
        }
    }
}
