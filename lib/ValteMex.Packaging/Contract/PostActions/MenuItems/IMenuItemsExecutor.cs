using System;
using System.Collections.Generic;

namespace ValteMex.Packaging.Contract.PostActions.MenuItems
{
    /// <summary>
    /// Writes the menu items of packages to the product.
    /// </summary>
    public interface IMenuItemsExecutor
    {
        bool CreateMenuItems(IEnumerable<MenuItem> menuItems);

        bool DeleteMenuItems(IEnumerable<Guid> ids);
    }
}
