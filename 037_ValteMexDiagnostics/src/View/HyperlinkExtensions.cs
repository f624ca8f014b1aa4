/*
 * Defines an attached bool that, when true on a Hyperlink, subscribes one shared static handler to
 * its RequestNavigate event and, when false, removes it. The handler opens the link's URI through
 * Process.Start instead of leaving it to a navigation host.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Navigation;

namespace ValteMex.Diagnostics.View
{
    /// <summary>
    /// IsNavigable makes a hyperlink outside a navigation host open its NavigateUri.
    /// </summary>
    public static class HyperlinkExtensions
    {
        public static readonly DependencyProperty IsNavigableProperty =
            DependencyProperty.RegisterAttached("IsNavigable", typeof(bool), typeof(HyperlinkExtensions), new UIPropertyMetadata(false, OnIsNavigableChanged));

        public static bool GetNavigable(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsNavigableProperty);
        }

        public static void SetNavigable(DependencyObject obj, bool value)
        {
            obj.SetValue(IsNavigableProperty, value);
        }

        private static void OnIsNavigableChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // The cast throws InvalidCastException when the property is set on anything but a
            // Hyperlink.
            var hyperlink = (Hyperlink)sender;
            // The callback runs only when the value actually changes, so setting true twice
            // subscribes once.
            if ((bool)e.NewValue)
                hyperlink.RequestNavigate += Hyperlink_RequestNavigate;
            else
                hyperlink.RequestNavigate -= Hyperlink_RequestNavigate;
        }

        private static void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }
    }
}
