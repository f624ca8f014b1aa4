namespace ValteMex.Packaging.Contract.PostActions.MenuItems
{
    /// <summary>
    /// Where a new menu item goes: on the named menu bar, or on every bar that holds the reference
    /// item; after or before the first of the comma-separated item GUIDs found on the bar.
    /// </summary>
    public class AssignmentRule
    {
        public string MenuBarName { get; set; }

        public string ReferenceMenuItem { get; set; }

        public string InsertAfter { get; set; }

        public string InsertBefore { get; set; }
    }
}
