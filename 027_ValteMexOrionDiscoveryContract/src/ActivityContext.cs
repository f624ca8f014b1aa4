using ValteMex.Common.Security;
using ValteMex.Orion.Discovery.Contract.Interfaces;
using System;
using System.Collections.Concurrent;

namespace ValteMex.Orion.Discovery.Contract
{
    /// <summary>
    /// The context which is passed to discovery activities. Gives them some basic info and features like access to application configuration manager or activity progress watcher.
    /// </summary>
    public class ActivityContext
    {
        /// <summary>
        /// Flag indicating the overall mode in which the discovery runs 
        /// <see cref="DiscoveryProcessFlags"/>
        /// </summary>
        public DiscoveryProcessFlags DiscoveryFlags { get; private set; }

        /// <summary>
        /// Manager (wrapper) for access application configuration (string configuration as well as access to resources)
        /// <see cref="IConfigurationManager"/>
        /// </summary>
        public IConfigurationManager ConfigurationManager { get; private set; }

        /// <summary>
        /// Deprecated, do not use!
        /// </summary>
        public ICredentialManager CredentialManager { get; private set; }

        /// <summary>
        /// <see cref="INewEndPointsStorage"/>
        /// </summary>
        public INewEndPointsStorage NewEndPoints { get; private set; }

        /// <summary>
        /// <see cref="IActivityWatcher"/>
        /// </summary>
        public IActivityWatcher ActivityWatcher { get; private set; }

        /// <summary>
        /// All five dependencies are required, and a null reference throws ArgumentNullException.
        /// The properties are assigned only here.
        /// </summary>
        public ActivityContext(
            IConfigurationManager configurationManager,
            ICredentialManager credentialManager,
            DiscoveryProcessFlags flags,
            INewEndPointsStorage newPointsStorage,
            IActivityWatcher activityWatcher)
        {
            if (configurationManager == null) throw new ArgumentNullException("configurationManager");
            
            if (credentialManager == null) throw new ArgumentNullException("credentialManager");

            if (flags == null) throw new ArgumentNullException("flags");

            if (newPointsStorage == null) throw new ArgumentNullException("newPointsStorage");

            if (activityWatcher == null) throw new ArgumentNullException("activityWatcher");

            this.ConfigurationManager = configurationManager;
            // This must be non-null even though the property is marked deprecated, so callers have
            // to supply an instance.
            this.CredentialManager = credentialManager;
            this.DiscoveryFlags = flags;
            this.NewEndPoints = newPointsStorage;
            // Activity.Invoke adds and removes each running activity through this watcher, keyed
            // by endpoint ID and activity type name.
            this.ActivityWatcher = activityWatcher;
        }
    }
}
