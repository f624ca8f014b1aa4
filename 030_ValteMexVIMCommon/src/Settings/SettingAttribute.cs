/*
 * Marks a settings property with its default, a server-override flag and a description.
 */
using System;

namespace ValteMex.Settings
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class SettingAttribute : Attribute
    {
        public object Default { get; set; }

        public bool AllowServerOverride { get; set; }

        public string Description { get; set; }
    }
}
