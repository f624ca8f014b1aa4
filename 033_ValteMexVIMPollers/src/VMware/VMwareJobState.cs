/*
 * Lists the three possible outcomes of a VMware job.
 */
namespace ValteMex.VIM.Pollers.VMware
{
	public enum VMwareJobState
	{
		Success,
		BadCredentials,
		Error
	}
}
