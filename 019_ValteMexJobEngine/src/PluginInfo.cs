/*
 * Describes one plug-in by assembly name, display name and root path, loaded from an XML manifest
 * whose root element is plugin. FromXml reads the three required child elements through
 * GetElementValue, which throws an XmlException when an element is absent or has no text. It then
 * sets the two optional settings. Equality compares only the three required values and ignores
 * case.
 */
using System;
using System.Xml;
using log4net;

namespace ValteMex.JobEngine
{
    public class PluginInfo
    {
        private string assemblyName;
        private string name;
        private string rootPath;

        public PluginInfo(string assemblyName, string name, string rootPath)
        {
            if (assemblyName == null)
            {
                throw new ArgumentNullException("assemblyName");
            }
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            if (rootPath == null)
            {
                throw new ArgumentNullException("rootPath");
            }

            this.assemblyName = assemblyName;
            this.name = name;
            this.rootPath = rootPath;
        }

        public string AssemblyName
        {
            get { return this.assemblyName; }
        }

        public string Name
        {
            get { return this.name; }
        }
        
        public string RootPath
        {
            get { return this.rootPath; }
        }

        /// <summary>
        /// Extra folder the plug-in's dependencies are loaded from; null when the manifest has
        /// none.
        /// </summary>
        public string AssemblyResolvePath { get; private set; }

        /// <summary>
        /// The plug-in's jobs run in 64-bit workers.
        /// </summary>
        public bool Prefer64Worker { get; private set; }

        public override bool Equals(object obj)
        {
            PluginInfo other = obj as PluginInfo;

            if (other == null)
            {
                return false;
            }

            // Because case is ignored, MyPlugin.dll and myplugin.DLL count as the same assembly.
            // AssemblyResolvePath and Prefer64Worker play no part in the comparison.
            if (!AssemblyName.Equals(other.AssemblyName, StringComparison.OrdinalIgnoreCase))
                return false;
            if (!Name.Equals(other.Name, StringComparison.OrdinalIgnoreCase))
                return false;
            if (!RootPath.Equals(other.RootPath, StringComparison.OrdinalIgnoreCase))
                return false;
            return true;
        }

        public static PluginInfo FromXml(System.IO.Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            XmlDocument document = new XmlDocument();
            document.Load(stream);

            string assemblyName = GetElementValue(document, "assemblyName");
            string rootPath = GetElementValue(document, "rootPath");
            string name = GetElementValue(document, "name");

            // These elements are optional: when one is absent, AssemblyResolvePath stays null and
            // Prefer64Worker stays false.
            XmlNode assemblyResolvePath = document.SelectSingleNode("/plugin/assemblyResolvePath/text()");
            XmlNode prefer64Worker = document.SelectSingleNode("/plugin/prefer64Worker/text()");

            // XmlConvert.ToBoolean accepts true, false, 1 and 0, with surrounding whitespace
            // allowed. It throws a FormatException for any other text, such as True.
            return new PluginInfo(assemblyName, name, rootPath)
            {
                AssemblyResolvePath = assemblyResolvePath == null ? null : assemblyResolvePath.Value,
                Prefer64Worker = prefer64Worker != null && XmlConvert.ToBoolean(prefer64Worker.Value)
            };
        }

        private static string GetElementValue(XmlDocument document, string name)
        {
            // The path always points at a child of the plugin root; for example, name resolves to
            // /plugin/name/text(). The invariant culture keeps the formatting independent of the
            // thread's culture.
            XmlNode node = document.SelectSingleNode(string.Format(System.Globalization.CultureInfo.InvariantCulture, "/plugin/{0}/text()", name));
            if (node == null)
            {
                throw new XmlException(string.Format("missing element '{0}'",name));
            }
            return node.Value;
        }
    }
}
