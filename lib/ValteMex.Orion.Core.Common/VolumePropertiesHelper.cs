using System.Text.RegularExpressions;

namespace ValteMex.Orion.Core.Common
{
    /// <summary>
    /// A Windows volume is described by its caption, label and serial number in one text:
    /// "C:\ Label:System  Serial Number 1c2a3b4d"; a volume with neither label nor serial number is
    /// described by its caption alone.
    /// </summary>
    public static class VolumePropertiesHelper
    {
        private static readonly Regex description = new Regex(@"^(?<caption>.*) Label:(?<label>.*)  Serial Number (?<serial>.*)$", RegexOptions.Singleline);

        public static string Encode(string caption, string volumeName = null, string serialNumber = null)
        {
            if (string.IsNullOrEmpty(volumeName) && string.IsNullOrEmpty(serialNumber))
                return caption;

            return string.Format("{0} Label:{1}  Serial Number {2}", caption, volumeName, serialNumber);
        }

        /// <summary>
        /// Returns false for a text that holds the caption alone (given back as the caption, with
        /// no label or serial number).
        /// </summary>
        public static bool Decode(string encoded, out string caption, out string volumeName, out string serialNumber)
        {
            Match match = description.Match(encoded ?? string.Empty);
            if (!match.Success)
            {
                caption = encoded;
                volumeName = null;
                serialNumber = null;
                return false;
            }

            caption = match.Groups["caption"].Value;
            volumeName = match.Groups["label"].Value;
            serialNumber = match.Groups["serial"].Value;
            return true;
        }

        /// <summary>
        /// The caption of a decoded volume description: "C:\ Label:System  1c2a3b4d".
        /// </summary>
        public static string EncodeShortEdition(string caption, string volumeName, string serialNumber)
        {
            return string.Format("{0} Label:{1}  {2}", caption, volumeName, serialNumber);
        }

        /// <summary>
        /// The full name of a volume: the node caption and the volume caption, "node-C:\".
        /// </summary>
        public static string GetFullName(string nodeCaption, string volumeCaption)
        {
            return string.Format("{0}-{1}", nodeCaption, volumeCaption);
        }
    }
}
