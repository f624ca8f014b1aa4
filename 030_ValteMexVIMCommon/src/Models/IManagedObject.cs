namespace ValteMex.VIM.Common.Models
{
	/// <summary>
	/// Applied to object that are managed by VMWare or HyperV so that trigger to make objects save and load methods.
	/// </summary>
	public interface IManagedObject
	{
		/// <summary>
		/// Used as the key that save and load use to match a stored object to the hypervisor
		/// object.
		/// </summary>
		string ManagedObjectID { get; set; }
	}
}
