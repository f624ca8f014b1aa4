/*
 * Contract for creating a link providers generator, or finding its type, from a description.
 */
using System;
using ValteMex.Orion.Topology.Calculation.LinkProviders.Generators;

namespace ValteMex.Orion.Topology.Calculation
{
    public interface ILinkProvidersFactory
    {
        ILinkProvidersGenerator Create(string description);

        Type GetTypeByDescription(string description);
    }
}
