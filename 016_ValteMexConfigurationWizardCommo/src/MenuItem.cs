/*
 * Plain data holder for one menu entry: its id, title, link, flags, description and optional Guid.
 */
using System;

namespace ValteMex.ConfigurationWizard.Common
{
    public class MenuItem
    {
        public int MenuItemId { get; set; }
        public string Title { get; set; }
        public string Link { get; set; }
        public string System { get; set; }
        public string NewWindow { get; set; }
        public string Description { get; set; }
        public Guid? Guid { get; set; }
    }
}
