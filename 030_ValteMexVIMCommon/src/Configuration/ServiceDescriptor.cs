/*
 * Maps one interface type name, the element's key, to an implementing type name; both attributes
 * are required.
 */
using System;
using System.Configuration;

namespace ValteMex.VIM.Common.Configuration
{
    public class ServiceDescriptor : ConfigurationElement
    {
        [ConfigurationProperty("interface", IsRequired = true, IsKey = true)]
        public string InterfaceName
        {
            get { return (string)base["interface"]; }
        }

        [ConfigurationProperty("type", IsRequired = true)]
        public string TypeName
        {
            get { return (string)base["type"]; }
        }

        /// <summary>
        /// Resolves the type on every read, and passing throwOnError as true makes a misspelled
        /// name throw instead of returning null.
        /// </summary>
        public Type Interface
        {
            get { return System.Type.GetType(InterfaceName, true); }
        }

        public Type Type
        {
            get { return System.Type.GetType(TypeName, true); }
        }
    }
}
