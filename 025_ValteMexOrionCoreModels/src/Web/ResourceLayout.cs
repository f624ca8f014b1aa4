namespace ValteMex.Orion.Core.Models.Web
{
    /// <summary>
    /// ResourceLayout gives a resource's grid position as a row and column and its size in pixels.
    /// </summary>
    public class ResourceLayout
    {
        /// <summary>
        /// Gets or sets the row where resources is located.
        /// </summary>
        /// <value>The row.</value>
        public int Row { get; set; }

        /// <summary>
        /// Gets or sets the column where resource is located.
        /// </summary>
        /// <value>The column.</value>
        public int Column { get; set; }

        /// <summary>
        /// Gets or sets the width in pixels.
        /// </summary>
        /// <value>The width.</value>
        public int Width { get; set; }

        /// <summary>
        /// Gets or sets the height in pixels.
        /// </summary>
        /// <value>The height.</value>
        public int Height { get; set; }
    }
}
