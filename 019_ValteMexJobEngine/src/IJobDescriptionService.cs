/*
 * Host service that gives a running job its JobDescription.
 */
namespace ValteMex.JobEngine
{
    public interface IJobDescriptionService
    {
        JobDescription JobDescription { get; }
    }
}
