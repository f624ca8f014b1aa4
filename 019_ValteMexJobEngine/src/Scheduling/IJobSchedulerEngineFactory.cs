/*
 * Factory that creates a scheduler engine from a custom credential handler.
 */
namespace ValteMex.JobEngine.Scheduling
{
	public interface IJobSchedulerEngineFactory
	{
		IJobSchedulerEngine Create(ICredentialHandler customCredentialHandler);
	}
}
