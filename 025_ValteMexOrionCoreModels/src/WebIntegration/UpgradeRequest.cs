/*
 * Describes an installation for an upgrade request: one database, one operating system and a list
 * of products, each in its own contract class under the same namespace.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.WebIntegration
{
    [DataContract(Name="UpgradeRequest", Namespace = "http://schemas.valtemex.com/2008/Orion/Web/Integration")]
    public class UpgradeRequest
    {
        public DatabaseContract Database { get; set; }

        public OperatingSystemContract OperatingSystem { get; set; }

        public IList<ProductContract> Products { get; set;}
    }

    /// <summary>
    /// Database name, version, level and edition, all kept as unparsed strings.
    /// </summary>
    [DataContract(Name = "DatabaseContract", Namespace = "http://schemas.valtemex.com/2008/Orion/Web/Integration")]
    public class DatabaseContract
    {
        public string Name { get; set; }

        public string Version { get; set; }

        public string Level { get; set; }

        public string Edition { get; set; }
    }

    /// <summary>
    /// Bits is a string like the other fields, so no numeric check is made.
    /// </summary>
    [DataContract(Name = "OperatingSystemContract", Namespace = "http://schemas.valtemex.com/2008/Orion/Web/Integration")]
    public class OperatingSystemContract
    {
        public string Name { get; set; }

        public string Version { get; set; }

        public string ServicePack { get; set; }

        public string Edition { get; set; }

        public string Bits { get; set; }
    }

    /// <summary>
    /// Identifies one installed product by its full name, short name and public version.
    /// </summary>
    [DataContract(Name = "ProductContract", Namespace = "http://schemas.valtemex.com/2008/Orion/Web/Integration")]
    public class ProductContract
    {
        public string ProductName { get; set; }

        public string ProductShortName { get; set; }

        public string PublicVersion { get; set; }
    }
}
