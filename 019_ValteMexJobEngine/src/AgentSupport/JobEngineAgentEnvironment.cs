/*
 * Supplies the job engine environment for the in-process agent plugin. Both constructors pass only
 * the DataDirectory entry to the base class, with null as the first argument. The parameterless
 * one reads the application's appSettings. The operation mode is fixed to AgentPlugin, the app
 * folder is agent-specific, and the package type is Undefined.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;

using ValteMex.JobEngine.ServiceProcess;

namespace ValteMex.JobEngine.AgentSupport
{
    /// <summary>
    /// Used for InProc Job Engine Environment Helper
    /// </summary>
    public class JobEngineAgentEnvironment : JobEngineEnvironmentBase, IJobEngineEnvironment, IDisposable
    {
        public JobEngineAgentEnvironment()
            : this(ConfigurationManager.AppSettings)
        {
        }

        /// <summary>
        /// A missing DataDirectory key yields null from the collection, and that null is what the
        /// base receives.
        /// </summary>
        public JobEngineAgentEnvironment(NameValueCollection appSettings)
            : base(null, appSettings["DataDirectory"])
        {
        }

        /// <summary>
        /// Gets the service operation mode.
        /// </summary>
        /// <value>
        /// The operation mode.
        /// </value>
        public ServiceOperationMode OperationMode
        {
            get { return ServiceOperationMode.AgentPlugin; }
        }

        #region Initializations overrides

        protected override string AppFolderName
        {
            get { return @"ValteMex\JobEngine.v2.agent"; }
        }

        #endregion
        
        public PackageType GetPackageType()
        {
            return PackageType.Undefined;
        }
    }
}
