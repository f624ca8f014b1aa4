namespace ValteMex.VIM.Common
{
    /// <summary>
    /// Values are set explicitly and are not contiguous. For example, Shutdown is 4 and
    /// MonitoringDisabled is 26, so never convert by position.
    /// </summary>
    public enum VimManagedStatus
    {
        Unknown = 0,
        Up = 1,
        Down = 2,
        Warning = 3,
        MonitoringDisabled = 26,
        /// <summary>
        /// Not Licensed
        /// </summary>
        NotLicensed = 28,

        Shutdown = 4,
        Unmanaged = 9,
        Unreachable = 12,
        Critical = 14,
        Undefined = 17,

        /// <summary>
        /// A discovered entity that is offered for management and not yet managed.
        /// </summary>
        Proposed = 31,
        /// <summary>
        /// These are aliases of Up (1) and Unknown (0). A switch cannot list both an alias and its
        /// target as cases.
        /// </summary>
        Managed = Up,
        UnknownOrOffline = Unknown,

        /// <summary>
        /// Internal status used when processing converged chart data (to avoid missing entities with no chart data records) 
        /// as it can be mapped to no specific status. It should not be exposed outside of dal of virtualization Engine.
        /// </summary>
        WithoutStatus = ushort.MaxValue
    }

    /// <summary>
    /// This status is used for alert definition by site admins
    /// each group should be mapped to it's own bit and these bits should be stored in one integer value
    /// so WHERE clause can use bit mask condition
    /// </summary>
    [System.Flags]
    public enum VimManagedStatusFlagged
    {
        //Note. This type is explicitly used inside provisioning package code, altering the values may break the provisioning
        Unknown = 1, // 0X01
        /// <summary>
        /// Bit values differ from VimManagedStatus: Up is 2 here but 1 there. Down and Critical
        /// together give 4 | 16 = 20.
        /// </summary>
        Up = 2, // 0X02
        Down = 4, // 0X04
        Warning = 8, // 0X08
        Critical = 16, // 0X10
        Undefined = 32, // 0X20
        NotLicensed = 64, // 0X40
    }
}
