using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.Credentials
{
    /// <summary>
    /// Base SNMP credential settings
    /// </summary>
    [DataContract(Name = "SnmpCredentials", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    [Serializable]
    public abstract class SnmpCredentials : ValteMex.Orion.Core.SharedCredentials.Credential, IOrderedCredential, ValteMex.Orion.Core.SharedCredentials.ICredentialMatch
    {
        /// <summary>
        /// SNMP version
        /// </summary>
        public virtual SNMPVersion Version
        {
            // The base reports None; each concrete credential overrides this with its own version.
            get { return SNMPVersion.None; }
        }

        /// <summary>
        /// Credential order number
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// Each subclass decides which fields count for equality; the shown implementations return
        /// false for null or a different credential type.
        /// </summary>
        public abstract bool Match(ValteMex.Orion.Core.SharedCredentials.Credential otherCredential);

        protected SnmpCredentials()
        {
        }
    }
}

namespace ValteMex.Orion.Core.Models.Discovery
{
    /// <summary>
    /// Discovery plugin's information
    /// </summary>
    [DataContract(Name = "DiscoveryPluginInfo", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    [Serializable]
    public class DiscoveryPluginInfo
    {
        /// <summary>
        /// Specifies order in which plugin should be executed.
        /// </summary>
        [DataMember]
        public int ProcessingOrder { get; set; }

        /// <summary>
        /// Provides plugin type name.
        /// </summary>
        [DataMember]
        public string PluginTypeName { get; set; }

        /// <summary>
        /// Provides plugin type assembly name.
        /// </summary>
        [DataMember]
        public string PluginAssemblyName { get; set; }

        /// <summary>
        /// Provides module classification name.
        /// </summary>
        [DataMember]
        public string ModuleName { get; set; }

        /// <summary>
        /// Provides plugin root path.
        /// </summary>
        [DataMember]
        public string RootPath { get; set; }

        /// <summary>
        /// Initialize an instance of the DiscoveryPluginInfo type.
        /// </summary>
        public DiscoveryPluginInfo()
        {
            // RootPath and ModuleName are not set here and stay null on a new instance, unlike the
            // type and assembly names.
            ProcessingOrder = 0;
            PluginAssemblyName = string.Empty;
            PluginTypeName = string.Empty;
        }
    }
}

namespace ValteMex.Orion.Core.Models.Credentials
{
    /// <summary>
    /// Represents SNMP V3 credentials.
    /// </summary>
    [DataContract(Name = "SnmpCredentialsV3", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    [Serializable]
    public class SnmpCredentialsV3 : SnmpCredentials
    {

        /// <summary>
        /// Gets a new credential with default values.
        /// </summary>
        public static SnmpCredentialsV3 Empty
        {
            // Each read returns a new instance, so callers can change the result without affecting
            // other users of Empty.
            get { return new SnmpCredentialsV3(); }
        }

        /// <summary>
        /// User name used with query
        /// </summary>
        [ValteMex.Orion.Core.SharedCredentials.CredentialProperty]
        [DataMember]
        public string UserName { get; set; }

        /// <summary>
        /// SNMP V3 authentication context name
        /// </summary>
        [DataMember]
        [ValteMex.Orion.Core.SharedCredentials.CredentialProperty]
        public string Context { get; set; }

        /// <summary>
        /// SNMP V3 code used to encrypt requests and responses
        /// </summary>
        [DataMember]
        [ValteMex.Orion.Core.SharedCredentials.CredentialProperty]
        public SNMPv3PrivacyType PrivacyType { get; set; }

        /// <summary>
        /// SNMP V3 code used to verify the identity of the sender of the query
        /// </summary>
        [ValteMex.Orion.Core.SharedCredentials.CredentialProperty]
        [DataMember]
        public SNMPv3AuthType AuthenticationType { get; set; }

        /// <summary>
        /// SNMP V3 privacy password
        /// </summary>
        [ValteMex.Orion.Core.SharedCredentials.CredentialProperty]
        [DataMember]
        public string PrivacyPassword { get; set; }

        /// <summary>
        /// SNMP v3 authentication password
        /// </summary>
        [ValteMex.Orion.Core.SharedCredentials.CredentialProperty]
        [DataMember]
        public string AuthenticationPassword { get; set; }

        /// <summary>
        /// Flag which marks that privacy key is a password
        /// </summary>
        [ValteMex.Orion.Core.SharedCredentials.CredentialProperty]
        [DataMember]
        public bool PrivacyKeyIsPassword { get; set; }

        /// <summary>
        /// Flag which marks that authentication key is a password
        /// </summary>
        [DataMember]
        [ValteMex.Orion.Core.SharedCredentials.CredentialProperty]
        public bool AuthenticationKeyIsPassword { get; set; }

        /// <summary>
        /// This field carries neither DataMember nor CredentialProperty, so it is not part of the
        /// contract; the level is always derived from the two type fields.
        /// </summary>
        private ValteMex.Orion.Core.Models.Enums.SnmpAuthenticationLevel authenticationLevel;
        /// <summary>
        /// Overrides base method and returns correct value
        /// </summary>
        public override SNMPVersion Version
        {
            // This fixed value is not a data member, so it is not serialized and always follows
            // from the runtime type.
            get { return SNMPVersion.SNMP3; }
        }

        /// <summary>
        /// Gets determined authentication level from the credential.
        /// </summary>
        public ValteMex.Orion.Core.Models.Enums.SnmpAuthenticationLevel AuthenticationLevel
        {
            // The level is recomputed on every read from AuthenticationType and PrivacyType; the
            // backing field only keeps the last result between reads.
            get
            {
                if (AuthenticationType == SNMPv3AuthType.None)
                {
                    // With no authentication but a privacy type set, no branch assigns, so the
                    // getter returns whatever the field held from the previous read, or
                    // NoAuthNoPriv (the enum's first value) if nothing was ever assigned.
                    if (PrivacyType == SNMPv3PrivacyType.None)
                        authenticationLevel = Orion.Core.Models.Enums.SnmpAuthenticationLevel.NoAuthNoPriv;
                }
                else
                {
                    // Any authentication type other than None counts as authenticated; any privacy
                    // type other than None, e.g. AES256 with SHA1, gives AuthPriv.
                    if (PrivacyType == SNMPv3PrivacyType.None)
                        authenticationLevel = Orion.Core.Models.Enums.SnmpAuthenticationLevel.AuthNoPriv;
                    else
                        authenticationLevel = Orion.Core.Models.Enums.SnmpAuthenticationLevel.AuthPriv;
                }
                return authenticationLevel;
            }
        }

        /// <summary>
        /// Initializes an instance of the SnmpCredentialsV3 type.
        /// </summary>
        public SnmpCredentialsV3()
        {
            // Strings start as empty rather than null so that a fresh credential matches another
            // fresh one and callers need no null checks.
            Name = string.Empty;

            UserName = string.Empty;
            Context = string.Empty;

            // Both types start at None, so a new credential reports NoAuthNoPriv.
            PrivacyType = SNMPv3PrivacyType.None;
            AuthenticationType = SNMPv3AuthType.None;

            AuthenticationPassword = string.Empty;
            PrivacyPassword = string.Empty;

            PrivacyKeyIsPassword = false;
            AuthenticationKeyIsPassword = false;
        }

        /// <summary>
        /// Initializes an instance of the SnmpCredentialsV3 type copy provided credential
        /// </summary>
        /// <param name="src">source credential</param>
        public SnmpCredentialsV3(SnmpCredentialsV3 src)
        {
            // The base part is copied first, then every V3 property; a property added later must
            // also be copied here and compared in Match, or copies will silently lose it. A null
            // src throws before anything is copied.
            CopyFrom(src);

            this.UserName = src.UserName;
            this.Context = src.Context;
            this.PrivacyType = src.PrivacyType;
            this.AuthenticationType = src.AuthenticationType;
            this.AuthenticationPassword = src.AuthenticationPassword;
            this.PrivacyPassword = src.PrivacyPassword;
            this.PrivacyKeyIsPassword = src.PrivacyKeyIsPassword;
            this.AuthenticationKeyIsPassword = src.AuthenticationKeyIsPassword;
        }

        /// <summary>
        /// Determines whether current credential equals to another credential.
        /// </summary>
        /// <param name="otherCredential">Credential which is comparing to the current credential.</param>
        public override bool Match(ValteMex.Orion.Core.SharedCredentials.Credential otherCredential)
        {
            if (otherCredential == null) return false;

            SnmpCredentialsV3 castedCredential = otherCredential as SnmpCredentialsV3;
            // Any credential that is not SnmpCredentialsV3 or a subclass of it, including a V2
            // credential, is rejected here.
            if (castedCredential == null) return false;

            // All nine fields must agree, including both passwords and both key-is-password flags,
            // so two credentials differing only in a password do not match. Strings are compared
            // ordinally and case-sensitively; null equals null, but null never equals an empty
            // string.
            return string.Equals(this.Name, castedCredential.Name)
                && string.Equals(this.UserName, castedCredential.UserName)
                && string.Equals(this.Context, castedCredential.Context)
                && this.PrivacyType == castedCredential.PrivacyType
                && this.AuthenticationType == castedCredential.AuthenticationType
                && string.Equals(this.AuthenticationPassword, castedCredential.AuthenticationPassword)
                && string.Equals(this.PrivacyPassword, castedCredential.PrivacyPassword)
                && this.PrivacyKeyIsPassword == castedCredential.PrivacyKeyIsPassword
                && this.AuthenticationKeyIsPassword == castedCredential.AuthenticationKeyIsPassword;
        }
    }
}

namespace ValteMex.Orion.Core.Models.Credentials
{

    /// <summary>
    /// Represents SNMP V2 credentials.
    /// </summary>
    [DataContract(Name = "SnmpCredentialsV2", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    [Serializable]
    public class SnmpCredentialsV2 : SnmpCredentials
    {
        /// <summary>
        /// Community string used with SNMP query
        /// </summary>
        [ValteMex.Orion.Core.SharedCredentials.CredentialProperty]
        [DataMember]
        public string Community { get; set; }

        /// <summary>
        /// Overrides base method and returns correct value
        /// </summary>
        public override SNMPVersion Version
        {
            // The V2 credential reports SNMP2c, so no separate version-1 credential type exists
            // among these models.
            get { return SNMPVersion.SNMP2c; }
        }

        /// <summary>
        /// Initializes an instance of the SnmpCredentialsV2 type.
        /// </summary>
        public SnmpCredentialsV2()
        {
            Community = string.Empty;
        }

        /// <summary>
        /// Initializes an instance of the SnmpCredentialsV2 type copy provided credential
        /// </summary>
        /// <param name="src">source credential</param>
        public SnmpCredentialsV2(SnmpCredentialsV2 src)
        {
            // Base data is copied first, then the community string; a null src throws here.
            CopyFrom(src);

            this.Community = src.Community;
        }

        /// <summary>
        /// Determines whether current credential equals to another credential.
        /// </summary>
        /// <param name="otherCredential">Credential which is comparing to the current credential.</param>
        public override bool Match(ValteMex.Orion.Core.SharedCredentials.Credential otherCredential)
        {
            if (otherCredential == null) return false;
            // A V3 credential never matches a V2 one even with otherwise equal data, because the
            // type check fails first.
            if (!(otherCredential is SnmpCredentialsV2)) return false;

            // Only the community string is compared; Name and Order play no part, unlike the V3
            // match, which also compares Name.
            return string.Equals(this.Community, ((SnmpCredentialsV2)otherCredential).Community);
        }
    }
}

namespace ValteMex.Orion.Core.Models
{
    /// <summary>
    /// Holds the namespace string that the data contracts above repeat literally; changing it alone
    /// does not update those attributes.
    /// </summary>
    public static class CoreModelsSettings
    {
        /// <summary>
        /// WCF namespace for methods exposed through the service interface
        /// </summary>
        public const string OrionServiceNamespace = "http://schemas.valtemex.com/2008/Orion";
    }
}

namespace ValteMex.Orion.Core.Models.Actions.Contracts
{

    /// <summary>
    /// Storage contract for alert actions, keyed by their Guid identifiers.
    /// </summary>
    public interface IActionsDAL
    {
        ActionDefinition LoadAction(Guid actionID);
        /// <summary>
        /// Returns all actions stored under one parent identifier.
        /// </summary>
        IEnumerable<ActionDefinition> LoadActionsByParent(Guid parentID);

        void SaveAction(ActionDefinition action);
    }
}

namespace ValteMex.Orion.Core.Models.Credentials
{

    /// <summary>
    /// Marker interface for defining which credentials are
    /// ordered.
    /// </summary>
    public interface IOrderedCredential
    {
        /// <summary>
        /// Credentials implementing this interface can be sorted by this number.
        /// </summary>
        int Order { get; set; }
    }

    /// <summary>
    /// Represents Orion supported SNMP versions.
    /// </summary>
    [DataContract(Name = "SNMPVersion", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public enum SNMPVersion
    {
        /// <summary>
        /// No SNMP version set
        /// </summary>
        [EnumMember(Value = "None")] None,
        /// <summary>
        /// SNMP version one
        /// </summary>
        [EnumMember(Value = "SNMP1")] SNMP1,
        /// <summary>
        /// SNMP version 2c
        /// </summary>
        [EnumMember(Value = "SNMP2c")] SNMP2c,
        /// <summary>
        /// SNMP version 3
        /// </summary>
        [EnumMember(Value = "SNMP3")] SNMP3,
    }


    /// <summary>
    /// Represents SNMP v3 authentication types.
    /// </summary>
    [DataContract(Name = "SNMPv3AuthType", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    [Serializable]
    public enum SNMPv3AuthType
    {
        /// <summary>
        /// No authentication.
        /// </summary>
        [EnumMember(Value = "None")]
        None,
        /// <summary>
        /// MD5 authentication method.
        /// </summary>
        [EnumMember(Value = "MD5")]
        MD5,
        /// <summary>
        /// SHA1 authentication method.
        /// </summary>
        [EnumMember(Value = "SHA1")]
        SHA1,
    }

    /// <summary>
    /// SNMP V3 Privacy types
    /// </summary>
    [DataContract(Name = "SNMPv3PrivacyType", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    [Serializable]
    public enum SNMPv3PrivacyType
    {

        /// <summary>
        /// No privacy.
        /// </summary>
        [EnumMember(Value = "None")]
        None,
        /// <summary>
        /// DES privacy method.
        /// </summary>
        [EnumMember(Value = "DES56")]
        DES56,
        /// <summary>
        /// AES 128-bits privacy type.
        /// </summary>
        [EnumMember(Value = "AES128")]
        AES128,
        /// <summary>
        /// AES 192-bits privacy type.
        /// </summary>
        [EnumMember(Value = "AES192")]
        AES192,
        /// <summary>
        /// AES 256-bits privacy type.
        /// </summary>
        [EnumMember(Value = "AES256")]
        AES256
    }
}

namespace ValteMex.Orion.Core.Models.Enums
{
    /// <summary>
    /// Defines relation between authentication and privacy (encryption) settings.
    /// </summary>
    public enum SnmpAuthenticationLevel
    {
        /// <summary>
        /// No authentication, no privacy.
        /// </summary>
        NoAuthNoPriv,
        /// <summary>
        /// Authentication enabled, no privacy (encryption).
        /// </summary>
        AuthNoPriv,
        /// <summary>
        /// Both authentication and encryption enabled.
        /// </summary>
        AuthPriv
    }
}

namespace ValteMex.Orion.Core.Models.Interfaces
{
    /// <summary>
    /// Discovered object with a selection priority.
    /// Candidates with higher priority are selected via this property.
    /// </summary>
    public interface IDiscoveredObjectSelectionPriority : IDiscoveredObject
    {
        /// <summary>
        /// Gets the selection priority.
        /// </summary>
        int SelectionPriority { get; }
    }
}

namespace ValteMex.Orion.Core.Models.Interfaces
{
    /// <summary>
    /// Represents factory that creates macro parsers.
    /// </summary>
    public interface IMacroParserFactory
    {
        /// <summary>
        /// Creates a new instance of IMacroParser type.
        /// </summary>
        ///<param name="actionContext">An context for which macro parser should be created</param>
        IMacroParser CreateMacroParser(ValteMex.Orion.Core.Models.Actions.Contexts.ActionContextBase actionContext);
    }
}
