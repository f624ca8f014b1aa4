namespace ValteMex.VIM.Common.Synchronization
{
    /// <summary>
    /// Describes the way how exception with the onboarding process was resolved, eg. using credentials from Orion or
    /// vCenter's fallback mode.
    /// </summary>
    public enum SyncExceptionResolveMode
    {
        /// <summary>
        /// Not a DataContract, so this enum is not exchanged as a contract like the other two.
        /// </summary>
        NotSelected = 0,

        /// <summary>
        /// Values are grouped by tens per exception type: 1-3 credential, 10-11 collection target,
        /// 20-21 partial environment.
        /// </summary>
        CredentialConflictUseOrionCredential = 1,
        CredentialConflictUseVManCredential = 2,
        CredentialConflictIgnore = 3,

        BadCollectionTargetPollParent = 10,
        BadCollectionTargetIgnore = 11,

        PartialEnvironmentChangeSource = 20,
        PartialEnvironmentIgnore = 21
    }
}
