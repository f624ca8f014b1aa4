using System;
using System.IO;
using System.Security;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using ValteMex.Orion.Core.Common.i18n.Registrar;

namespace ValteMex.Orion.Core.Common.i18n
{
    /// <summary>
    /// Replaces string tokens of the form @{R=resource manager id;K=key} (optionally ;E=xml to escape the text for XML)
    /// with the text that the registered resource manager holds for the key.
    /// </summary>
    public class TokenSubstitution
    {
        private static readonly Regex token = new Regex(@"@\{R=(?<id>[^;}]+);K=(?<key>[^;}]+)(;E=(?<encoding>[^;}]+))?\}", RegexOptions.Compiled);

        public static void LoadXml(XmlDocument document, string path)
        {
            document.LoadXml(Parse(File.ReadAllText(path)));
        }

        public static XDocument LoadXDoc(string path)
        {
            return LoadXDoc(path, LoadOptions.None);
        }

        public static XDocument LoadXDoc(string path, LoadOptions options)
        {
            return XDocument.Parse(Parse(File.ReadAllText(path)), options);
        }

        public static void Parse(TextReader reader, TextWriter writer)
        {
            writer.Write(Parse(reader.ReadToEnd()));
        }

        /// <summary>
        /// Every token must resolve; an unknown resource manager or key throws.
        /// </summary>
        public static string Parse(string text)
        {
            return Substitute(text, false);
        }

        /// <summary>
        /// Tokens that don't resolve here are left in the text for a later substitution.
        /// </summary>
        public static string ParseWithDeferrals(string text)
        {
            return Substitute(text, true);
        }

        private static string Substitute(string text, bool defer)
        {
            if (string.IsNullOrEmpty(text))
                return text;

            return token.Replace(text, match =>
            {
                var value = ResourceManagerRegistrar.Instance[match.Groups["id"].Value]?.GetString(match.Groups["key"].Value);
                if (value == null)
                {
                    if (defer)
                        return match.Value;
                    throw new InvalidOperationException(string.Format("Unable to resolve token {0}", match.Value));
                }
                return string.Equals(match.Groups["encoding"].Value, "xml", StringComparison.OrdinalIgnoreCase) ? SecurityElement.Escape(value) : value;
            });
        }
    }
}
