/*
 * Obsolete subclass of DiscoveredHyperVFeatureModel with no members of its own; the attribute
 * points to the contract type.
 */
using System;
using ValteMex.VIM.Contract.Model;

namespace ValteMex.VIM.DiscoveryPlugin.Model
{
    [Obsolete("Use ValteMex.VIM.Contract.Model.DiscoveredHyperVFeatureModel instead.")]
    public class DiscoveredHyperVFeature : DiscoveredHyperVFeatureModel
    {
    }
}
