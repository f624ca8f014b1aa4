/*
 * Contract for a handler, identified by ProcessorName, that processes a calculation Result and is
 * set up through Initialize with a service container.
 */
using ValteMex.Orion.Topology.Common.CodeStructures;
using ValteMex.Orion.Topology.Framework.Engine;

namespace ValteMex.Orion.Topology.Calculation.ResultProcessors
{
    public interface ICalculationResultProcessor
    {
        void Process(Result calculationResult);

        void Initialize(GenericServiceContainer serviceContainer);
        string ProcessorName { get; }
    }
}
