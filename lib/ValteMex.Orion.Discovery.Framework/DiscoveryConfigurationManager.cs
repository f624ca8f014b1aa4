using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Discovery.Contract.Configuration;
using ValteMex.Orion.Discovery.Contract.Interfaces;

namespace ValteMex.Orion.Discovery.Framework
{
    /// <summary>
    /// The configuration of one discovery process: named sections and the plugin job descriptions.
    /// </summary>
    public class DiscoveryConfigurationManager : IConfigurationManager
    {
        private readonly Dictionary<string, DiscoveryConfigurationSection> sections = new Dictionary<string, DiscoveryConfigurationSection>(StringComparer.OrdinalIgnoreCase);
        private readonly List<DiscoveryPluginJobDescriptionBase> jobDescriptions = new List<DiscoveryPluginJobDescriptionBase>();

        /// <summary>
        /// A section name can be added once; a second section of that name throws.
        /// </summary>
        public void AddSection(string name, DiscoveryConfigurationSection section)
        {
            if (section == null)
                throw new ArgumentNullException("section");

            sections.Add(name, section);
        }

        public void AddJobDescription(DiscoveryPluginJobDescriptionBase jobDescription)
        {
            if (jobDescription == null)
                throw new ArgumentNullException("jobDescription");

            jobDescriptions.Add(jobDescription);
        }

        /// <summary>
        /// Returns null for a section that was never added.
        /// </summary>
        public DiscoveryConfigurationSection GetSection(string name)
        {
            DiscoveryConfigurationSection section;
            return sections.TryGetValue(name, out section) ? section : null;
        }

        public T GetJobDescription<T>() where T : DiscoveryPluginJobDescriptionBase
        {
            return jobDescriptions.OfType<T>().FirstOrDefault();
        }
    }
}
