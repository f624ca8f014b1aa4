using System;
using System.Reflection;

namespace ValteMex.JobEngine
{
    /// <summary>
    /// Resolves the job engine assembly from a given path inside the domain that created it.
    /// </summary>
    public class AssemblyResolver : MarshalByRefObject, IDisposable 
    {
        private string jobEngineAssemblyPath;

        public AssemblyResolver()
        {
            AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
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
            return null;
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
