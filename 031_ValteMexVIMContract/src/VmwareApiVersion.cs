namespace ValteMex.VIM.Contract
{
    /// <summary>
    /// Enum of VMware API versions. Value has to be multiply of 10.
    /// Value is used for comparing, so new API version has to have greater value than the previous one,
    /// therefore if the new version would like 2.6 that value is 26 but if it would be 3.0 than the value would be calculated for 2.9 (e.g. so to be 29)
    /// </summary>
    public enum VmwareApiVersion
    {
        /// <summary>
        /// Values are compared numerically, so each new version needs a value greater than every
        /// earlier one.
        /// </summary>
        VmwareNotSpecified = -2,
        Unknown = -1,
        All = 0,
        Earlier25 = 10,
        Version25 = 25,
        Version25u2 = 26,
        Version40 = 40,
        Version41 = 41,
        /// <summary>
        /// Newer is set far above the real versions so it always compares as the highest.
        /// </summary>
        Newer = 9999
    }
}
