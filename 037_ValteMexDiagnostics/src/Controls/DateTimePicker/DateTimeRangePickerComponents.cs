using System.Windows;
using ValteMex.Diagnostics.Controls.TimePicker;
using ValteMex.Diagnostics.Controls.DatePicker;

namespace ValteMex.Diagnostics.Controls.DateTimePicker
{
    /// <summary>
    /// DateTimeSelectedChanged Delegate
    /// </summary>
    /// <param name="sender">The sender</param>
    /// <param name="e">The DateTimeSelectedChanged <see cref="DateTimeSelectedChangedRoutedEventArgs"/></param>
    public delegate void DateTimeSelectedChangedRoutedEventHandler(object sender, DateTimeSelectedChangedRoutedEventArgs e);
}
