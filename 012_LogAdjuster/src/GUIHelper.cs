/*
 * Applies one font family across a whole control tree.
 */
using System.Windows.Forms;
using Microsoft.Win32;

namespace LogAdjuster
{
    internal static class GUIHelper 
    {
        private const string _coreRegistryKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\ValteMex\Orion\Core";

        public static void ChangeFont(Control.ControlCollection controlsCollection, string newFont)
        {
            if (controlsCollection != null)
            {
                // Each control keeps its own size and style; recursing into its children reaches
                // nested controls, and a null collection ends the descent.
                foreach (Control uiControl in controlsCollection)
                {
                    uiControl.Font = new System.Drawing.Font(newFont, uiControl.Font.Size, uiControl.Font.Style);
                    ChangeFont(uiControl.Controls, newFont);
                }
            }
        }
    }
}
