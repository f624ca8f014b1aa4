/*
 * Creates an object from configuration: it looks up the ProviderConfig whose Key equals configName
 * and resolves its Value with Type.GetType. It returns null when no key matches or the type name
 * does not resolve.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Topology.Calculation.Models;

namespace ValteMex.Orion.Topology.Calculation
{
    public class ConfigObjectTypeFactory
    {
        public static T CreateInstanse<T>(List<ProviderConfig> dataProviderConfig, string configName) where T : class
        {
            // String.Equals is ordinal and case-sensitive, and when keys repeat, only the first
            // match in the list counts.
            var knownInterfaceProvider = dataProviderConfig.FirstOrDefault(p => p.Key.Equals(configName));

            if (knownInterfaceProvider != null)
            {
                Type providerType = Type.GetType(knownInterfaceProvider.Value);
                if (providerType != null)
                {
                    // Needs a public parameterless constructor, and the cast throws if the created
                    // type is not a T.
                    return (T)Activator.CreateInstance(providerType);
                }
            }

            return null;
        }
    }

}
