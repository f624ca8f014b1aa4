/*
 * Holds one navigation menu entry as a mutable struct with public fields, which NavigationHelper
 * turns into stored-procedure parameters and SQL match values. The seven constructors differ only
 * in which fields the caller supplies. Those without the two flags set System to true and
 * NewWindow to false. A missing GUID becomes Guid.Empty, a missing original title becomes an empty
 * string, and ForceLinkUpdate stays false except through the last constructor.
 */
using System;

namespace ValteMex.ConfigurationWizard.Plugin.Common
{
  public struct MenuItem
  {
    public string Title;
    public string Link;
    /// <summary>
    /// AddMenuItem sends this as the character 'Y' or 'N', and does the same for NewWindow.
    /// </summary>
    public bool System;
    public bool NewWindow;
    public string Description;
    /// <summary>
    /// Guid.Empty means the entry has no GUID. AddMenuItem then stores NULL in the row, and
    /// UpdateMenuItemsGuid skips the entry.
    /// </summary>
    public Guid Guid;
    /// <summary>
    /// When true, the one-argument AddMenuItem passes updateLink as true even for links containing
    /// "View.aspx?ViewName=", which it would otherwise send as false.
    /// </summary>
    public bool ForceLinkUpdate;
    /// <summary>
    /// UpdateMenuItemsGuid compares this against the Title column, so it must equal a row's stored
    /// Title for that row to receive this entry's GUID. The displayed Title plays no part in that
    /// match.
    /// </summary>
    public string OriginalTitle;

    public MenuItem(string title, string link, bool system, bool newWindow, string description, Guid guid)
    {
      Title = title;
      Description = description;
      Link = link;
      this.System = system;
      NewWindow = newWindow;
      Guid = guid;
      ForceLinkUpdate = false;
      OriginalTitle = string.Empty;
    }

    public MenuItem(string title, string link, bool system, bool newWindow, string description, string originalTitle, Guid guid)
    {
      Title = title;
      Description = description;
      Link = link;
      this.System = system;
      NewWindow = newWindow;
      Guid = guid;
      ForceLinkUpdate = false;
      OriginalTitle = originalTitle;
    }

    public MenuItem(string title, string link, bool system, bool newWindow, string description)
    {
      Title = title;
      Description = description;
      Link = link;
      this.System = system;
      NewWindow = newWindow;
      Guid = Guid.Empty;
      ForceLinkUpdate = false;
      OriginalTitle = string.Empty;
    }

    public MenuItem(string title, string link, string description)
    {
      Title = title;
      Description = description;
      Link = link;
      this.System = true;
      NewWindow = false;
      Guid = Guid.Empty;
      ForceLinkUpdate = false;
      OriginalTitle = string.Empty;
    }

    public MenuItem(string title, string link, string description, Guid guid)
    {
      Title = title;
      Description = description;
      Link = link;
      this.System = true;
      NewWindow = false;
      Guid = guid;
      ForceLinkUpdate = false;
      OriginalTitle = string.Empty;
    }

    public MenuItem(string title, string link, string description, string originalTitle, Guid guid)
    {
      Title = title;
      Description = description;
      Link = link;
      this.System = true;
      NewWindow = false;
      Guid = guid;
      ForceLinkUpdate = false;
      OriginalTitle = originalTitle;
    }

    public MenuItem(string title, string link, string description, Guid guid, bool forceLinkUpdate)
    {
      Title = title;
      Description = description;
      Link = link;
      this.System = true;
      NewWindow = false;
      Guid = guid;
      ForceLinkUpdate = forceLinkUpdate;
      OriginalTitle = string.Empty;
    }
  }
}
