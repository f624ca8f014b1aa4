// Stand-in for WPF's System.Windows.Controls.Grid (run time only): the type of the main view's named panel.
namespace System.Windows.Controls
{
    public class Grid
    {
    }
}
