/*
 * Handler signature for events that pass JobAvailableEventArgs.
 */
namespace ValteMex.JobEngine
{
    public delegate void JobAvailableEventHandler(object sender, JobAvailableEventArgs e);
}
