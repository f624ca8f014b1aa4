using System;

namespace ValteMex.Agent.Plugin.Contract
{
    /// <summary>
    /// This interface with the following three methods defines the functions every Agent Plugin
    /// must implement. Any Agent Plugin must be a .Net assembly containing a class that implements
    /// the IAgentPlugin interface.
    /// </summary>
    public interface IAgentPlugin
    {
        /// <summary>
        /// The agent provides a hook to allow access to the MessagingService.
        /// This property is used to specify the Messaging Service that should be used for
        /// messages to and from the Agent.
        /// </summary>
        IMessagingService MessagingService { get; set; } 

        /// <summary>
        /// The Initialize method is the first method called on the Agent Plugin.
        /// Here you should allocate any resources you are going to use and complete your initialization.
        /// </summary>
        void Initialize();

        /// <summary>
        /// The Start method tells the plugin to begin the execution of the code. Your agent can still perform
        /// blocking operations within start since the agent may call start on separate threads for each plugin.
        /// </summary>
        void Start();

        /// <summary>
        /// The Shutdown method is the last method called on the Agent Plugin.
        /// This method informs the plugin that the Agent is being unloaded and the plugin must
        /// deallocate any resources, finish unfinished tasks, and prepare to be unloaded.
        /// </summary>
        void Shutdown();
    }

    /// <summary>
    /// This interface provides a mechanism for the messaging plugin component of the agent to
    /// gain access to transient settings which can be acquired from the AMS.  The interface presents
    /// two methods which are provided by the plugin to MessageService in the main Agent.  One method,
    /// GetAgentPolicyID, returns the policy id which an Agent should be using after validating its identity.
    /// The other method, GetAgentPolicySettings, is used to acquire a cached or AMS policy settings which will
    /// be used during execution.  The settings conent is dependent upon the version of the installed Agent.
    ///
    /// In addition to acquiring settings from the Plugin, general managment has been provided to allow updating
    /// the AMS Endpoint list, which notifies the plugin by firing an event on a background thread when a new message
    /// arrives to be delivered. Lastly the OnMessageFailred event is fired when a delivery request fails to be delivered.
    /// </summary>
    public interface IAgentProvision
    {

        /// <summary>
        /// Used at startup to retrieve the Device ID registered with SAM. This method will return the Device ID
        /// found in the user registry found at ...Software\Valtemex\Agent\DeviceID, which can override the local
        /// DeviceID found in the machine registry below ...Software\Valtemex\Agent\DeviceID.
        /// </summary>
        /// <param name="scopeParams">This should be populated with host and optionally network identifiers
        /// to aid in identifying the agent device and creating a unique ID that has a broader scope than the
        /// hostname by itself.</param>
        /// <param name="allowCreate">This parameter is used to control the automatic generation of a GUID if the
        /// device ID is not set in the user registry. If set to true, then the provisioning plugin should automatically
        /// generate and save the GUID to the user registry if the device ID is not found.  If set to false, then
        /// the provisioning plugin will not create a detached guid for the device if it cannot be found.
        ///
        /// Even if set to false, if the provisioning plugin is aware that the device has previously been provisioned
        /// then it will create a new detached guid for the device.  The systems which consume the DeviceID must
        /// understand the distinction between the attached id and the detached id.  The scopeParams.ConfirmDeviceID
        /// property is used to indicate that the id is attached when it is set to true.  When this value is false, the
        /// DeviceID is a detached id.  A detached ID must use the same format as a machine GUID.</param>
        /// <returns>If successful it returns the provisioned DPI Device ID.  If unsuccessful it returns
        /// an empty string.</returns>
        string GetAgentDeviceID(ScopeParameters_t scopeParams, bool allowCreate);

        /// <summary>
        /// This method is used by the Azure provider to acquire a certificate
        /// containing a private key required by HTTPS connections.
        /// </summary>
        /// <param name="deviceID">The DPI's unique 32 character hex id</param>
        /// <param name="Pkcs12Data">This is the returned payload which can contain either the provisioning certificate
        /// or the full client certificate</param>
        /// <param name="password">This is the password used for a client certificate fetch.  This
        /// value is not used for a provisioning fetch.</param>
        /// <param name="certType">This is the certificate type identifier.  Currently it must be gc_CertificateType_t.Agent.</param>
        /// <param name="certState">This value identifies the state of the certificate</param>
        /// <returns>True if a valid certificate was acquired, otherwise false.</returns>
        bool GetAgentPkcs12Certificate(string deviceID, ref byte[] Pkcs12Data, ref System.Security.SecureString password, gc_PKCS12_CertificateType_t certType, gc_PKCS12_CertificateState_t certState);

        /// <summary>
        ///  Save client certificate to persistent store
        /// </summary>
        /// <param name="deviceID"></param>
        /// <param name="Pkcs12Data"></param>
        /// <param name="password"></param>
        /// <param name="certType"></param>
        /// <param name="certState"></param>
        /// <returns></returns>
        bool SaveAgentPkcs12Certificate(string deviceID, byte[] Pkcs12Data, System.Security.SecureString password, gc_PKCS12_CertificateType_t certType, gc_PKCS12_CertificateState_t certState);

        /// <summary>
        /// This method is used to add a client certificate which has been acquired thought an HTTPS transaction into
        /// the agent cert store and to remove any existing provisioning certificate for the device.
        /// </summary>
        /// <param name="deviceID">The device the certificate is for.</param>
        /// <param name="cert">The certificate object.</param>
        /// <returns>True if the certificate was added to the store, otherwise false is returned.</returns>
        bool AddClientCertificateToStore(string deviceID, System.Security.Cryptography.X509Certificates.X509Certificate2 cert);

        /// <summary>
        /// This method is used to remove the client certificate of the device from the agent cert store.
        /// </summary>
        /// <param name="deviceID">Device ID</param>
        /// <returns>Return true if the removal succeeds.</returns>
        bool RemoveClientCertificateFromStore(string deviceID);

        /// <summary>
        /// Perform provisioning with the supplied parameters.
        /// </summary>
        /// <param name="scopeParams">Represents a combination of host and network identifiers
        /// to aid in identifying the agent device and creating a unique ID that has a broader scope than the
        /// hostname by itself.  If 'Standalone' was requested and then later unrequested, then provisioning
        /// may be attempted with the standalone information again prior to also using any network identifiers.</param>
        /// <param name="Cert"></param>
        /// <returns></returns>
        bool ProvisionAgent(ScopeParameters_t scopeParams, byte[] Cert);

        /// <summary>
        /// This method is used to get an Agent client certificate from a key store.
        /// This method is used to retrieve the client certificate which was used to create the current key
        /// which may differ from the currently-pending update (if any) which will have a different thumbprint.
        /// </summary>
        /// <param name="AgentDeviceID">The unique DPI's provision id</param>
        /// <returns>List of bytes representing the certificate, or an empty list if not provisioned.</returns>
        System.Collections.Generic.List<byte> GetAgentCertificate(string AgentDeviceID);

        /// <summary>
        /// Send agent installation, upgrade or termination parameters.
        /// Collect agent update package unless agent has already been downloaded 
        /// or is currently being downloaded.
        /// </summary>
        /// <param name="scopeParams">Agent identity scope parameters</param>
        /// <param name="AgentDeviceID">The agent's unique identifier</param>
        /// <param name="agentVersion">The current version of the agent</param>
        /// <param name="agentInstaller">The name of the agent package file found in the 
        ///         agent package repository download folder including this agent's platform.</param>
        /// <param name="agentInstallerVersion">The package version of the agent installer file.</param>
        /// <returns>Returns false if latest agent is already installed. True otherwise. If returns 
        ///         true then `agentInstaller` contains the installer package name and
        ///         `agentInstallerVersion` will contain the package version.</returns>
        bool AgentInstallLatestLocalPackage(ScopeParameters_t scopeParams, string AgentDeviceID,
                string agentVersion, ref string agentInstaller, ref System.Version agentInstallerVersion);

        /// <summary>
        /// Send agent installation/upgrade result and parameters
        /// </summary>
        /// <param name="scopeParams">Agent identity scope parameters</param>
        /// <param name="agentUpdateContext">Triggering context for agent and plugin package check and download</param>
        /// <param name="amsDeviceID">The device's unique identifier</param>
        /// <param name="agentVersion">The current version of the agent</param>
        /// <returns></returns>
        bool AgentUpdateStatus(ScopeParameters_t scopeParams, AgentUpdateContext_t agentUpdateContext, string amsDeviceID, string agentVersion);

        /// <summary>
        /// Get the list of Agent Pipes for the agent from the file system
        /// </summary>
        /// <param name="flags">indicate to plugin what behavior is expected for method. Host agent should use value of pqfAll if it can handle list of AMS endpoints, and pqfPolicy otherwise.</param>
        /// <param name="amsList">Receives a list of Ams structures containing the server endpoints to use for communication with the Agent.</param>
        /// <returns>policyID the policy id to acquire for the valid Agent id.</returns>
        Guid GetAgentPolicyID(string AgentDeviceID, System.Collections.Generic.List<AmsSetting_t> amsList, PolicyQueryFlags_t flags);

        /// <summary>
        /// Get the agent settings for the given device from ProvisioningService.  This method sends Messagingservice method to asmservice.UpdateAgentPolicy
        /// with expected response.  The return value is a Dictionary of configuration settings which should be applied to the Agent after
        /// acquisition.
        /// </summary>
        /// <param name="PolicyID">The PolicyID identifies the policy settings for the agent being acquired.</param>
        /// <param name="settings">Settings to be output.
        /// Maps registry key name (e.g. HKLM:SOFTWARE\ValteMex\Agent Settings\MessageService\PollingFrequency)
        /// to registry value (e.g. REG_DWORD:PollingFrequency)</param>
        /// <returns>A Dictionary containing the Agent configuration settings. If failed, settings should be empty.</returns>
        bool GetAgentPolicySettings(Guid PolicyID, System.Collections.Generic.Dictionary<string, PolicySetting_t> settings);

        /// <summary>
        /// This method is used to access the server settings found in
        /// HKLM:SOFTWARE\ValteMex\Agent Settings\MessageService
        /// </summary>
        /// <param name="ServerDeviceID">ServerDeviceID 0 is used for access the config setting found in the above
        /// location. If the MessageService language level is specified here then this will override language settings
        /// on the MessageService Side.</param>
        /// <returns>List of AmsSetting which represents the server side settings for the Agent</returns>
        System.Collections.Generic.List<AmsSetting_t> GetServerSettings(string ServerDeviceID);

        /// <summary>
        /// Validate provisioning credentials. Validation results are 
        /// stored so that call to `GetProvisioningCredentials` can test
        /// whether credentials have been validated.
        /// 
        /// If you're validating credentials for a remote system over a 
        /// secure channel, applications may wish to follow steps such as
        /// the following:
        ///
        /// 1. open a connection to the remote machine over a secure connection.
        /// 2. validate the credentials (by calling this function)
        /// 3. if validation succeeds, then call `GetProvisioningCredentials` 
        ///    to acquire the credentials.
        /// </summary>
        /// <param name="domain">domain to authenticate to</param>
        /// <param name="username">username of account to authenticate</param>
        /// <param name="password">password of account to authenticate</param>
        /// <returns></returns>
        bool ValidateProvisionCredentials(string domain, string username, System.String password);

        /// <summary>
        /// Get the provisioning credentials.
        /// 
        /// **DANGER** There is a security risk in transmitting this data over an insecure
        /// (i.e. unencrypted, plaintext) network connection. Only transmit this
        /// information over an encrypted connection such as Secure Sockets Layer (SSL) or
        /// Transport Layer Security (TLS).
        /// </summary>
        /// <param name="username">username contains the username of the credentials</param>
        /// <param name="password">password contains the password of the credentials</param>
        /// <returns></returns>
        bool GetProvisioningCredentials(out string username, out System.Security.SecureString password);

        /// <summary>
        /// This method allows the Agent to ask its Provisioning Plugin whether it has been approved on this AMS.
        /// Some solutions, like Azure, automatically provision and approve agents so the return will be true.
        /// Other solutions, like SAM, require administrator approval so the safe response to give during provisioning is true. 
        /// </summary>
        /// <param name="scopeParams">The identity scope of the agent in question</param>
        /// <returns>True if the agent is approved, false otherwise.</returns>
        bool IsAgentApproved(ScopeParameters_t scopeParams);

        /// <summary>
        /// Agent calls this method to check whether it is 'enabled'. When this method is implemented, it should
        /// return the current state of the 'enabled' flag for the agent.
        /// </summary>
        /// <param name="agentDeviceID">This is the device identifier of the agent</param>
        /// <returns>True if the agent is enabled, otherwise false.</returns>
        bool IsAgentEnabled(string agentDeviceID);

        /// <summary>
        /// This method is used by the agent to update the connection status to the server.
        /// The status is true if the Agent is reachable by the server and false otherwise.
        /// The value returned in the first version of the provisioning plugins will always be true.
        /// </summary>
        /// <param name="agentDeviceID">The device ID of the agent notifying status</param>
        /// <param name="connectedFlag">True if the agent is reachable by the server.</param>
        /// <returns>true if the update change causes the server to enqueue a force sync notification to an agent, false if there is no effective change</returns>
        bool AgentUpdateConnectionStatus(string agentDeviceID, bool connectedFlag);

        /// <summary>
        /// This method is called when the agent has finished uninstalling and will be removed
        /// from the host.
        /// </summary>
        /// <param name="agentDeviceID">This is the device id of the agent</param>
        /// <returns>True if status was updated successfully.</returns>
        bool NotifyAgentUninstalled(string agentDeviceID);

        /// <summary>
        /// This event is used by the Agent is notified that it should publish a new
        /// registration policy to each of its senders.
        /// </summary>
        event EventHandler<RefreshAgentRegistrationEventArgs> RegistrationRefreshRequested;

        /// <summary>
        /// This event is used by the Agent is notified that it should check its local repository
        /// for a newer package available for install and attempt to install it.
        /// </summary>
        event EventHandler<AgentUpdateEventArgs> AgentUpdateRequested;

        /// <summary>
        /// This method is called by the Agent to inform its provisioning plugin of the result of
        /// processing a downloaded agent install update file.
        /// </summary>
        /// <param name="agentDeviceID"></param>
        /// <param name="wasSuccess"></param>
        void OnAgentInstallFileReceived(string agentDeviceID, bool wasSuccess);

        /// <summary>
        /// This method is called when the agent needs to generate a new client certificate to be used for authentication and request signing.
        /// </summary>
        /// <param name="cnAgentCertSubject">Requested CN for generated cert (hex GUID)</param>
        /// <param name="cnCACertSubject">Requested CN for the generated cert's issuing CA</param>
        /// <param name="caCertStore">Store location</param>
        /// <param name="generatedCertificate">Output: the generated certificate</param>
        /// <returns></returns>
        bool GenerateAgentCertificate(string cnAgentCertSubject, string cnCACertSubject, string caCertStore, ref System.Security.Cryptography.X509Certificates.X509Certificate2 generatedCertificate);
    }
}
