namespace ValteMex.Orion.Core.Models.Web
{
    /// <summary>
    /// ResourceCommand describes one entry in a resource's command menu or toolbar.
    /// </summary>
    public class ResourceCommand
    {
        /// <summary>
        /// Js callback
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Text or resource localization string
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Spearator style (can't have title and isPrimary
        /// </summary>
        public bool IsSeparator { get; set; }

        /// <summary>
        /// Primary style button
        /// </summary>
        public bool IsPrimary { get; set; }

        /// <summary>
        /// Icon css class name with size (icon like 16x16)
        /// </summary>
        public string Icon { get; set; }
    }
}
