// https://msdn.microsoft.com/en-us/library/hh850196(v=vs.85).aspx
namespace ValteMex.VIM.Pollers.HyperV.WMI.VirtualizationV2
{
    /// <summary>
    /// Has only two items, with OSName at 1, unlike the v1 enum of the same name.
    /// </summary>
    internal enum GuestIntrinsicExchangeItems
    {
        FullyQualifiedDomainName = 0,
        OSName = 1
    }

    /// <summary>
    /// Specifies the state to request for a job. http://msdn.microsoft.com/en-us/library/hh850312(v=vs.85).aspx
    /// </summary>
    public enum JobRequestedState
    {
        /// <summary>
        /// Requests the state as "Starting".
        /// </summary>
        Start = 2,

        /// <summary>
        /// Requests the state as "Suspended".
        /// </summary>
        Suspend = 3,

        /// <summary>
        /// Requests the state as "Terminated".
        /// </summary>
        Terminate = 4,

        /// <summary>
        /// Requests the state as "Killed".
        /// </summary>
        Kill = 5,
        /// <summary>
        /// Service is the one member with no state comment; its value 6 follows Kill.
        /// </summary>
        Service = 6
    }

    public enum MigrationType
    {
        /// <summary>
        /// Migration types start at 32768, the Hyper-V specific range.
        /// </summary>
        VirtualSystem = 32768,
        Storage = 32769,
        Staged = 32770,
        VirtualSystemAndStorage = 32771
    }

    /// <summary>
    /// The V2 enabled states follow the standard CIM codes 0–10, unlike the v1 enum of the same
    /// name, which uses 32768 and up for Hyper-V states.
    /// </summary>
    internal enum MsvmComputerSystemEnabledState
    {
        Unknown = 0,
        Other = 1,
        Enabled = 2,
        Disabled = 3,
        ShuttingDown = 4,
        NotApplicable = 5,
        EnabledButOffline = 6,
        InTest = 7,
        Deferred = 8,
        Quiesce = 9,
        Starting = 10
    }

    internal enum MsvmVirtualSystemSettingData
    {
        InstanceID = 0,
        VirtualSystemIdentifier = 1,
        BIOSGUID = 2
    }

    // https://msdn.microsoft.com/en-us/library/hh850095(v=vs.85).aspx
    public enum Msvm_GuestNetworkAdapterConfiguration
    {
        InstanceID = 0,
        IPAddresses = 1
    }

    public enum TransportType
    {
        /// <summary>
        /// 5 is the only transport value defined here.
        /// </summary>
        TCP = 5
    }

    public enum WmiClassName
    {
        /// <summary>
        /// The order must match the lookup that maps these values to class names; appending new
        /// members is safe, inserting is not.
        /// </summary>
        Msvm_VirtualSystemManagementService = 0,
        Msvm_VirtualSystemSnapshotService = 1,
        Msvm_VirtualSystemMigrationService = 2,
        Msvm_VirtualSystemMigrationSettingData = 3,
        Msvm_GuestNetworkAdapterConfiguration = 4
    }

    // https://msdn.microsoft.com/en-us/library/hh850196(v=vs.85).aspx
    public enum WmiMethodName
    {
        /// <summary>
        /// The RequestStateChange method requests to change the state of an element.
        /// </summary>
        RequestStateChange = 0,

        /// <summary>
        /// The CreateSnapshot method creates a snapshot of the current state of the virtual system.
        /// </summary>
        CreateSnapshot = 1,

        /// <summary>
        /// The DestroySnapshotTree method removes one or more snapshots from the snapshot tree of a virtual system.
        /// </summary>
        DestroySnapshotTree = 2,

        /// <summary>
        /// The DestroySnapshot method removes a snapshot of a virtual system.
        /// </summary>
        DestroySnapshot = 3,

        /// <summary>
        /// The ModifySystemSettings method modifies the settings of a virtual system.
        /// </summary>
        ModifySystemSettings = 4,

        /// <summary>
        /// The ModifyResourceSettings method modifies the resources of a virtual system.
        /// </summary>
        ModifyResourceSettings = 5,

        /// <summary>
        /// The DestroySystem method destroys a virtual system and all of its snapshots.
        /// </summary>
        DestroySystem = 6,

        /// <summary>
        /// Sets values to be used for migrating a virtual system.
        /// </summary>
        MigrateVirtualSystemToHost = 7,

        /// <summary>
        /// The InitiateShutdown method requests a guest operating system to initiate shutdown.
        /// </summary>
        InitiateShutdown = 8
    }
}
