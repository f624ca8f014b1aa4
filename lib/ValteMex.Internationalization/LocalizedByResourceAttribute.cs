using System;

namespace ValteMex.Internationalization
{
    /// <summary>
    /// Names the resource class and the key prefix that hold the labels of an enum's members;
    /// a member's label is stored under "Prefix_Member".
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum, AllowMultiple = false, Inherited = false)]
    public sealed class LocalizedByResourceAttribute : Attribute
    {
        public LocalizedByResourceAttribute(Type resourceType, string resourcePrefix)
        {
            ResourceType = resourceType;
            ResourcePrefix = resourcePrefix;
        }

        public Type ResourceType { get; private set; }

        public string ResourcePrefix { get; private set; }
    }
}
