using System.Windows;

namespace ValteMex.Diagnostics.Controls.DatePicker
{
    /// <summary>
    /// The DateSelectedChanged event handler
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The event information</param>
    public delegate void DateSelectedChangedEventHandler(object sender, DateSelectedChangedRoutedEventArgs e);

    /// <summary>
    /// The months
    /// </summary>
    public enum Months
    {
        /// <summary>
        /// January
        /// </summary>
        January = 1,

        /// <summary>
        /// February
        /// </summary>
        February,

        /// <summary>
        /// March
        /// </summary>
        March,

        /// <summary>
        /// April
        /// </summary>
        April,

        /// <summary>
        /// May
        /// </summary>
        May,

        /// <summary>
        /// June
        /// </summary>
        June,

        /// <summary>
        /// July
        /// </summary>
        July,

        /// <summary>
        /// August
        /// </summary>
        August,

        /// <summary>
        /// September
        /// </summary>
        September,

        /// <summary>
        /// October
        /// </summary>
        October,

        /// <summary>
        /// November
        /// </summary>
        November,

        /// <summary>
        /// December
        /// </summary>
        December
    }
}
