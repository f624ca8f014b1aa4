namespace ValteMex.VIM.Common.Enums
{
	/// <summary>
	/// Web user permission names.
	/// </summary>
	public enum WebUserPermissionNames
	{
		/// <summary>
		/// Embed VIM resources.
		/// </summary>
		AllowVManEmbedded = 0,

		/// <summary>
		/// Edit VIM in web console.
		/// </summary>
		AllowVManData = 1,

		/// <summary>
		/// Manage virtual machines.
		/// </summary>
		AllowPowerManagement = 2,

		/// <summary>
		/// Management snapshots.
		/// </summary>
		AllowSnapshotManagement = 3,

		/// <summary>
		/// Management resources settings.
		/// </summary>
		AllowResourcesSettingsManagement = 4,

		/// <summary>
		/// Delete VM permission.
		/// </summary>
		AllowDeleteVMAction = 5,

		/// <summary>
		/// Allow VM migration.
		/// </summary>
		AllowMigrationManagement = 6
	}
}
