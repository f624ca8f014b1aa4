using System.Windows;

namespace ValteMex.Diagnostics.Controls.TimePicker
{
    /// <summary>
    /// The TimeSelectedChanged event handler
    /// </summary>
    /// <param name="sender">The sender <see cref="object"/></param>
    /// <param name="e">The <see cref="TimeSelectedChangedRoutedEventArgs"/></param>
    public delegate void TimeSelectedChangedEventHandler(object sender, TimeSelectedChangedRoutedEventArgs e);
}
