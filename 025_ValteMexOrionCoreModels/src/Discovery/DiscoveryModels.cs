/*
 * Defines the data passed around during network discovery: SNMP settings, a discovery
 * configuration, import progress, a runtime job context, and records for object id mappings,
 * organizational units, route tables and WMI access. The configuration and the job context each
 * hold a list of plugin-specific objects, and each has a generic getter that returns the first
 * object whose runtime type matches the requested type. Import progress keeps its log in a
 * StringBuilder but sends it as plain text through a single string member. The object mapping
 * class keys a dictionary on value-equal (type, id) pairs, so lookups built from fresh instances
 * find earlier entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Serialization;
using Newtonsoft.Json;
using ValteMex.Common;
using ValteMex.Orion.Core.Models.Credentials;
using ValteMex.Orion.Core.Models.Interfaces;
using ValteMex.Orion.Core.SharedCredentials.Credentials;

namespace ValteMex.Orion.Core.Models.Discovery
{
    /// <summary>
    /// Carries the contract name SnmpConfiguration, so the wire name is fixed by this attribute and
    /// not by the class name.
    /// </summary>
    [Serializable]
    [DataContract(Name = "SnmpConfiguration", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class DiscoveryCommonSnmpConfiguration
    {
        [DataMember]
        public TimeSpan SnmpTimeout { get; set; }
        [DataMember]
        public int SnmpRetries { get; set; }
        [DataMember]
        public int MaxSnmpReplies { get; set; }
        [DataMember]
        public uint SnmpPort { get; set; }

        /// <summary>
        /// Not required, so payloads without this member still deserialize and keep the value set
        /// in OnDeserializing.
        /// </summary>
        [DataMember(IsRequired = false)]
        public SNMPVersion PreferredSnmpVersion { get; set; }

        public DiscoveryCommonSnmpConfiguration()
        {
            this.PreferredSnmpVersion = SNMPVersion.SNMP2c;
        }

        /// <summary>
        /// The data contract serializer does not run constructors, so without this hook a payload
        /// lacking PreferredSnmpVersion would leave the enum at its zero value instead of SNMP2c; a
        /// value present in the payload overwrites this one.
        /// </summary>
        [OnDeserializing]
        internal void OnDeserializingMethod(StreamingContext context)
        {
            this.PreferredSnmpVersion = SNMPVersion.SNMP2c;
        }
    }

    [Serializable]
    [DataContract(Name = "DiscoveryConfigurationBase", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class DiscoveryConfigurationBase
    {
        [DataMember]
        public int? ProfileId { get; set; }
        [DataMember]
        public int EngineId { get; set; }
        /// <summary>
        /// DiscoveryPluginItems serializes itself as XML together with the names of the item types
        /// it holds, so derived configuration types can be rebuilt on the other side.
        /// </summary>
        [DataMember]
        public DiscoveryPluginItems<DiscoveryPluginConfigurationBase> PluginConfigurations { get; set; }

        /// <summary>
        /// OfType matches T and any subclass of T, so asking for a base type returns the earliest
        /// added match; with no match the result is null, because T is a reference type.
        /// </summary>
        public T GetDiscoveryPluginConfiguration<T>()
            where T : DiscoveryPluginConfigurationBase
        {
            var matchingItems = PluginConfigurations.OfType<T>();

            if (matchingItems.Count() > 0)
            {
                return matchingItems.First();
            }

            return default(T);
        }

        /// <summary>
        /// Duplicates are judged by exact runtime type, so a subclass and its base class can both
        /// be added; a second instance of the same type throws a plain Exception, and a null
        /// configuration throws when GetType is called on it.
        /// </summary>
        public void AddDiscoveryPluginConfiguration(DiscoveryPluginConfigurationBase configuration)
        {
            var collectionType = configuration.GetType();

            foreach (var item in PluginConfigurations)
            {
                if (item.GetType().Equals(collectionType))
                {
                    throw new Exception(string.Format("Plugin configuration of type {0} is already contained in discovery configuration.", item.GetType().FullName));
                }
            }

            // Appending keeps insertion order, and that order decides which item
            // GetDiscoveryPluginConfiguration returns for a base type.
            PluginConfigurations.Add(configuration);
        }

        public DiscoveryConfigurationBase()
        {
            // ProfileId starts at 0 and not at null.
            ProfileId = 0;
            EngineId = 0;
            PluginConfigurations = new DiscoveryPluginItems<DiscoveryPluginConfigurationBase>();
        }
    }

    /// <summary>
    /// Class that thats contains information about discovery import progress
    /// </summary>
    [Serializable]
    [DataContract(Name = "DiscoveryImportProgressInfo", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class DiscoveryImportProgressInfo
    {
        [DataMember]
        public bool Finished { get; set; } //is import whole finished?
        [DataMember]
        public double OverallProgress { get; set; } //whole import progress
        [DataMember]
        public double PhaseProgress { get; set; } //import phase progress
        [DataMember]
        public string PhaseName { get; set; } // Actual import phase short display name
        /// <summary>
        /// Logging information from import - sent as string between remote and local machine
        /// </summary>
        [DataMember]
        public string NewLogText
        {
            // Returns the whole accumulated log as one string.
            get
            {
                return LogBuilder.ToString();
            }
            set
            {
                // Replaces the builder instead of appending to it, which is how a deserialized
                // instance gets its log back; a null value yields an empty builder.
                LogBuilder = new StringBuilder(value);
            }
        }
        /// <summary>
        /// Kept out of the contract; the log only travels as text through NewLogText.
        /// </summary>
        [IgnoreDataMember]
        public StringBuilder LogBuilder { get; private set; }

        public DiscoveryImportProgressInfo()
        {
            Finished = false;
            OverallProgress = 0;
            PhaseProgress = 0;
            PhaseName = String.Empty;
            LogBuilder = new StringBuilder();
        }

        /// <summary>
        /// A new builder is made from the source text, so appending to the copy leaves the source
        /// log unchanged; a null source throws.
        /// </summary>
        public DiscoveryImportProgressInfo(DiscoveryImportProgressInfo source)
        {
            Finished = source.Finished;
            OverallProgress = source.OverallProgress;
            PhaseProgress = source.PhaseProgress;
            PhaseName = source.PhaseName;
            LogBuilder = new StringBuilder(source.LogBuilder.ToString());
        }
    }

    /// <summary>
    /// Carries runtime settings for one discovery job; it has no serialization attributes and its
    /// plugin list is only filled after construction.
    /// </summary>
    public class DiscoveryJobContext
    {
        public int EngineId { get; set; }
        public int? ProfileId { get; set; }
        public int HopCount { get; set; }
        public TimeSpan IcmpTimeout { get; set; }
        public DiscoveryCommonSnmpConfiguration SnmpConfiguration { get; set; }
        public bool DisableICMP { get; set; }
        public bool CanceledByUser { get; set; }
        public bool VulnerabilityCheckDisabled { get; set; }
        public int PreferredDnsAddressFamily { get; set; }
        public TechnologyPreferenceHelper TechnologyPreference { get; set; }
        /// <summary>
        /// Created empty in the constructor; callers add descriptions to this list directly since
        /// the setter is private.
        /// </summary>
        public List<DiscoveryPluginJobDescriptionBase> PluginJobDescriptions { get; private set; }
        public int MaxThreadsInDetectionPhase { get; set; }
        public int MaxThreadsInInventoryPhase { get; set; }
        /// <summary>
        /// Discovery started as agent job to cluster associated with agent.
        /// </summary>
        public Boolean IsAgentJob { get; set; }

        /// <summary>
        /// Same lookup as GetDiscoveryPluginConfiguration: the first match of T or a subclass, or
        /// null when none exists.
        /// </summary>
        public T GetDiscoveryPluginJobDescription<T>()
            where T : DiscoveryPluginJobDescriptionBase
        {
            var matchingItems = PluginJobDescriptions.OfType<T>();

            if (matchingItems.Count() > 0)
            {
                return matchingItems.First();
            }

            return default(T);
        }

        /// <summary>
        /// Passes 0 for both thread limits.
        /// </summary>
        public DiscoveryJobContext(int engineId, int? profileId, int hopCount, TimeSpan icmpTimeout, DiscoveryCommonSnmpConfiguration snmpConfiguration, bool disableICMP, TechnologyPreferenceHelper technologyPreference)
            : this(engineId, profileId, hopCount, icmpTimeout, snmpConfiguration, disableICMP, technologyPreference, 0, 0)
        {
        }

        public DiscoveryJobContext(int engineId, int? profileId, int hopCount, TimeSpan icmpTimeout, DiscoveryCommonSnmpConfiguration snmpConfiguration, bool disableICMP,
                                   TechnologyPreferenceHelper technologyPreference, int maxThreadsInDetectionPhase, int maxThreadsInInventoryPhase)
        {
            // Only the two reference arguments are checked, technologyPreference first; numeric
            // values and timeouts are stored as given.
            if (technologyPreference == null)
            {
                throw new ArgumentNullException("technologyPreference");
            }
            if (snmpConfiguration == null)
            {
                throw new ArgumentNullException("snmpConfiguration");
            }

            // VulnerabilityCheckDisabled, PreferredDnsAddressFamily and IsAgentJob are not set
            // here and keep their defaults until assigned.
            CanceledByUser = false;
            EngineId = engineId;
            ProfileId = profileId;
            HopCount = hopCount;
            IcmpTimeout = icmpTimeout;
            DisableICMP = disableICMP;
            PluginJobDescriptions = new List<DiscoveryPluginJobDescriptionBase>();
            TechnologyPreference = technologyPreference;
            SnmpConfiguration = snmpConfiguration;
            MaxThreadsInDetectionPhase = maxThreadsInDetectionPhase;
            MaxThreadsInInventoryPhase = maxThreadsInInventoryPhase;
        }
    }

    [Serializable]
    [DataContract(Name = "DiscoveryPluginInfoCollection", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class DiscoveryPluginInfoCollection
    {
        [DataMember]
        public List<DiscoveryPluginInfo> PluginInfos { get; set; }

        public DiscoveryPluginInfoCollection()
        {
            PluginInfos = new List<DiscoveryPluginInfo>();
        }
    }

    /// <summary>
    /// Records, per object type, which id an object was mapped to, such as ("Node", 5) to ("Node",
    /// 12).
    /// </summary>
    public class DiscoveryPluginResultObjectMapping
    {
        /// <summary>
        /// Two instances are equal when both Id and Type are equal, which lets a new instance find
        /// a dictionary key created elsewhere.
        /// </summary>
        public class DiscoveredObjectInfo : IEquatable<DiscoveredObjectInfo>
        {
            public DiscoveredObjectInfo(string type, int id)
            {
                // An empty type is rejected with ArgumentNullException as well.
                if (string.IsNullOrEmpty(type))
                    throw new ArgumentNullException("type");

                Type = type;
                Id = id;
            }

            /// <summary>
            /// Type and Id are settable; changing either on an instance already used as a
            /// dictionary key changes its hash, so the entry can no longer be found.
            /// </summary>
            public string Type { get; set; }

            public int Id { get; set; }

            public bool Equals(DiscoveredObjectInfo other)
            {
                if (ReferenceEquals(null, other))
                {
                    return false;
                }
                if (ReferenceEquals(this, other))
                {
                    return true;
                }
                // string.Equals compares ordinally and is case-sensitive, so "node" and "Node" are
                // different types.
                return Id == other.Id && string.Equals(Type, other.Type);
            }

            public override bool Equals(object obj)
            {
                if (ReferenceEquals(null, obj))
                {
                    return false;
                }
                if (ReferenceEquals(this, obj))
                {
                    return true;
                }
                // Requires the exact same runtime type, so a subclass instance never equals a base
                // instance.
                if (obj.GetType() != GetType())
                {
                    return false;
                }
                return Equals((DiscoveredObjectInfo) obj);
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    // Example: Id 2 gives 2*397 = 794, which is XORed with the hash of Type;
                    // unchecked lets large ids wrap instead of throwing.
                    return (Id*397) ^ (Type != null ? Type.GetHashCode() : 0);
                }
            }

            public static bool operator ==(DiscoveredObjectInfo left, DiscoveredObjectInfo right)
            {
                // The static object.Equals handles nulls first, so two nulls compare equal and a
                // single null does not, and only then calls the override.
                return Equals(left, right);
            }

            public static bool operator !=(DiscoveredObjectInfo left, DiscoveredObjectInfo right)
            {
                return !Equals(left, right);
            }
        }

        /// <summary>
        /// Key is the original object, value is the object it maps to; both always share the same
        /// Type.
        /// </summary>
        private readonly Dictionary<DiscoveredObjectInfo, DiscoveredObjectInfo> _mapping =
            new Dictionary<DiscoveredObjectInfo, DiscoveredObjectInfo>();

        public void AddObjectMapping(string type, int fromId, int toId)
        {
            if (String.IsNullOrEmpty(type))
                throw new ArgumentNullException("type");

            AddObjectMapping(new DiscoveredObjectInfo(type, fromId), new DiscoveredObjectInfo(type, toId));
        }

        public void AddObjectMapping(DiscoveredObjectInfo from, DiscoveredObjectInfo to)
        {
            if (from == null)
                throw new ArgumentNullException("from");

            if (to == null)
                throw new ArgumentNullException("to");

            if (from.Type != to.Type)
                throw new ArgumentException("'From' and 'to' arguments must have same object type.");

            // The indexer overwrites any earlier mapping for the same source, so the last call
            // wins.
            _mapping[@from] = to;
        }

        public DiscoveredObjectInfo GetMappedObjectInfo(string objectType, int objectId)
        {
            if (String.IsNullOrEmpty(objectType))
                throw new ArgumentNullException("objectType");

            return GetMappedObjectInfo(new DiscoveredObjectInfo(objectType, objectId));
        }

        public DiscoveredObjectInfo GetMappedObjectInfo(DiscoveredObjectInfo originalInfo)
        {
            if (originalInfo == null)
                throw new ArgumentNullException("originalInfo");

            DiscoveredObjectInfo toInfo;
            // Returns null instead of throwing when nothing was mapped.
            return _mapping.TryGetValue(originalInfo, out toInfo) ? toInfo : null;
        }
    }

    /// <summary>
    /// Plain holder of counts for one distinguished name; nothing here computes them.
    /// </summary>
    public class OrganizationalUnitCountOfComputers
    {
        public int CountOfComputers { get; set; }
        public int CountOfServers { get; set; }
        public String DistinguishedName { get; set; }
    }

    [Serializable]
    public class OrganizationalUnitInfo
    {
        public string FQDN { get; set; } // Eq DistinguishedName

        public string Name { get; set; }

        public bool IncludeFutureChild { get; set; }
    }

    #region RouteTableData
    /// <summary>
    /// Each DataMember name repeats the property name, so renaming a property does not change the
    /// serialized form.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RouteTableData", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class RouteTableData : IEquatable<RouteTableData>
    {
        [DataMember(Name = "IpRouteDest")]
        public string IpRouteDest { get; set; }

        [DataMember(Name = "IpRouteIfIndex")]
        public int IpRouteIfIndex { get; set; }

        [DataMember(Name = "IpRouteType")]
        public int IpRouteType { get; set; }

        [DataMember(Name = "IpRouteMask")]
        public string IpRouteMask { get; set; }

        [DataMember(Name = "IpRouteNextHop")]
        public string IpRouteNextHop { get; set; }

        /// <summary>
        /// Compares all five fields, strings by value; a null other throws NullReferenceException,
        /// and object.Equals and GetHashCode are not overridden, so only code that uses IEquatable
        /// sees this equality.
        /// </summary>
        public bool Equals(RouteTableData other)
        {
            return IpRouteDest == other.IpRouteDest && IpRouteType == other.IpRouteType &&
                    IpRouteIfIndex == other.IpRouteIfIndex && IpRouteMask == other.IpRouteMask &&
                    IpRouteNextHop == other.IpRouteNextHop;
        }
    }
    #endregion RouteTableData

    /// <summary>
    /// Pairs a stored credential id with the credential object itself; nothing here checks that
    /// they agree.
    /// </summary>
    [Serializable]
    public class WMIAccess
    {
        public int CredentialID { get; set; }
        public UsernamePasswordCredential Credential { get; set; }    
    }
}            
