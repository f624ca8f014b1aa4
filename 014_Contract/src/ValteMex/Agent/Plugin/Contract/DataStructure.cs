using System;
using System.Runtime.Serialization;

namespace ValteMex.Agent.Plugin.Contract
{
    #region Data structures shared by plugins
    /// <summary>
    /// The ScopeParameters_t encapsulates Agent Identity Scope parameters which are used during provisioning to obfuscate the
    /// deviceID into an abstract ID.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ScopeParameters_t
    {
        string _UnsafeDeviceID = null;
        string _deviceID = null;
        string _hostname = null;
        string _fqdn = null;
        string _netBIOS = null;
        string _CanonicalName = null;
        string _DomainWorkgroup = null;
        string[] _IPAddress;
        Standalone_t _Standalone;
        // UDT params
        string _OSType = null;
        string _OSVersion = null;
        string _OSVendor = null;
        string _LastBootUpTime = null;
        string _logLevel = null;
        string _computerSID;
        string _OsProcessorArchitecture;
        bool _IsWOW64;
        string _AgentCPU;
        string _AgentVersion;

        bool _IsActive;
        string _ProvisionId = null;
        AgentType_t _agentType;
        bool _confirmedDeviceID = false;
        string _AgentOsDistro;
        string _pkgDistro;
        string _pkgOsVersion;
        string _pkgCpuArch;

        /// <summary>
        /// Replaces a null reference with an empty string so that callers can use string members
        /// without checking for null.
        /// </summary>
        protected static void EnsureNotNull(ref string str)
        {
            if (str == null)
                str = String.Empty;
        }
        /// <summary>
        /// The package and distro fields (_AgentOsDistro, _pkgDistro, _pkgOsVersion, _pkgCpuArch)
        /// are not covered here and can still be null.
        /// </summary>
        protected void EnsureNotNull()
        {
            EnsureNotNull(ref _UnsafeDeviceID);
            EnsureNotNull(ref _deviceID);
            EnsureNotNull(ref _hostname);
            EnsureNotNull(ref _fqdn);
            EnsureNotNull(ref _netBIOS);
            EnsureNotNull(ref _CanonicalName);
            EnsureNotNull(ref _DomainWorkgroup);
            EnsureNotNull(ref _OSType);
            EnsureNotNull(ref _OSVersion);
            EnsureNotNull(ref _OSVendor);
            EnsureNotNull(ref _LastBootUpTime);
            EnsureNotNull(ref _logLevel);
            EnsureNotNull(ref _computerSID);
            EnsureNotNull(ref _OsProcessorArchitecture);
            EnsureNotNull(ref _AgentCPU);
            EnsureNotNull(ref _AgentVersion);
            EnsureNotNull(ref _ProvisionId);
            // A null address list becomes an empty array, so IPAddress can be enumerated without a
            // null check.
            if (null == _IPAddress)
            {
                _IPAddress = new string[] { };
            }
        }

        /// <summary>
        /// The parameterless constructor gives all covered strings an empty value and Standalone
        /// its default, No.
        /// </summary>
        public ScopeParameters_t()
        {
            _agentType = AgentType_t.WindowsAgent;
            EnsureNotNull();
        }

        public ScopeParameters_t(Guid deviceID, string hostname, string fqdn, string netBIOS,
                                 string CanonicalName, string DomainWorkgroup, string[] ipAddress,
                                 Standalone_t Standalone)
        {
            // An empty Guid becomes an empty string rather than
            // "00000000-0000-0000-0000-000000000000", so a missing ID reads as empty everywhere.
            _deviceID = deviceID.Equals(Guid.Empty) ? String.Empty : deviceID.ToString("D");
            _hostname = hostname;
            _fqdn = fqdn;
            _netBIOS = netBIOS;
            _CanonicalName = CanonicalName;
            _DomainWorkgroup = DomainWorkgroup;
            _IPAddress = ipAddress;
            _Standalone = Standalone;

            // UnsafeDeviceID is copied here from the Guid-formatted value; the string constructor
            // replaces it with the raw supplied text.
            _UnsafeDeviceID = _deviceID;
            // Every constructor sets WindowsAgent explicitly; a LinuxDPIProbe identity must set
            // AgentType after construction.
            _agentType = AgentType_t.WindowsAgent;

            // The incoming strings and array may be null, so this runs last to replace them with
            // empty values after all assignments.
            EnsureNotNull();
        }

        /// <summary>
        /// A string that fails Guid.TryParse leaves DeviceID empty instead of keeping the raw text.
        /// </summary>
        public ScopeParameters_t(string deviceID, string hostname, string fqdn, string netBIOS, string CanonicalName,
                                 string DomainWorkgroup, string[] ipAddress, Standalone_t Standalone)
            : this(Guid.Empty, hostname, fqdn, netBIOS, CanonicalName, DomainWorkgroup, ipAddress, Standalone)
        {
            Guid guid;
            if (Guid.TryParse(deviceID, out guid))
            {
                // Any Guid format TryParse accepts is normalized to the "D" form, e.g.
                // "{0F8FAD5B-D9CB-469F-A165-70867728950E}" becomes
                // "0f8fad5b-d9cb-469f-a165-70867728950e".
                _deviceID = guid.ToString("D");
            }

            _UnsafeDeviceID = deviceID;

            // Repeated because the base constructor ran first, and the supplied deviceID may be
            // null.
            EnsureNotNull();
        }

        /// <summary>
        /// The property setters do not normalize, so assigning null or deserializing a missing
        /// member can bring null back.
        /// </summary>
        [DataMember]
        public string DeviceID
        {
            get { return _deviceID; }
            set { _deviceID = value; }
        }
        [DataMember]
        public string UnsafeDeviceID
        {
            get { return _UnsafeDeviceID; }
            set { _UnsafeDeviceID = value; }
        }
        [DataMember]
        public string Hostname
        {
            get { return _hostname; }
            set { _hostname = value; }
        }
        [DataMember]
        public string FQDN
        {
            get { return _fqdn; }
            set { _fqdn = value; }
        }
        [DataMember]
        public string NetBIOS
        {
            get { return _netBIOS; }
            set { _netBIOS = value; }
        }
        [DataMember]
        public string CanonicalName
        {
            get { return _CanonicalName; }
            set { _CanonicalName = value; }
        }
        [DataMember]
        public string DomainWorkgroup
        {
            get { return _DomainWorkgroup; }
            set { _DomainWorkgroup = value; }
        }
        [DataMember]
        public Standalone_t Standalone
        {
            get { return _Standalone; }
            set { _Standalone = value; }
        }
        [DataMember]
        public string[] IPAddress
        {
            get { return _IPAddress; }
            set { _IPAddress = value; }
        }
        [DataMember]
        public string OSType
        {
            get { return _OSType; }
            set { _OSType = value; }
        }
        [DataMember]
        public string OSVersion
        {
            get { return _OSVersion; }
            set { _OSVersion = value; }
        }
        [DataMember]
        public string OSVendor
        {
            get { return _OSVendor; }
            set { _OSVendor = value; }
        }
        [DataMember]
        public string LastBootUpTime
        {
            get { return _LastBootUpTime; }
            set { _LastBootUpTime = value; }
        }
        [DataMember]
        public string LogLevel
        {
            get { return _logLevel; }
            set { _logLevel = value; }
        }
        [DataMember]
        public string ComputerSID
        {
            get { return _computerSID; }
            set { _computerSID = value; }
        }
        [DataMember]
        public string OsProcessorArchitecture
        {
            get { return _OsProcessorArchitecture; }
            set { _OsProcessorArchitecture = value; }
        }

        [DataMember]
        public bool IsWOW64
        {
            get { return _IsWOW64; }
            set { _IsWOW64 = value; }
        }

        [DataMember]
        public string AgentCPU
        {
            get { return _AgentCPU; }
            set { _AgentCPU = value; }
        }
        [DataMember]
        public string AgentVersion
        {
            get { return _AgentVersion; }
            set { _AgentVersion = value; }
        }
        [DataMember]
        public bool IsActive
        {
            get { return _IsActive; }
            set { _IsActive = value; }
        }
        [DataMember]
        public string ProvisionId
        {
            get { return _ProvisionId; }
            set { _ProvisionId = value; }
        }
        [DataMember]
        public AgentType_t AgentType
        {
            get { return _agentType; }
            set { _agentType = value; }
        }

        [DataMember]
        public bool ConfirmedDeviceID
        {
            get { return _confirmedDeviceID; }
            set { _confirmedDeviceID = value; }
        }

        [DataMember]
        public string AgentOsDistro
        {
            get { return _AgentOsDistro; }
            set { _AgentOsDistro = value; }
        }

        [DataMember]
        public string PkgDistro
        {
            get { return _pkgDistro; }
            set { _pkgDistro = value; }
        }

        [DataMember]
        public string PkgOsVersion
        {
            get { return _pkgOsVersion; }
            set { _pkgOsVersion = value; }
        }

        [DataMember]
        public string PkgCpuArch
        {
            get { return _pkgCpuArch; }
            set { _pkgCpuArch = value; }
        }
    }

    /// <summary>
    /// This class is responsible for storing a policy key/value pair, which also
    /// allows information about what the setting applies to to be included.
    /// </summary>
    public class PolicySetting_t
    {
        /// <summary>
        /// This enum represents what type of service would consume the setting.
        /// </summary>
        public enum AppliesTo_t
        {
            /// <summary>
            /// The setting is used by the Agent but not the worker processes.
            /// </summary>
            Agent = 0x00,

            /// <summary>
            /// This setting is used by the worker processes, not the Main Agent itself.
            /// </summary>
            WorkerProcess = 0x01,

            /// <summary>
            /// This setting is used by any of the plugins within the Agent.
            /// </summary>
            Any = -1
        }

        string _path;
        string _name;
        string _value;
        string _type;
        AppliesTo_t _appliesTo;

        /// <summary>
        /// This constructor initializes a policy setting with the associated path part of the key,
        /// the name part of the key, the unparsed value in a string form, its type, and what services
        /// the setting applies to.
        /// </summary>
        /// <param name="path">The path is the part of the key without the final backslash and the name.
        /// It is similar to a file system directory path.</param>
        /// <param name="name">This is the name part of the key.</param>
        /// <param name="val">This is the value represented as a string.</param>
        /// <param name="valueType">This value should be one of the following values: REG_BINARY, REG_SZ, REG_DWORD, REG_QWORD, REG_MULTI_SZ</param>
        /// <param name="appliesTo">This value represents what services this setting applies to</param>
        public PolicySetting_t(string path, string name, string val, string valueType, AppliesTo_t appliesTo)
        {
            _path = path;
            _name = name;
            _value = val;
            _type = valueType;
            _appliesTo = appliesTo;
        }

        /// <summary>
        /// Returns the directory portion of the registry key name
        /// </summary>
        public string Path
        {
            get { return _path; }
        }

        /// <summary>
        /// The name of the policy key
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// The value of the policy key in string form
        /// </summary>
        public string Value
        {
            get { return _value; }
        }

        /// <summary>
        /// A string representing the type of the value, which should be one of the following values: REG_BINARY, REG_SZ, REG_DWORD, REG_QWORD, REG_MULTI_SZ
        /// </summary>
        public string ValueType
        {
            get { return _type; }
        }

        /// <summary>
        /// The AppliesTo_t type value.
        /// </summary>
        public AppliesTo_t AppliesTo
        {
            get { return _appliesTo; }
        }
    }

    /// <summary>
    /// This class describes the server settings used by the Agent for calling back with status or to download assets.
    /// </summary>
    public class AmsSetting_t
    {
        string _serverID = null;
        string _deviceID = null;
        string _host = null;
        string _IPAddress = null;
        string _port = null;
        string _protocol = null;
        Int64 _priority = new Int64();
        Int64 _status = new Int64();

        /// <summary>
        /// Initialize Ams Endpoint with all parameters
        /// </summary>
        /// <param name="serverID">Guid of the Server</param>
        /// <param name="deviceID">Guid of Agent Device</param>
        /// <param name="host">Hostname</param>
        /// <param name="IPAddress">Dotted IP Address</param>
        /// <param name="port">Port number</param>
        /// <param name="protocol">Protocol as string: Supported Values UDP, TCP, HTTP, HTTPS</param>
        /// <param name="priority">Priority enumeration</param>
        /// <param name="status">Status enumeration</param>

        public AmsSetting_t(string serverID, string deviceID, string host, string IPAddress, string port, string protocol,
                      PriorityValues_t priority, StatusValues_t status) :
            this(serverID, deviceID, host, IPAddress, port, protocol, (Int64)priority, (Int64)status) { }


        /// <summary>
        /// Initialize Ams Endpoint with all parameters
        /// </summary>
        /// <param name="serverID">Guid of the Server</param>
        /// <param name="deviceID">Guid of Agent Device</param>
        /// <param name="host">Hostname</param>
        /// <param name="IPAddress">Dotted IP Address</param>
        /// <param name="port">Port number</param>
        /// <param name="protocol">Protocol as string: Supported Values UDP, TCP, HTTP, HTTPS</param>
        /// <param name="priority">Int64 value of the priority value</param>
        /// <param name="targetStatus">Int64 value of the status on the Agent</param>
        public AmsSetting_t(string serverID, string deviceID, string host, string IPAddress, string port, string protocol,
                      Int64 priority, Int64 targetStatus)
        {
            _serverID = serverID;
            _deviceID = deviceID;
            _host = host;
            _IPAddress = IPAddress;
            _port = port;
            _protocol = protocol;
            _priority = priority;
            _status = targetStatus;
        }


        public string ServerID
        {
            get
            {
                return (_serverID);
            }
        }

        /// <summary>
        /// Guid of Agent Device
        /// </summary>
        public string DeviceID
        {
            get
            {
                return (_deviceID);
            }
        }

        /// <summary>
        /// Host DNS Name
        /// </summary>
        public string Host
        {
            get
            {
                return (_host);
            }
        }

        /// <summary>
        /// Dotted IP Address of Host Endpoint
        /// </summary>
        public string IPAddress
        {
            get
            {
                return (_IPAddress);
            }
        }

        /// <summary>
        /// Port number on the host
        /// </summary>
        public string Port
        {
            get
            {
                return (_port);
            }
        }

        /// <summary>
        /// Protocol allowed for requests/download.
        /// </summary>
        public string Protocol
        {
            get
            {
                return (_protocol);
            }
        }

        /// <summary>
        /// Ams Endpoint Priority value. Priority defined in
        /// <see cref="PriorityValues_t">PriorityValues</see>
        /// </summary>
        public Int64 Priority
        {
            get
            {
                return (_priority);
            }
            set
            {
                _priority = value;
            }
        }

        /// <summary>
        /// Status defined in <see cref="StatusValues_t">StatusValues</see>
        /// </summary>
        public Int64 Status
        {
            get
            {
                return (_status);
            }
            set
            {
                _status = value;
            }
        }

        /// <summary>
        /// Set Priority using <see cref="PriorityValues_t">PriorityValues</see>
        /// </summary>
        /// <param name="val">
        /// <see cref="PriorityValues_t">PriorityValues</see> priority value.
        /// </param>
        public void SetPriority(PriorityValues_t val)
        {
            // Casting the enum to int is wide enough for both defined values, 0 and 1000, before
            // widening to Int64.
            _priority = (int)val;
        }

        /// <summary>
        /// Set Status using <see cref="StatusValues_t">StatusValues</see>
        /// </summary>
        /// <param name="val">
        /// <see cref="StatusValues_t">StatusValues</see> status value.
        /// </param>
        public void SetStatus(StatusValues_t val)
        {
            _status = (int)val;
        }

        public AmsSetting_t Clone()
        {
            // Only strings and Int64 values are copied, so the clone shares immutable values and
            // changing its Priority or Status does not affect the source.
            AmsSetting_t clone = new AmsSetting_t(_serverID, _deviceID, _host, _IPAddress, _port, _protocol, _priority, _status);
            return clone;
        }

        /// <summary>
        /// Every string property is dereferenced, so a null field on this instance throws
        /// NullReferenceException, and so does a null other.
        /// </summary>
        public bool Equals(AmsSetting_t other)
        {
            return (ServerID.Equals(other.ServerID) &&
                    DeviceID.Equals(other.DeviceID) &&
                    Host.Equals(other.Host) &&
                    IPAddress.Equals(other.IPAddress) &&
                    Port.Equals(other.Port) &&
                    Protocol.Equals(other.Protocol) &&
                    Priority.Equals(other.Priority) &&
                    Status.Equals(other.Status));
        }

        /// <summary>
        /// Compares only the identity of the endpoint and leaves out ServerID, Priority and Status,
        /// so the same endpoint under a new priority still matches.
        /// </summary>
        public bool EqualsEntry(AmsSetting_t other)
        {
            return (DeviceID.Equals(other.DeviceID) &&
                    Host.Equals(other.Host) &&
                    IPAddress.Equals(other.IPAddress) &&
                    Port.Equals(other.Port) &&
                    Protocol.Equals(other.Protocol));
        }

        /// <summary>
        /// Delegates to the instance method, so a null lval throws rather than returning false.
        /// </summary>
        public static bool Equals(AmsSetting_t lval, AmsSetting_t rval)
        {
            return (lval.Equals(rval));
        }


        public static bool EqualsEntry(AmsSetting_t lval, AmsSetting_t rval)
        {
            return (lval.EqualsEntry(rval));
        }

    }

    public class AgentUpdateEventArgs : EventArgs
    {
        public AgentUpdateEventArgs(string agentDeviceId, string filename)
        {
            AgentDeviceId = agentDeviceId;
            Filename = filename;
        }
        public string AgentDeviceId { get; private set; }

        /// <summary>
        /// This value is in the format returned by GetAgentCertificate
        /// String DeviceID;Version;CorePackageFileName ; IsProvisionPkg ;
        /// ProvisionPkgFileName ; Distro; OsVersion; CpuArch
        /// </summary>
        public string Filename { get; private set; }
    }

    /// <summary>
    /// This struct is returned by IMessagingService.SendMessage.
    /// </summary>
    public struct SendMessageResult
    {
        /// <summary>
        /// On failure the caller passes false together with the maxPending it received, so Pending
        /// holds the limit and not a live count.
        /// </summary>
        public SendMessageResult(bool status, int pending)
        {
            _status = status;
            _pending = pending;
        }

        /// <summary>
        /// This property is true, if the call succeeded, otherwise it is false.  If the message could not be sent
        /// then false is returned and the Pending property is set to the max value that was initially sent in.
        /// </summary>
        public bool Status
        {
            get { return _status; }
        }

        /// <summary>
        /// This value is set to the number of messages pending delivery to the AMS after processing this request.
        /// This number could change when the Message is actually sent.
        /// </summary>
        public int Pending
        {
            get { return _pending; }
        }

        private bool _status;
        private int _pending;
    }

    public class RefreshAgentRegistrationEventArgs : EventArgs
    {
        public RefreshAgentRegistrationEventArgs(string agentDeviceId, bool refreshPolicy)
        {
            AgentDeviceId = agentDeviceId;
            RefreshPolicy = refreshPolicy;
        }
        public string AgentDeviceId { get; private set; }

        /// <summary>
        /// If this value is set to true, then the core must call GetAgentPolicyID to refresh the policy.
        /// </summary>
        public bool RefreshPolicy { get; private set; }
    }
    #endregion

    #region Data structures private to AgentProvision interface
    /// <summary>
    /// This data type is used to represent the Agent type. Windows or Linux.
    /// </summary>
    [Serializable]
    [DataContract]
    public enum AgentType_t
    {
        /// <summary>
        /// Windows agent
        /// </summary>
        [EnumMember]
        WindowsAgent = 0,
        /// <summary>
        /// Linux DPI Only Administrator Probe
        /// </summary>
        [EnumMember]
        LinuxDPIProbe = 1
    }

    /// <summary>
    /// This data type is used to represent the agent update context, the triggering event for agent update checking and if necessary package download.
    /// </summary>
    [Serializable]
    [DataContract]
    public enum AgentUpdateContext_t
    {
        /// <summary>
        /// Disconnected from server. Provisioning only from network shares and other local sources.
        /// </summary>
        [EnumMember]
        Disconected,
        /// <summary>
        /// Agent Registration request from the server.
        /// </summary>
        [EnumMember]
        RegistrationRequest,
        /// <summary>
        /// Previously registered during roaming or wake from sleep.
        /// </summary>
        [EnumMember]
        Registered,
        /// <summary>
        /// Initial provisioning.
        /// </summary>
        [EnumMember]
        Provision
    }

    /// <summary>
    /// This enumeration is used to identify the destination of a certificate
    /// When querying a certificate
    /// </summary>
    public enum gc_CertificateType_t
    {
        Any = -1,
        Agent = 1,
        Provisioning = 2,
        Server = 3
    }
    /// <summary>
    /// The numeric values must match gc_CertificateType_t one to one, so that a cast between the
    /// two enums keeps its meaning.
    /// </summary>
    public enum gc_PKCS12_CertificateType_t // Must remain same as gc_CertificateType_t
    {
        Any = -1,
        Agent = 1,
        Provisioning = 2,
        Server = 3
    }

    /// <summary>
    /// This enumeration is used to identify what state a given certificate
    /// should be in prior to returning the certificate
    /// </summary>
    public enum gc_CertificateState_t
    {
        eAny = -1,
        eUnknown = 1,
        eDeleted = 2,
        eInUse = 3
    }
    /// <summary>
    /// The numeric values must match gc_CertificateState_t, so that a cast between the two enums
    /// keeps its meaning.
    /// </summary>
    public enum gc_PKCS12_CertificateState_t // MUST remain the same as gc_CertificateState_t
    {
        eAny = -1,
        eUnknown = 1,
        eDeleted = 2,
        eInUse = 3
    }

    /// <summary>
    /// Enum for controlling behavior of GetAgentPolicyID
    /// </summary>
    public enum PolicyQueryFlags_t
    {
        /// <summary>
        /// Flag used to have only PolicyID aquired during call.
        /// </summary>
        pqfPolicy = 0x01,

        /// <summary>
        /// Flag used to have the list of AgentPipes acquired during call.
        /// </summary>
        pqfServersList = 0x02,

        /// <summary>
        /// Flag used to have both the PolicyID and list of AMS Endpoints aquired during call.
        /// </summary>
        pqfAll = 0x03,
    }
    #endregion

    #region Enumerations
    /// <summary>
    /// Values used to control preferred delivery of asset.
    /// </summary>
    public enum PriorityValues_t
    {
        /// <summary>
        /// A larger value means a higher priority for delivery; priorityInstall at 1000 leaves room
        /// for levels between it and the default.
        /// </summary>
        priorityDefault = 0,
        priorityInstall = 1000
    }

    /// <summary>
    /// Values used to control behavior of Ams Endpoint
    /// </summary>
    public enum StatusValues_t
    {
        /// <summary>
        /// StatusValues start at 1, so an AmsSetting_t whose status is 0 holds no defined status.
        /// </summary>
        alwaysKeep = 1,
        allowReplace = 2
    }

    /// <summary>
    /// Values used to indicate whether the agent identity is standalone.
    /// </summary>
    [Serializable]
    [DataContract]
    public enum Standalone_t
    {
        /// <summary>
        /// The numeric values are serialized, so renumbering would change how stored identities are
        /// read back.
        /// </summary>
        [EnumMember]
        No = 0,
        [EnumMember]
        Yes = 1,
        [EnumMember]
        Undefined = 2
    }
    #endregion
    public enum MessageResponseStatus
    {
        /// <summary>Valid response received</summary>
        ValidResponse,

        /// <summary>No response received and message timeout elapsed.</summary>
        DeliveryTimeout,

        /// <summary>No response received and message delivery failed.</summary>
        DeliveryFailed,

        /// <summary>
        /// Request run to completion but an error occurred processing the
        /// request. The description is detailed in returned message text.
        /// </summary>
        ErrorProcessingRequest,

        /// <summary>
        /// Service level error occurred which did not run the request to
        /// completion. The description is detailed in returned message text.
        /// </summary>
        InternalError,

        /// <summary>Request processed successfully.</summary>
        Success,

        /// <summary>Request was refused; the message text holds the reason.</summary>
        Failed,

        /// <summary>Request failed with an unexpected error carried in the message text.</summary>
        UnknownError
    }
}
