/*
 * Marks a settings class with the group name given to its constructor.
 */
using System;

namespace ValteMex.Settings
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class SettingGroupAttribute : Attribute
    {
        public SettingGroupAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
