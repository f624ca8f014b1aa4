namespace ValteMex.VIM.Pollers.HyperV.WMI
{
    /// <summary>
    /// These enums index WMI property names; members map to names by their position, so the numbers
    /// must keep their order.
    /// </summary>
    public enum CIMDataFile
    {
        Version = 0
    }

    /// <summary>
    /// Any value other than Completed means the summary information was not returned.
    /// </summary>
    public static class GetSummaryInformationReturnCode
    {
        /// <summary>
        /// The request was successfully sent. 
        /// The summary information data are returned as a string. 
        /// </summary>
        public const uint Completed = 0;
    }

    public enum GuestIntrinsicExchangeItems
    {
        /// <summary>
        /// This order differs from the V2 enum of the same name, where OSName is 1; the two are not
        /// interchangeable.
        /// </summary>
        FullyQualifiedDomainName = 0,
        NetworkAddressIPv4 = 1,
        NetworkAddressIPv6 = 2,
        OSName = 3
    }

    /// <summary>
    /// Values are the CIM ConcreteJob JobState codes; Completed (7) is the success end state, while
    /// Terminated, Killed and Exception end without success.
    /// </summary>
    public enum JobState
    {
        New = 2,
        Starting = 3,
        Running = 4,
        Suspended = 5,
        ShuttingDown = 6,
        Completed = 7,
        Terminated = 8,
        Killed = 9,
        Exception = 10,
        Service = 11
    }

    public enum MsvmComputerSystem
    {
        Name = 0,
        ElementName = 1,
        EnabledState = 2,
        HealthState = 3,
        OperationalStatus = 4,
        CreationClassName = 5
    }

    // https://docs.microsoft.com/en-us/windows/desktop/hyperv_v2/msvm-computersystem
    public enum MsvmComputerSystemEnabledState
    {
        Unknown = 0,
        Enabled = 2,
        Disabled = 3,
        /// <summary>
        /// Values from 32768 upward are Hyper-V specific states, outside the standard CIM range.
        /// </summary>
        Paused = 32768,
        Suspended = 32769,
        Starting = 32770,
        Snapshotting = 32771,
        /// <summary>
        /// 32772 has no member, so casting it gives an unnamed enum value rather than an error.
        /// </summary>
        Saving = 32773,
        Stopping = 32774,
        Pausing = 32776,
        Resuming = 32777
    }

    public enum MsvmComputerSystemHealthState
    {
        /// <summary>
        /// Only these three health codes are named; any other value casts to an unnamed member.
        /// </summary>
        OK = 5,
        MajorFailure = 20,
        CriticalFailure = 25
    }

    // https://msdn.microsoft.com/en-us/library/cc136934(v=vs.85).aspx
    public enum MsvmComputerSystemOperationalStatus
    {
        Unknown = 0,
        OK = 2,
        Degraded = 3,
        PredictiveFailure = 5,
        Stopped = 10,
        InService = 11,
        Dormant = 15
    }

    public enum MsvmEmulatedEthernetPortSettingData
    {
        InstanceID = 0,
        /// <summary>
        /// Takes the value 1 from its position after InstanceID.
        /// </summary>
        Address
    }

    public enum MsvmKvpExchangeComponent
    {
        GuestIntrinsicExchangeItems = 0,
        SystemName = 1
    }

    public enum MsvmSyntheticEthernetPortSettingData
    {
        InstanceID = 0,
        Address
    }

    public enum MsvmVirtualSystemSettingData
    {
        InstanceID = 0,
        SystemName = 1,
        BIOSGUID = 2
    }

    /// <summary>
    /// Started (4096) means the method runs as a job whose JobState must be followed; Completed (0)
    /// means it has already finished.
    /// </summary>
    public enum ReturnCode
    {
        Completed = 0,
        Started = 4096,
        /// <summary>
        /// Codes from 32768 upward are failures.
        /// </summary>
        Failed = 32768,
        AccessDenied = 32769,
        NotSupported = 32770,
        Unknown = 32771,
        Timeout = 32772,
        InvalidParameter = 32773,
        SystemInUse = 32774,
        InvalidState = 32775,
        IncorrectDataType = 32776,
        SystemNotAvailable = 32777,
        OutofMemory = 32778,
        FileNotFound = 32779
    }

    public enum VirtualSystemSettingData
    {
        /// <summary>
        /// These numbers are the values themselves, not positions, so they cannot be renumbered
        /// like the property-index enums.
        /// </summary>
        ProcessorLoad = 101,
        MemoryUsage = 103,
        MemoryAvailable = 112
    }

    public enum Win32ComputerSystemProductProperties
    {
        UUID = 0,
    }

    public enum Win32ComputerSystemProperties
    {
        DNShostname = 0,
        Model = 1,
        Manufacturer = 2
    }
    public enum Win32NetworkAdapter
    {
        Speed = 0,
    }

    public enum Win32OperatingSystemProperties
    {
        Version = 0,
        /// <summary>
        /// The implicit members run on from 0: Caption 1, CSName 2, up to SystemDirectory 5.
        /// </summary>
        Caption,
        CSName,
        TotalVisibleMemorySize,
        FreePhysicalMemory,
        SystemDirectory
    }

    public enum Win32PerfFormattedDataNvspNicStatsHyperVVirtualNetworkAdapter
    {
        Name = 0,
        BytesPersec = 1,
        BytesSentPersec = 2,
        BytesReceivedPersec = 3
    }

    public enum Win32PerfFormattedDataPerfOSProcessor
    {
        PercentProcessorTime = 0
    }

    public enum Win32PerfFormattedDataTcpipNetworkInterface
    {
        BytesTotalPersec = 0,
        BytesSentPersec,
        BytesReceivedPersec
    }

    public enum Win32Processor
    {
        Name = 0,
        NumberOfCores = 1,
        CurrentClockSpeed = 2
    }

    public enum Win32ServerFeature
    {
        Name = 0,
    }

    public enum WmiClassName
    {
        /// <summary>
        /// A member's name is the WMI class name, so renaming it changes which class is queried.
        /// </summary>
        Msvm_VirtualSystemManagementService = 0,

        /// <summary>
        /// The snapshot service of the root\virtualization\v2 namespace.
        /// </summary>
        Msvm_VirtualSystemSnapshotService = 1,

        Msvm_GuestNetworkAdapterConfiguration = 2
    }

    // https://msdn.microsoft.com/en-us/library/hh850196(v=vs.85).aspx
    public enum WmiMethodName
    {
        /// <summary>
        /// The RequestStateChange method requests to change the state of an element.
        /// </summary>
        RequestStateChange = 0,

        /// <summary>
        /// The CreateVirtualSystemSnapshot method creates a snapshot of the current state of the virtual system.
        /// </summary>
        CreateVirtualSystemSnapshot = 1,

        /// <summary>
        /// The RemoveVirtualSystemSnapshot method removes a snapshot of a virtual system that is a leaf in the snapshot tree. If the snapshot is not a leaf in the snapshot tree, this method will fail.
        /// </summary>
        RemoveVirtualSystemSnapshot = 2,

        /// <summary>
        /// The RemoveVirtualSystemSnapshotTree method removes one or more snapshots from the snapshot tree of a virtual system.
        /// </summary>
        RemoveVirtualSystemSnapshotTree = 3,

        /// <summary>
        /// The ModifyVirtualSystem method modifies the settings of a virtual system.
        /// </summary>
        ModifyVirtualSystem = 4,

        /// <summary>
        /// The ModifyVirtualSystemResources method modifies the resources of a virtual system.
        /// </summary>
        ModifyVirtualSystemResources = 5,

        /// <summary>
        /// The DestroyVirtualSystem method destroys a virtual system and all of its snapshots.
        /// </summary>
        DestroyVirtualSystem = 6,

        /// <summary>
        /// The InitiateShutdown method requests a guest operating system to initiate shutdown.
        /// </summary>
        InitiateShutdown = 7,

        /// <summary>
        /// The CreateSnapshot method (root\virtualization\v2) creates a snapshot of a virtual system.
        /// </summary>
        CreateSnapshot = 8,

        /// <summary>
        /// The DestroySnapshot method (root\virtualization\v2) removes one snapshot of a virtual system.
        /// </summary>
        DestroySnapshot = 9,

        /// <summary>
        /// The DestroySnapshotTree method (root\virtualization\v2) removes a snapshot with all of its children.
        /// </summary>
        DestroySnapshotTree = 10,

        /// <summary>
        /// The ModifySystemSettings method (root\virtualization\v2) modifies the settings of a virtual system.
        /// </summary>
        ModifySystemSettings = 11,

        /// <summary>
        /// The ModifyResourceSettings method (root\virtualization\v2) modifies the resources of a virtual system.
        /// </summary>
        ModifyResourceSettings = 12,

        /// <summary>
        /// The DestroySystem method (root\virtualization\v2) destroys a virtual system and all of its snapshots.
        /// </summary>
        DestroySystem = 13
    }
}
