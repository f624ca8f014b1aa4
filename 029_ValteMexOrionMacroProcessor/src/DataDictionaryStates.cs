/*
 * Bit flags for folder set and dictionary loaded; both together give 3.
 */
using System;

namespace ValteMex.Orion.MacroProcessor
{
    [Flags]
    internal enum DataDictionaryStates
    {
        None = 0,
        DictionaryFolderSet = 1,
        DictionaryLoaded = 2
    }
}
