/*
 * Base activity whose subclasses each implement an Invoke that works on a whole discovery run.
 */
using ValteMex.Orion.Discovery.Contract.Inventory;

namespace ValteMex.Orion.Discovery.Contract.PostProcessing
{
    public abstract class PostProcessingTask : Activity
    {
        protected PostProcessingTask()
        {
        }

        public abstract void Invoke(DiscoveryRun discoveryRun);
    }
}
