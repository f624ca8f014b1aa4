using ValteMex.Orion.Discovery.Contract.Features;
using ValteMex.Orion.Discovery.Contract.Protocols;
using ValteMex.Orion.Discovery.Contract.Enums;
using ValteMex.Orion.Discovery.Contract.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace ValteMex.Orion.Discovery.Contract
{
    /// <summary>
    /// Endpoint data is held in named property slots. The Get, Add and OrAdd members lock SyncRoot,
    /// and the Get members return copies, so callers can enumerate results while other threads add
    /// items.
    /// </summary>
    public class DiscoveredEndpointSafe : DiscoveredElement
    {
        /// <summary>
        /// name must be neither null nor empty. It becomes Name but is not used by EndpointID.
        /// </summary>
        public DiscoveredEndpointSafe(string name) : base("DiscoveredEndpoint")
        {
            if (name == null)
                throw new ArgumentNullException("name");

            if (name.Length == 0)
                throw new ArgumentException("name is empty", "name");

            InternalProperties.Add("Hostname", new DiscoveredPropertyCollectionOfT<DiscoveredFQDN>("hostname"));
            InternalProperties.Add("FQDNs", new DiscoveredPropertyCollectionOfT<DiscoveredFQDN>("fqdns"));
            InternalProperties.Add("DynamicIP", new DiscoveredPropertyOfT<bool>("dynamicIp"));
            InternalProperties.Add("IPAddress", new DiscoveredPropertyOfT<IPAddress>("ipAddress"));
            InternalProperties.Add("AgentAddress", new DiscoveredPropertyOfT<string>("agentAddress"));
            InternalProperties.Add("LastReached", new DiscoveredPropertyOfT<DateTime>("lastReached"));
            InternalProperties.Add("LastCredentialUsed", new DiscoveredPropertyOfT<NetworkCredential>("lastCredentialUsed"));
            InternalProperties.Add("Name", new DiscoveredPropertyOfT<string>("name"));
            InternalProperties.Add("DiscoveryStatus", new DiscoveredPropertyOfT<DiscoveryOutcome>("discoveryStatus"));
            InternalProperties.Add("InventoryPhaseTime", new DiscoveredPropertyOfT<TimeSpan>("inventoryPhaseTime"));
            InternalProperties.Add("HopLeftCount", new DiscoveredPropertyOfT<int>("hopLeftCount"));
            InternalProperties.Add("ForceNextIteration", new DiscoveredPropertyOfT<bool>("ForceNextIteration"));
            // Features, protocols and activity results are given empty lists when the endpoint is
            // created.
            InternalProperties.Add("Features", new DiscoveredPropertyCollectionOfT<DiscoveredFeatureBase>("features") { Value = new List<DiscoveredFeatureBase>() });
            InternalProperties.Add("Protocols", new DiscoveredPropertyCollectionOfT<DiscoveredProtocolContextBase>("protocols") { Value = new List<DiscoveredProtocolContextBase>() });
            InternalProperties.Add("ActivityResults", new DiscoveredPropertyOfT<ActivityResultBase>("activityResults") { Value = new List<ActivityResultBase>() });

            Name = name;
            // Set only after all slots are registered, because Name and FQDNsItems write into
            // those slots.
            FQDNsItems = new List<DiscoveredFQDN>();
        }

        private readonly object syncRoot = new object();

        /// <summary>
        /// Sync root</summary>
        /// <remarks>
        /// Adding or accessing properties from multiple thread puts EnumerationException 
        /// since Property lives in collection which doesn't support Enumeration 
        /// semantics. </remarks>
        public object SyncRoot
        {
            get { return syncRoot; }
        }

        /// <summary>
        /// Gets or sets number of hop remaining to endpoint
        /// </summary>
        public int HopLeftCount
        {
            // DiscoveredEndpointRange sets this on every endpoint it yields.
            get { return (int) this["HopLeftCount"]; }
            set { this["HopLeftCount"] = value; }

        }

        /// <summary>
        /// Gets or sets flag which forces to create another iteration of endpoint
        /// </summary>
        public bool ForceNextIteration
        {
            get { return (bool)this["ForceNextIteration"]; }
            set { this["ForceNextIteration"] = value; }
        }

        /// <summary>
        ///     Contains DNS name, if available. Hostname *can* look like FQDN, but it MUST NOT have subdomains in it,
        ///     so it can't be names like myhost.xx.company.com, but it CAN be myhost. Use DiscoveredFQDN for such
        ///     kind of names.
        ///     It is up to the creator of discovered endpoint to determine if it looks like FQDN (has dots in it),
        ///     or it should be set to it's strict meaning - name of the endpoint, like 'HOSTNAME' environment variable.
        /// </summary>
        public string Hostname
        {
            get { return (string) this["Hostname"]; }
            set { this["Hostname"] = value; }
        }

        /// <summary>
        /// Time endpoint was inventoried
        /// </summary>
        public TimeSpan InventoryPhaseTime
        {
            get { return (TimeSpan) this["inventoryPhaseTime"]; }
            set { this["inventoryPhaseTime"] = value; }
        }

        public string Name
        {
            get
            {
                return (string)InternalProperties["Name"].Value;
            }
            set
            {
                InternalProperties["Name"].Value = value;
            }
        }
       
        /// <summary>
        /// Changing this after Activity.Invoke has registered the endpoint changes EndpointID, but
        /// not the ID that Invoke already captured.
        /// </summary>
        public IPAddress IPAddress
        {
            get
            {
                return (IPAddress)InternalProperties["IPAddress"].Value;
            }
            set
            {
                InternalProperties["IPAddress"].Value = value;
            }
        }

        public string AgentAddress
        {
            get { return (string) InternalProperties["AgentAddress"].Value; }
            set { InternalProperties["AgentAddress"].Value = value; }
        }

        public bool DynamicIP
        {
            get
            {
                return (bool)InternalProperties["DynamicIP"].Value;
            }
            set
            {
                InternalProperties["DynamicIP"].Value = value;
            }
        }

        /// <summary>
        /// True for any non-empty AgentAddress. The address format is not checked.
        /// </summary>
        public bool IsAgent
        {
            get { return !string.IsNullOrEmpty(this.AgentAddress); }
        }

        protected List<DiscoveredFQDN> FQDNsItems
        {
            get
            {
                return (List<DiscoveredFQDN>) InternalProperties["FQDNs"].Value;
            }
            set
            {
                InternalProperties["FQDNs"].Value = value;
            }
        }

        /// <summary>
        /// The copy is taken under the lock, so callers may enumerate it while other threads call
        /// AddFQDNs.
        /// </summary>
        public IEnumerable<DiscoveredFQDN> GetFQDNs()
        {
            lock (syncRoot)
                return FQDNsItems.ToList();
        }


        /// <summary>
        /// Adds a single entry. Null is rejected.
        /// </summary>
        public void AddFQDNs(DiscoveredFQDN fqdns)
        {
            if (fqdns == null)
                throw new ArgumentNullException("fqdns");

            lock (syncRoot)
                FQDNsItems.Add(fqdns);
        }

        /// <summary>
        ///     Gets time the endpoint was probed successfully.
        /// </summary>
        public DateTime LastReached
        {
            get { return (DateTime) InternalProperties["LastReached"].Value; }
            set { InternalProperties["LastReached"].Value = value; }
        }

        /// <summary>
        ///     Gets credential which was used to successfully probe for the endpoint.
        /// </summary>
        public NetworkCredential LastCredentialUsed
        {
            get { return (NetworkCredential) InternalProperties["LastCredentialUsed"].Value; }
            set { InternalProperties["LastCredentialUsed"].Value = value; }
        }

        public override string ElementName
        {
            get { return "endpoint"; }
        }

        /// <summary>
        /// Gets discovery status of given endpoint
        /// </summary>
        public DiscoveryOutcome DiscoveryStatus
        {
            get { return (DiscoveryOutcome) InternalProperties["DiscoveryStatus"].Value; }
            set { InternalProperties["DiscoveryStatus"].Value = value; }
        }

        /// <summary>
        /// Gets or sets list of activity results
        /// </summary>
        protected IList<ActivityResultBase> ActivityResultsItems
        {
            get { return (List<ActivityResultBase>)InternalProperties["activityResults"].Value; }
            set { InternalProperties["activityResults"].Value = value; }
        }

        /// <summary>
        /// Gets or sets list of discovered features
        /// </summary>
        protected IList<DiscoveredFeatureBase> FeaturesItems
        {
            get { return (List<DiscoveredFeatureBase>)InternalProperties["features"].Value; }
            set { InternalProperties["features"].Value = value; }
        }

        /// <summary>
        /// Gets or sets list of discovered protocols
        /// </summary>
        protected IList<DiscoveredProtocolContextBase> ProtocolsItems
        {
            get { return (List<DiscoveredProtocolContextBase>)InternalProperties["protocols"].Value; }
            set { InternalProperties["protocols"].Value = value; }
        }

        /// <summary>
        /// Gets list of all discovered features of specific type,
        /// </summary>
        /// <typeparam name="T">Type</typeparam>
        /// <returns>A list of all discovered features of specific type</returns>
        public IEnumerable<T> GetFeaturesOfType<T>() where T : DiscoveredFeatureBase
        {
            lock (syncRoot)
                return FeaturesItems.OfType<T>().ToList();
        }

        /// <summary>
        /// Returns the first match in insertion order, or null when there is none.
        /// </summary>
        public T GetFirstFeatureOfType<T>() where T : DiscoveredFeatureBase
        {
            lock (syncRoot)
                return FeaturesItems.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Gets list of probed features.
        /// </summary>
        /// <returns>A cloned list of probed features.</returns>
        public IEnumerable<DiscoveredFeatureBase> GetFeatures()
        {
            lock (syncRoot)
                return FeaturesItems.ToList();
        }

        /// <summary>
        /// The lookup and the add happen under one lock, so concurrent callers receive the same
        /// instance and getNew runs only when no match exists. getNew runs while the lock is held,
        /// which blocks every other locking member of this endpoint. If getNew returns null, the
        /// null is added and returned.
        /// </summary>
        public T GetFirstFeatureOfTypeOrAddNew<T>(Func<T> getNew) where T : DiscoveredFeatureBase
        {
            if (getNew == null)
                throw new ArgumentNullException("getNew");

            lock (syncRoot)
            {
                var result = FeaturesItems.OfType<T>().FirstOrDefault();
                if (result == null)
                {
                    result = getNew();
                    FeaturesItems.Add(result);
                }

                return result;
            }
        }

        public void AddFeature(DiscoveredFeatureBase feature)
        {
            lock (syncRoot)
                FeaturesItems.Add(feature);
        }


        /// <summary>
        /// Gets list of all discovered protocols of specific type,
        /// </summary>
        /// <typeparam name="T">Type</typeparam>
        /// <returns>A list of all discovered protocols of specific type</returns>
        public IEnumerable<T> GetProtocolsOfType<T>() where T : DiscoveredProtocolContextBase
        {
            lock (syncRoot)
                return ProtocolsItems.OfType<T>().ToList();
        }

        ///<summary>
        ///Gets list of probed protocols.
        ///</summary>
        public IEnumerable<DiscoveredProtocolContextBase> GetProtocols()
        {
            lock (syncRoot)
                return ProtocolsItems.ToList();
        }

        public T GetFirstProtocolOfType<T>() where T : DiscoveredProtocolContextBase
        {
            lock (syncRoot)
                return ProtocolsItems.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Same pattern as GetFirstFeatureOfTypeOrAddNew: lookup, creation and add all happen under
        /// one lock.
        /// </summary>
        public T GetFirstProtocolOfTypeOrAdd<T>(Func<T> addNew) where T : DiscoveredProtocolContextBase
        {
            if (addNew == null)
                throw new ArgumentNullException("addNew");

            lock (syncRoot)
            {
                var result = ProtocolsItems.OfType<T>().FirstOrDefault();
                if (result == null)
                {
                    result = addNew();
                    ProtocolsItems.Add(result);
                }

                return result;
            }
        }

        public void AddProtocol(DiscoveredProtocolContextBase protocol)
        {
            if (protocol == null)
				throw new ArgumentNullException("protocol");

            lock (syncRoot)
                ProtocolsItems.Add(protocol);
        }

        ///<summary>
        ///Adds item to activity result collection.
        ///</summary>
        public void AddActivityResult(ActivityResultBase result)
        {
            if (result == null)
                throw new ArgumentNullException("result");

            lock (syncRoot)
                ActivityResultsItems.Add(result);
        }

        /// <summary>
        ///     Returns a collection of select <paramref name="T"/> items
        /// </summary>
        public IEnumerable<T> GetActivityResultsOfType<T>() where T : ActivityResultBase
        {
            lock (syncRoot)
                return ActivityResultsItems.OfType<T>().ToList();
        }

        ///<summary>
        ///Returns activity results as an enumerable.
        ///</summary>
        public IEnumerable<ActivityResultBase> GetActivityResults()
        {
            lock (syncRoot)
                return ActivityResultsItems.ToList();

        }

        /// <summary>
        ///     Returns a first occurrence of <paramref name="T"/> type item or null if there's none
        /// </summary>
        public T GetFirstActivityResultOfType<T>() where T : ActivityResultBase
        {
            lock (syncRoot)
                return ActivityResultsItems.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        ///     Returns an item of specified type. If none exists, new instance is created using provided delegate.
        /// </summary>
        public T GetFirstActivityResultOfTypeOrAddNew<T>(Func<T> addNew) where T : ActivityResultBase
        {
            if (addNew == null)
                throw new ArgumentNullException("addNew");

            lock (syncRoot)
            {
                var item = ActivityResultsItems.OfType<T>().FirstOrDefault();

                if (item == null)
                {
                    item = addNew();
                    ActivityResultsItems.Add(item);
                }

                return item;
            }
        }

        /// <summary>
        ///     Returns a Node ID from the set of all instances of <see cref="INodeIdProvider"/>
        ///     retrieved from <see cref="Features"/> and <see cref="Protocols"/>.
        /// </summary>
        public int? GetNodeID()
        {
            lock (syncRoot)
            {
                var allItems = FeaturesItems
                    .OfType<INodeIdProvider>()
                    .Concat(ProtocolsItems.OfType<INodeIdProvider>());

                var entities = allItems.Where(item => item.HasNodeId);

                return entities.Any() ? entities.Max(item => item.NodeId) : (int?) null;
            }
        }

        /// <summary>
        ///     Returns true if endpoint has at least one discovered Protocol
        /// </summary>
        public bool IsAlive
        {
            // Activity.RecognizeLiveEndpoint uses the opposite test to decide whether a response
            // marks a new live node.
            get
            {
                lock (syncRoot)
                    return ProtocolsItems.Any();
            }
        }

        /// <summary>
        ///     Display friendly endpoint's information
        /// </summary>
        public string ToText()
        {
            string result = string.Empty;
            
            if (IPAddress != null)
                result += "IP: " + IPAddress.ToString() + " " ;

            if (!string.IsNullOrEmpty(Hostname))
                result += "Hostname:" + Hostname + " ";

            if (string.IsNullOrEmpty(result))
                result = ElementName;

            return result;
        }

        ///<summary>
        /// Returns Endpoint ID. It must be unique in the scope of the instance of the discovery engine.
        ///</summary>
        public string EndpointID
        {
            // The IP address takes precedence over the hostname, and any non-null hostname is used
            // as is. With neither set, the getter throws, which Activity.Invoke hits before doing
            // any work.
            get
            {
                if (IPAddress != null)
                    return IPAddress.ToString();

                if (Hostname != null)
                    return Hostname;

                throw new InvalidOperationException("Unknown identified ");
            }
        }
    }
}
