/*
 * Maps empty values to Collapsed and all other values to Visible, for binding to a Visibility
 * property. Null, the empty string and a zero Int16, int, Int64 or double collapse the element.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace Selriro.ZalsaVik.Wpf.Converters
{
    public class NullToCollapsedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (targetType != typeof(Visibility))
                throw new InvalidOperationException("The target must be Visibility");
            // Numeric types not listed here, such as float or decimal, fall through to Visible
            // even when they are zero.
            if (value == null)
                return Visibility.Collapsed;
            else if (value is string)
                return ((string)value == "") ? Visibility.Collapsed : Visibility.Visible;
            else if (value is Int16)
                return ((Int16)value == 0) ? Visibility.Collapsed : Visibility.Visible;
            else if (value is int)
                return ((int)value == 0) ? Visibility.Collapsed : Visibility.Visible;
            else if (value is Int64)
                return ((Int64)value == 0) ? Visibility.Collapsed : Visibility.Visible;
            else if (value is double)
                return ((double)value == 0) ? Visibility.Collapsed : Visibility.Visible;
            else
                return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
