/*
 * Looks up a provider configuration value by key and converts its string to T, falling back to
 * defaultValue when the key is absent, or when the value is null or empty.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ValteMex.Orion.Topology.Calculation.Models;

namespace ValteMex.Orion.Topology.Calculation.Extensions
{
    public static class ProviderConfigExtensions
    {
        public static T GetSettingValueOrDefault<T>(this IEnumerable<ProviderConfig> providerConfigs, string key, T defaultValue)
        {
            try
            {
                // The key comparison is case-sensitive, and the first matching entry wins.
                var configRule = providerConfigs.FirstOrDefault(pc => pc.Key == key);
                return string.IsNullOrEmpty(configRule?.Value) ? defaultValue : (T)System.ComponentModel.TypeDescriptor.GetConverter(typeof(T)).ConvertFromString(configRule.Value);
            }
            catch (NotSupportedException)
            {
                return defaultValue;
            }
        }
    }
}
