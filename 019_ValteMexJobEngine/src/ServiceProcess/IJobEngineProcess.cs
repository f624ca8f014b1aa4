/*
 * Contract exposing the job engine process path as a string.
 */
namespace ValteMex.JobEngine.ServiceProcess
{
	public interface IJobEngineProcess
	{
	    string GetProcessPath();
	}
}
