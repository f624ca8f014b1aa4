using System;
using System.Reflection;
using System.Resources;

namespace ValteMex.Internationalization.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Label of the member from the resources named by the enum's LocalizedByResource attribute,
        /// or null when the enum has no such attribute or the resources hold no label.
        /// </summary>
        public static string LocalizedLabel(this Enum value)
        {
            var attribute = (LocalizedByResourceAttribute)Attribute.GetCustomAttribute(value.GetType(), typeof(LocalizedByResourceAttribute));
            if (attribute == null || attribute.ResourceType == null)
                return null;

            var property = attribute.ResourceType.GetProperty("ResourceManager", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            var resourceManager = property != null ? property.GetValue(null, null) as ResourceManager : null;
            if (resourceManager == null)
                return null;

            return resourceManager.GetString(attribute.ResourcePrefix + "_" + value.ToString("G"));
        }
    }
}
