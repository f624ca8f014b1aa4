using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ValteMex.Packaging.Core.Loaders;

namespace ValteMex.Packaging.Core
{
    /// <summary>
    /// The packages that the last update installed: one Package element (Id, Version, File) each,
    /// in the order they install, a package after those it depends on. No file means none.
    /// </summary>
    public static class CurrentState
    {
        public static List<Package> Load(string file)
        {
            if (!File.Exists(file))
            {
                return new List<Package>();
            }

            return XDocument.Load(file).Root.Elements("Package")
                .Select(p => new Package
                {
                    Id = (string)p.Attribute("Id"),
                    Version = new Version((string)p.Attribute("Version")),
                    File = (string)p.Attribute("File")
                })
                .ToList();
        }

        /// <summary>
        /// The installed packages read from their files.
        /// </summary>
        public static List<Package> LoadPackages(string file, IDictionary<string, string> variables)
        {
            return Load(file).Select(p => PackageXmlLoader.Load(p.File, variables)).ToList();
        }

        public static void Save(string file, IEnumerable<Package> packages)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            new XDocument(new XElement("CurrentState",
                packages.Select(p => new XElement("Package",
                    new XAttribute("Id", p.Id),
                    new XAttribute("Version", p.Version),
                    new XAttribute("File", p.File))))).Save(file);
        }
    }
}
