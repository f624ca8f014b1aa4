/*
 * Names a plug-in's config file, which PluginHelper reads when it builds the plug-in's AppDomain.
 */
using System;

namespace ValteMex.VIM.Contract
{
    public class ExtensionSettingsAttribute : Attribute
    {
        public string ConfigurationFile { get; set; }
    }
}
