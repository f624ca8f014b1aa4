using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Xml;
using ValteMex.NTM.Common.UpdateScheme;

namespace CustomActions.ConfigUpdates
{
    /// <summary>
    /// Merges the XML that the installer carries for each config file (a resource named by the file's key) into
    /// the installed file: elements the file lacks are added, elements it has are kept with their values.
    /// </summary>
    internal sealed class XmlMergeUpdate : IUpdate
    {
        // An element with one of these attributes is the same element only when the attribute's value matches too.
        private static readonly string[] KeyAttributes = { "key", "name", "id" };

        private Dictionary<string, string> configFiles;
        private ResourceManager resources;

        public void Initialize(IServiceProvider services)
        {
            configFiles = (Dictionary<string, string>)services.GetService(typeof(Dictionary<string, string>));
            resources = (ResourceManager)services.GetService(typeof(ResourceManager));
        }

        public void Execute()
        {
            foreach (var configFile in configFiles)
            {
                string mergeXml = resources.GetString(configFile.Key);
                if (string.IsNullOrEmpty(mergeXml))
                {
                    continue;
                }

                var source = new XmlDocument();
                source.LoadXml(mergeXml);
                var target = new XmlDocument { PreserveWhitespace = true };
                target.Load(configFile.Value);

                Merge(source.DocumentElement, target.DocumentElement);
                target.Save(configFile.Value);
            }
        }

        private static void Merge(XmlElement source, XmlElement target)
        {
            foreach (XmlElement sourceChild in source.ChildNodes.OfType<XmlElement>())
            {
                XmlElement targetChild = FindMatch(target, sourceChild);
                if (targetChild == null)
                {
                    target.AppendChild(target.OwnerDocument.ImportNode(sourceChild, true));
                }
                else
                {
                    Merge(sourceChild, targetChild);
                }
            }
        }

        private static XmlElement FindMatch(XmlElement parent, XmlElement element)
        {
            string keyAttribute = KeyAttributes.FirstOrDefault(element.HasAttribute);
            return parent.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.Name == element.Name &&
                (keyAttribute == null || e.GetAttribute(keyAttribute) == element.GetAttribute(keyAttribute)));
        }
    }
}
