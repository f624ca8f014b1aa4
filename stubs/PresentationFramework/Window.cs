// Stand-in for WPF's System.Windows.Window (run time only): the base of the bootstrapper's main view.
namespace System.Windows
{
    public class Window
    {
    }
}
