/*
 * Property contract for a VMware node: ids, product name and version, optional service URI and
 * credential ids, status and polling source.
 */
namespace ValteMex.VIM.Common.Models
{
	public interface IVMwareNode
	{
		int ID { get; set; }
		int? NodeID { get; set; }
		string VMwareProductName { get; set; }
		string VMwareProductVersion { get; set; }
		long? ServiceURIID { get; set; }
		long? CredentialID { get; set; }
		HostStatus HostStatus { get; set; }
		/// <summary>
		/// This is the only get-only member here.
		/// </summary>
		HostPollingMethod PollingMethod { get; }
		VimManagedStatus ManagedStatus { get; set; }
		string ManagedStatusMessage { get; set; }
		string TriggeredAlarmDescription { get; set; }
		PollingSource PollingSource { get; set; }		
	}
}
