/*
 * Turns package files into Package objects. LoadRepository finds every file named Package.xml
 * under a folder, at any depth, and hands each one to Load. Load checks Id and Version, then
 * builds the package with its dependencies, database tasks and menu items. It replaces ${name}
 * placeholders in scripts and menu texts from the variables dictionary. Several versions of one Id
 * are all returned here; PackageManager keeps the highest.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using ValteMex.Logging;
using ValteMex.Packaging.Contract;
using ValteMex.Packaging.Contract.PostActions.MenuItems;
using ValteMex.Packaging.Core.PostActions.Database;

namespace ValteMex.Packaging.Core.Loaders
{
    /// <summary>
    /// Reads package files:
    /// &lt;Package Id="..." Version="1.0" Feature="..."&gt; with Dependency (Id), Database (Id, Order;
    /// BeforeAction and UninstallAction scripts) and MenuItem (Id, Name, Description, Action,
    /// NewWindow; AssignmentRule elements) children. ${name} in the values stands for the variable.
    /// </summary>
    public static class PackageXmlLoader
    {
        public const string PackageFileName = "Package.xml";

        private static readonly Log log = new Log();
        /// <summary>
        /// Matches ${name} with a non-empty name up to the first closing brace; "${a}${b}" gives
        /// two matches, a and b.
        /// </summary>
        private static readonly Regex variable = new Regex(@"\$\{(?<name>[^}]+)\}", RegexOptions.Compiled);

        /// <summary>
        /// Every package file under the repository folder; no folder means no packages.
        /// </summary>
        public static List<Package> LoadRepository(string directory, IDictionary<string, string> variables)
        {
            if (!Directory.Exists(directory))
            {
                log.WarnFormat("Package repository {0} not found.", directory);
                return new List<Package>();
            }

            // Only files named exactly Package.xml are read, in all subfolders; an exception from
            // Load for any one file ends the whole call.
            return Directory.GetFiles(directory, PackageFileName, SearchOption.AllDirectories)
                .Select(file => Load(file, variables))
                .ToList();
        }

        public static Package Load(string file, IDictionary<string, string> variables)
        {
            XElement root = XDocument.Load(file).Root;
            string id = (string)root.Attribute("Id");
            string version = (string)root.Attribute("Version");
            // Both attributes must be present and non-empty; new Version below still throws on
            // text it cannot parse, such as "1", which has no minor part.
            if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(version))
            {
                throw new InvalidDataException(string.Format("Package file {0} has no Id or Version.", file));
            }

            // A variable that is not known stays in the text as it is.
            Func<string, string> expand = text => text == null ? null : variable.Replace(text, m =>
            {
                string value;
                // The lookup uses the dictionary's own comparer; with {"Db": "Main"}, "USE ${Db};
                // ${X}" becomes "USE Main; ${X}".
                return variables.TryGetValue(m.Groups["name"].Value, out value) ? value : m.Value;
            });

            // The Guid casts throw when a Database or MenuItem has no Id or one that is not a
            // GUID. Order defaults to 0 and NewWindow to false. Missing scripts become empty
            // strings, while missing menu texts stay null. A Dependency element without Id adds
            // null to Dependencies.
            return new Package
            {
                Id = id,
                Version = new Version(version),
                File = file,
                Feature = (string)root.Attribute("Feature"),
                Dependencies = root.Elements("Dependency").Select(d => (string)d.Attribute("Id")).ToList(),
                DatabaseTasks = root.Elements("Database").Select(d => new DatabaseTask
                {
                    Id = (Guid)d.Attribute("Id"),
                    PackageId = id,
                    Order = (int?)d.Attribute("Order") ?? 0,
                    BeforeActionSqlScript = expand((string)d.Element("BeforeAction")) ?? string.Empty,
                    UninstallActionSqlScript = expand((string)d.Element("UninstallAction")) ?? string.Empty
                }).ToList(),
                MenuItems = root.Elements("MenuItem").Select(m => new MenuItem
                {
                    Id = (Guid)m.Attribute("Id"),
                    Name = expand((string)m.Attribute("Name")),
                    Description = expand((string)m.Attribute("Description")),
                    Action = expand((string)m.Attribute("Action")),
                    NewWindow = (bool?)m.Attribute("NewWindow") ?? false,
                    AssignmentRules = m.Elements("AssignmentRule").Select(r => new AssignmentRule
                    {
                        MenuBarName = (string)r.Attribute("MenuBarName"),
                        ReferenceMenuItem = (string)r.Attribute("ReferenceMenuItem"),
                        InsertAfter = (string)r.Attribute("InsertAfter"),
                        InsertBefore = (string)r.Attribute("InsertBefore")
                    }).ToList()
                }).ToList()
            };
        }
    }
}
