/*
 * Exposes a block of named text entries as static read-only string properties. Each getter
 * forwards a fixed key to ResourceManager.GetString together with the shared resourceCulture value
 * and returns what that lookup yields. Every getter reads the same two class members, so changing
 * resourceCulture before a read changes which text all of them return. No getter stores its
 * result, so each read repeats the lookup. The properties hold no state of their own and need no
 * call order; entries are listed in character-by-character order of their keys, not numeric order.
 */
namespace ValteMex.Orion.Core.Strings
{
	public partial class Resources
	{
		
		/// <summary>
		/// The string literal passed to GetString, not the property name, selects the stored entry.
		/// Renaming the property leaves the lookup working, while editing the literal points the
		/// getter at a different key. The literal matches the property name in every getter here,
		/// so keep the two in step when adding entries.
		/// </summary>
		public static string XMLDATA_SO0_26 {
			get {
				// The lookup result is returned unchanged, with no default text, trimming or
				// formatting applied in the getter. Callers therefore see exactly the entry stored
				// for the culture held in resourceCulture at the moment of the read.
				return ResourceManager.GetString("XMLDATA_SO0_26", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_27 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_27", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_28 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_28", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_29 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_29", resourceCulture);
			}
		}
		
		/// <summary>
		/// The key XMLDATA_SO0_3 sits between _29 and _30 because keys are compared character by
		/// character. At the differing position '2' is less than '3', so "29" sorts before "3".
		/// Then "3" is a prefix of "30", and the shorter string sorts first.
		/// </summary>
		public static string XMLDATA_SO0_3 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_3", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_30 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_30", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_31 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_31", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_32 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_32", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_33 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_33", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_34 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_34", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_35 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_35", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_36 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_36", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_37 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_37", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_38 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_38", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_39 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_39", resourceCulture);
			}
		}
		
		/// <summary>
		/// The same character ordering places XMLDATA_SO0_4 after _39 and before _40. '3' is less
		/// than '4' at the first differing character, and "4" is a prefix of "40".
		/// </summary>
		public static string XMLDATA_SO0_4 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_4", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_40 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_40", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_41 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_41", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_42 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_42", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_43 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_43", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_44 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_44", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_45 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_45", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_46 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_46", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_47 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_47", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_48 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_48", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_49 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_49", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_50 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_50", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_51 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_51", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_52 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_52", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_53 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_53", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_54 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_54", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_55 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_55", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_56 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_56", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_57 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_57", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_58 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_58", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_59 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_59", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_60 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_60", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_61 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_61", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_62 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_62", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_63 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_63", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_64 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_64", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_65 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_65", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_66 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_66", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_67 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_67", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_68 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_68", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_69 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_69", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_70 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_70", resourceCulture);
			}
		}
		
		public static string XMLDATA_SO0_71 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_71", resourceCulture);
			}
		}
		
		/// <summary>
		/// XMLDATA_SO0_9 comes after _71 because its first digit '9' is greater than '7'. Any later
		/// single-digit key in this series would land after the two-digit keys that start with a
		/// smaller digit.
		/// </summary>
		public static string XMLDATA_SO0_9 {
			get {
				return ResourceManager.GetString("XMLDATA_SO0_9", resourceCulture);
			}
		}
		
		/// <summary>
		/// The XMLDATA_SWIS_ keys follow every XMLDATA_SO0_ key because 'W' is greater than 'O' at
		/// the first differing character. Within them, entries group by the segment after SWIS_:
		/// Alerts, Containers, Report, Volumes. Inside each group they sort again by the final
		/// segment, for example AlertID before AlertMessage before AlertRefID.
		/// </summary>
		public static string XMLDATA_SWIS_Alerts_AlertID {
			get {
				return ResourceManager.GetString("XMLDATA_SWIS_Alerts_AlertID", resourceCulture);
			}
		}
		
		public static string XMLDATA_SWIS_Alerts_AlertMessage {
			get {
				return ResourceManager.GetString("XMLDATA_SWIS_Alerts_AlertMessage", resourceCulture);
			}
		}
		
		public static string XMLDATA_SWIS_Alerts_AlertRefID {
			get {
				return ResourceManager.GetString("XMLDATA_SWIS_Alerts_AlertRefID", resourceCulture);
			}
		}
		
		public static string XMLDATA_SWIS_Alerts_Canned {
			get {
				return ResourceManager.GetString("XMLDATA_SWIS_Alerts_Canned", resourceCulture);
			}
		}
		
		public static string XMLDATA_SWIS_Alerts_Category {
			get {
				return ResourceManager.GetString("XMLDATA_SWIS_Alerts_Category", resourceCulture);
			}
		}
		
		public static string XMLDATA_SWIS_Alerts_CreatedBy {
			get {
				return ResourceManager.GetString("XMLDATA_SWIS_Alerts_CreatedBy", resourceCulture);
			}
		}
		
		public static string XMLDATA_SWIS_Alerts_Enabled {
			get {
				return ResourceManager.GetString("XMLDATA_SWIS_Alerts_Enabled", resourceCulture);
			}
		}
		
		public static string XMLDATA_SWIS_Alerts_Frequency {
			get {
				return ResourceManager.GetString("XMLDATA_SWIS_Alerts_Frequency", resourceCulture);
			}
		}
		
		public static string XMLDATA_SWIS_Alerts_LastEdit {
			get {
				return ResourceManager.GetString("XMLDATA_SWIS_Alerts_LastEdit", resourceCulture);
			}
		}
		
		public static string XMLDATA_SWIS_Alerts_Name {
			get {
				return ResourceManager.GetString("XMLDATA_SWIS_Alerts_Name", resourceCulture);
			}
		}
		
		/// <summary>
		/// NotificationSettings precedes NotifyEnabled because the strings first differ at 'c'
		/// versus 'y', and 'c' is the smaller character. A new key in this group must follow the
		/// same comparison to stay in listing order.
		/// </summary>
		public static string XMLDATA_SWIS_Alerts_NotificationSettings {
			get {
				return ResourceManager.GetString("XMLDATA_SWIS_Alerts_NotificationSettings", resourceCulture);
			}
		}
		
		public static string XMLDATA_SWIS_Alerts_NotifyEnabled {
			get {
				return ResourceManager.GetString("XMLDATA_SWIS_Alerts_NotifyEnabled", resourceCulture);
			}
		}
		
		public static string XMLDATA_SWIS_Alerts_ObjectType {
			get {
				return ResourceManager.GetString("XMLDATA_SWIS_Alerts_ObjectType", resourceCulture);
			}
		}
		
		public static string XMLDATA_SWIS_Alerts_Reset {
			get {
				return ResourceManager.GetString("XMLDATA_SWIS_Alerts_Reset", resourceCulture);
			}
		}
		
		public static string XMLDATA_SWIS_Alerts_Severity {
			get {
				return ResourceManager.GetString("XMLDATA_SWIS_Alerts_Severity", resourceCulture);
			}
		}
		
		public static string XMLDATA_SWIS_Alerts_Trigger {
			get {
				return ResourceManager.GetString("XMLDATA_SWIS_Alerts_Trigger", resourceCulture);
			}
		}
		
		/// <summary>
		/// The Containers group starts here. 'C' is greater than 'A', so it follows Alerts, and its
		/// three entries sort as IsDeleted, PollingEnabled, StatusCalculator.
		/// </summary>
		public static string XMLDATA_SWIS_Containers_IsDeleted {
			get {
				return ResourceManager.GetString("XMLDATA_SWIS_Containers_IsDeleted", resourceCulture);
			}
		}
		
		public static string XMLDATA_SWIS_Containers_PollingEnabled {
			get {
				return ResourceManager.GetString("XMLDATA_SWIS_Containers_PollingEnabled", resourceCulture);
			}
		}
		
		public static string XMLDATA_SWIS_Containers_StatusCalculator {
			get {
				return ResourceManager.GetString("XMLDATA_SWIS_Containers_StatusCalculator", resourceCulture);
			}
		}
		
		/// <summary>
		/// The Report group sits between Containers and Volumes by the same first-letter ordering.
		/// Definition, OrionFeatureName and ReportID follow one another alphabetically.
		/// </summary>
		public static string XMLDATA_SWIS_Report_Definition {
			get {
				return ResourceManager.GetString("XMLDATA_SWIS_Report_Definition", resourceCulture);
			}
		}
		
		public static string XMLDATA_SWIS_Report_OrionFeatureName {
			get {
				return ResourceManager.GetString("XMLDATA_SWIS_Report_OrionFeatureName", resourceCulture);
			}
		}
		
		public static string XMLDATA_SWIS_Report_ReportID {
			get {
				return ResourceManager.GetString("XMLDATA_SWIS_Report_ReportID", resourceCulture);
			}
		}
		
		/// <summary>
		/// The Volumes group is the last of the SWIS_ keys. Its entries keep the character
		/// ordering, so DeviceId precedes DiskSerialNumber because 'e' is less than 'i'.
		/// </summary>
		public static string XMLDATA_SWIS_Volumes_DeviceId {
			get {
				return ResourceManager.GetString("XMLDATA_SWIS_Volumes_DeviceId", resourceCulture);
			}
		}
		
		public static string XMLDATA_SWIS_Volumes_DiskSerialNumber {
			get {
				return ResourceManager.GetString("XMLDATA_SWIS_Volumes_DiskSerialNumber", resourceCulture);
			}
		}
		
		public static string XMLDATA_SWIS_Volumes_InterfaceType {
			get {
				return ResourceManager.GetString("XMLDATA_SWIS_Volumes_InterfaceType", resourceCulture);
			}
		}
		
		public static string XMLDATA_SWIS_Volumes_NodeID {
			get {
				return ResourceManager.GetString("XMLDATA_SWIS_Volumes_NodeID", resourceCulture);
			}
		}
		
		/// <summary>
		/// OrionIdColumn precedes OrionIdPrefix because the strings first differ at 'C' versus 'P'.
		/// Both getters read their own key independently and share nothing but the lookup members.
		/// </summary>
		public static string XMLDATA_SWIS_Volumes_OrionIdColumn {
			get {
				return ResourceManager.GetString("XMLDATA_SWIS_Volumes_OrionIdColumn", resourceCulture);
			}
		}
		
		public static string XMLDATA_SWIS_Volumes_OrionIdPrefix {
			get {
				return ResourceManager.GetString("XMLDATA_SWIS_Volumes_OrionIdPrefix", resourceCulture);
			}
		}
		
		/// <summary>
		/// The SCSI-prefixed keys sort among themselves by the segment after SCSI. ControllerId,
		/// LunId, PortId, PortOffset and TargetId follow one another in that order.
		/// </summary>
		public static string XMLDATA_SWIS_Volumes_SCSIControllerId {
			get {
				return ResourceManager.GetString("XMLDATA_SWIS_Volumes_SCSIControllerId", resourceCulture);
			}
		}
		
		public static string XMLDATA_SWIS_Volumes_SCSILunId {
			get {
				return ResourceManager.GetString("XMLDATA_SWIS_Volumes_SCSILunId", resourceCulture);
			}
		}
		
		public static string XMLDATA_SWIS_Volumes_SCSIPortId {
			get {
				return ResourceManager.GetString("XMLDATA_SWIS_Volumes_SCSIPortId", resourceCulture);
			}
		}
		
		public static string XMLDATA_SWIS_Volumes_SCSIPortOffset {
			get {
				return ResourceManager.GetString("XMLDATA_SWIS_Volumes_SCSIPortOffset", resourceCulture);
			}
		}
		
		public static string XMLDATA_SWIS_Volumes_SCSITargetId {
			get {
				return ResourceManager.GetString("XMLDATA_SWIS_Volumes_SCSITargetId", resourceCulture);
			}
		}
		
		/// <summary>
		/// StatusIcon comes after SCSITargetId because ordering is by character code. Uppercase 'C'
		/// (0x43) is less than lowercase 't' (0x74), so every SCSI key precedes Status even though
		/// a case-insensitive sort would not place them the same way.
		/// </summary>
		public static string XMLDATA_SWIS_Volumes_StatusIcon {
			get {
				return ResourceManager.GetString("XMLDATA_SWIS_Volumes_StatusIcon", resourceCulture);
			}
		}
		
		public static string XMLDATA_SWIS_Volumes_VolumeIndex {
			get {
				return ResourceManager.GetString("XMLDATA_SWIS_Volumes_VolumeIndex", resourceCulture);
			}
		}
		
		/// <summary>
		/// VolumeType precedes VolumeTypeIcon because it is a prefix of that key. The two getters
		/// read separate entries; reading one has no effect on the other.
		/// </summary>
		public static string XMLDATA_SWIS_Volumes_VolumeType {
			get {
				return ResourceManager.GetString("XMLDATA_SWIS_Volumes_VolumeType", resourceCulture);
			}
		}
		
		public static string XMLDATA_SWIS_Volumes_VolumeTypeIcon {
			get {
				return ResourceManager.GetString("XMLDATA_SWIS_Volumes_VolumeTypeIcon", resourceCulture);
			}
		}
		
		/// <summary>
		/// The XMLDATA_TK0_ key follows the SWIS_ keys because 'T' is greater than 'S'. It precedes
		/// the TM0_ series because 'K' is less than 'M'.
		/// </summary>
		public static string XMLDATA_TK0_1 {
			get {
				return ResourceManager.GetString("XMLDATA_TK0_1", resourceCulture);
			}
		}
		
		/// <summary>
		/// The TM0_ series starts with the shortest key. Each following key that extends it, such
		/// as _10 and then _100, sorts directly after it because a prefix always sorts before the
		/// longer string.
		/// </summary>
		public static string XMLDATA_TM0_1 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_10 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_10", resourceCulture);
			}
		}
		
		/// <summary>
		/// XMLDATA_TM0_100 sorts after _10 because it extends it. Four-digit keys beginning "100"
		/// then come before _101, since "1001" and "100" share the prefix "100".
		/// </summary>
		public static string XMLDATA_TM0_100 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_100", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1001 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1001", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1002 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1002", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1003 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1003", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1004 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1004", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1005 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1005", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1006 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1006", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1007 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1007", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1008 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1008", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1009 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1009", resourceCulture);
			}
		}
		
		/// <summary>
		/// XMLDATA_TM0_101 appears after _1009 rather than after _100. Comparing "1009" with "101",
		/// the third characters are '0' and '1', so every key beginning "100" sorts first. The same
		/// pattern repeats for _102 through _109, each followed by its ten four-digit keys.
		/// </summary>
		public static string XMLDATA_TM0_101 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_101", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1010 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1010", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1011 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1011", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1012 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1012", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1013 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1013", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1014 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1014", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1015 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1015", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1016 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1016", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1017 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1017", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1018 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1018", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1019 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1019", resourceCulture);
			}
		}
		
		/// <summary>
		/// XMLDATA_TM0_102 follows _1019 for the same reason: at the third character, '1' in "1019"
		/// is less than '2' in "102". The block of keys beginning "102" then continues from _1020.
		/// </summary>
		public static string XMLDATA_TM0_102 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_102", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1020 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1020", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1021 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1021", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1022 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1022", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1023 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1023", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1024 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1024", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1025 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1025", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1026 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1026", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1027 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1027", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1028 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1028", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1029 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1029", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_103 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_103", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1030 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1030", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1031 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1031", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1032 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1032", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1033 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1033", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1034 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1034", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1035 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1035", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1036 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1036", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1037 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1037", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1038 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1038", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1039 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1039", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_104 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_104", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1040 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1040", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1041 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1041", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1042 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1042", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1043 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1043", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1044 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1044", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1045 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1045", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1046 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1046", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1047 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1047", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1048 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1048", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1049 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1049", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_105 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_105", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1050 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1050", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1051 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1051", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1052 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1052", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1053 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1053", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1054 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1054", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1055 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1055", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1056 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1056", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1057 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1057", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1058 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1058", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1059 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1059", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_106 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_106", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1060 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1060", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1061 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1061", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1062 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1062", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1063 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1063", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1064 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1064", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1065 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1065", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1066 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1066", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1067 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1067", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1068 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1068", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1069 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1069", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_107 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_107", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1070 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1070", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1071 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1071", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1072 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1072", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1073 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1073", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1074 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1074", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1075 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1075", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1076 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1076", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1077 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1077", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1078 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1078", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1079 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1079", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_108 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_108", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1080 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1080", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1081 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1081", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1082 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1082", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1083 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1083", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1084 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1084", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1085 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1085", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1086 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1086", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1087 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1087", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1088 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1088", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1089 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1089", resourceCulture);
			}
		}
		
		/// <summary>
		/// XMLDATA_TM0_109 follows _1089, and its own four-digit keys run from _1090 up to _1095,
		/// the last entry. A new key placed after it keeps the listing order only if it compares
		/// greater than "XMLDATA_TM0_1095" character by character.
		/// </summary>
		public static string XMLDATA_TM0_109 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_109", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1090 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1090", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1091 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1091", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1092 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1092", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1093 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1093", resourceCulture);
			}
		}
		
		public static string XMLDATA_TM0_1094 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1094", resourceCulture);
			}
		}
		
		/// <summary>
		/// This getter behaves like every other entry: it reads its key on each access with the
		/// current resourceCulture. Nothing in the getters depends on their position, so the order
		/// only affects where an entry is found when reading the listing.
		/// </summary>
		public static string XMLDATA_TM0_1095 {
			get {
				return ResourceManager.GetString("XMLDATA_TM0_1095", resourceCulture);
			}
		}
	}
}
