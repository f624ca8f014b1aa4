/*
 * Converts between Visibility and bool for two-way bindings. Only Visible reads as true, and false
 * converts back to Collapsed, so the element gives up its layout space. Values of other types make
 * the casts throw.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace ValteMex.Diagnostics.View
{
	[MarkupExtensionReturnType(typeof(IValueConverter))]
	public class VisbilityToBooleanConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return (Visibility) value == Visibility.Visible;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return (bool) value ? Visibility.Visible : Visibility.Collapsed;
		}
	}
}
