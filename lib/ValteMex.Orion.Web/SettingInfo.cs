using System;
using System.Collections.Generic;
using System.Xml;

namespace ValteMex.Orion.Web
{
    /// <summary>
    /// The settings page of a module, linked from the Settings node of the website's Admin.sitemap.
    /// ObsoleteUrls are the page's earlier addresses, null when it has none.
    /// </summary>
    public class SettingInfo
    {
        public SettingInfo(string module, string title, string url)
        {
            Module = module;
            Title = title;
            Url = url;
        }

        public string Module { get; private set; }

        public string Title { get; private set; }

        public string Url { get; private set; }

        public IEnumerable<string> ObsoleteUrls { get; set; }

        /// <summary>
        /// The sitemap node that links the page: a siteMapFile node for a .sitemap, else a url node.
        /// </summary>
        public XmlNode CreateNode(XmlDocument document, string websiteFolder)
        {
            XmlElement node = document.CreateElement("siteMapNode", document.DocumentElement.NamespaceURI);
            node.SetAttribute(Url.EndsWith(".sitemap", StringComparison.OrdinalIgnoreCase) ? "siteMapFile" : "url", Url);
            node.SetAttribute("title", Title);
            return node;
        }
    }
}
