/*
 * Lists the sync exception kinds, serialized under their EnumMember strings; no member is zero, so
 * a default-initialized value matches no named kind.
 */
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Synchronization
{
	/// <summary>
	/// Describes the sync exception type
	/// </summary>
	[DataContract(Name = "SyncExceptionType", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
	public enum SyncExceptionType
	{
		[EnumMember(Value = "CredentialConflict")]
		CredentialConflict = 1,
		[EnumMember(Value = "BadCollectionTarget")]
		BadCollectionTarget = 2,
		[EnumMember(Value = "PartialEnvironment")]
		PartialEnvironment = 3,
		[EnumMember(Value = "LicenseExceeded")]
		LicenseExceeded = 4
	}
}
