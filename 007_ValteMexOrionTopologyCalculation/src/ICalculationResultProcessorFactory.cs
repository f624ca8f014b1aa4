/*
 * Contract for creating a calculation result processor, or finding its type, from a description.
 */
using System;
using ValteMex.Orion.Topology.Calculation.ResultProcessors;

namespace ValteMex.Orion.Topology.Calculation
{
    public interface ICalculationResultProcessorFactory
    {
        ICalculationResultProcessor Create(string description);

        Type GetTypeByDescription(string description);
    }
}
