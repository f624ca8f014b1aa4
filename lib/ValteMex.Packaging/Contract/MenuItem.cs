using System;
using System.Collections.Generic;
using ValteMex.Packaging.Contract.PostActions.MenuItems;

namespace ValteMex.Packaging.Contract
{
    /// <summary>
    /// A menu item that a package brings: Id is the item's GUID in the product, Action its link.
    /// </summary>
    public class MenuItem
    {
        public MenuItem()
        {
            AssignmentRules = new List<AssignmentRule>();
        }

        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Action { get; set; }

        public bool NewWindow { get; set; }

        public List<AssignmentRule> AssignmentRules { get; set; }
    }
}
