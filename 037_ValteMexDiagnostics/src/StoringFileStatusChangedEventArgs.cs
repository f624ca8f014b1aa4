/*
 * Event data with one description, set only by the constructor, for a storing-status change.
 */
using System;

namespace ValteMex.Diagnostics
{
    internal class StoringFileStatusChangedEventArgs : EventArgs
    {
        public StoringFileStatusChangedEventArgs(string description)
        {
            Description = description;
        }

        public string Description { get; private set; }
    }
}
