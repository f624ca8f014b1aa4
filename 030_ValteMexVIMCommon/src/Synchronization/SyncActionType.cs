/*
 * Defines the onboarding action kinds a sync can request. The data contract serializer writes each
 * kind under its EnumMember string rather than its member name, and the numeric values are grouped
 * in bands of ten.
 */
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Synchronization
{
	/// <summary>
	/// Describes the type of onboard action to be performed
	/// </summary>
	[DataContract(Name = "SyncActionType", Namespace = "http://schemas.valtemex.com/2008/Virtualization")]
	public enum SyncActionType
	{
		[EnumMember(Value = "None")]
		None = 0,
		[EnumMember(Value = "ToggleDataPublishing")]
		ToggleDataPublishing = 1,
		/// <summary>
		/// The wire name keeps the upper-case WMI spelling while the member is TestWmiCredential,
		/// so renaming the member leaves serialized data unchanged, but editing Value changes it.
		/// </summary>
		[EnumMember(Value = "TestWMICredential")]
		TestWmiCredential = 2, 

		[EnumMember(Value = "AddNodeToVim")]
		AddNodeToVim = 10, 

		[EnumMember(Value = "SetPollingToVim")]
		SetPollingToVim = 20, 
		[EnumMember(Value = "SetPollingToVimInVMan")]
		SetPollingToVimInVMan = 21,
		[EnumMember(Value = "SetPollingToVMan")]
		SetPollingToVMan = 22,
		[EnumMember(Value = "PollThroughParentVCenter")]
		PollThroughParentVCenter = 23,
		[EnumMember(Value = "PollThroughParentVCenterAndSetPollingtoVMan")]
		PollThroughParentVCenterAndSetPollingtoVMan = 24,

		[EnumMember(Value = "UseCredentialFromVMan")]
		UseCredentialFromVMan = 30, 
		[EnumMember(Value = "UseCredentialFromVim")]
		UseCredentialFromVim = 31, 

		[EnumMember(Value = "AddNodeAndSetPollingToVMan")]
		AddNodeAndSetPollingToVMan = 40
	}
}
