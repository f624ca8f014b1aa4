using System;
using System.Collections;

namespace ValteMex.Orion.Web
{
    /// <summary>
    /// The properties of a resource: names (ignoring case) to values.
    /// </summary>
    public class ResourcePropertyCollection : Hashtable
    {
        public ResourcePropertyCollection()
            : base(StringComparer.OrdinalIgnoreCase)
        {
        }
    }
}
