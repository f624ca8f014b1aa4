/*
 * Base for result processors: Initialize stores the shared service container and sets
 * isInitialized, and each subclass supplies its name and its Process step, which can use
 * sharedServices after initialization.
 */
using ValteMex.Orion.Topology.Common.CodeStructures;
using ValteMex.Orion.Topology.Framework.Engine;


namespace ValteMex.Orion.Topology.Calculation.ResultProcessors
{
    public abstract class CalculationResultProcessorBase : ICalculationResultProcessor
    {
        protected GenericServiceContainer sharedServices;

        protected bool isInitialized = false;

        public abstract void Process(Result calculationResult);

        public abstract string ProcessorName { get; }

        public virtual void Initialize(GenericServiceContainer serviceContainer)
        {
            if (serviceContainer == null)
            {
                // The check runs before any field is set, so isInitialized stays false on a null
                // container.
                throw new System.ArgumentNullException("serviceContainer");
            }

            sharedServices = serviceContainer;
            isInitialized = true;
        }
    }
}
