using System.Collections.Generic;
using ValteMex.Packaging.Contract;

namespace ValteMex.Packaging.Core.PostActions.MenuItems
{
    /// <summary>
    /// The menu items of one package.
    /// </summary>
    public class MenuItemsTask
    {
        public string PackageId { get; set; }

        public List<MenuItem> MenuItems { get; set; }

        /// <summary>
        /// Set on a planned task that deletes the items.
        /// </summary>
        public bool Uninstall { get; set; }
    }
}
