/*
 * Contract for creating a link mapper generator, or finding its type, from a description.
 */
using System;
using ValteMex.Orion.Topology.Calculation.LinkMappers.Generators;

namespace ValteMex.Orion.Topology.Calculation
{
    public interface ILinkMappersFactory
    {
        ILinkMapperGenerator Create(string description);

        Type GetTypeByDescription(string description);
    }
}
