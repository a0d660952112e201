/*
 * Gives the opposite result of NullToCollapsedConverter, for a Visibility target. Null, the empty
 * string and a zero Int16, int, Int64 or double show the element.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace Selriro.ZalsaVik.Wpf.Converters
{
    public class NullToVisibleOrCollapsedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (targetType != typeof(Visibility))
                throw new InvalidOperationException("The target must be Visibility");
            // Checks run in order. Any value of a type not listed below, and any non-empty string
            // or non-zero number, is collapsed.
            if (value == null) return Visibility.Visible;
            else if (value is string)
                return ((string)value != "") ? Visibility.Collapsed : Visibility.Visible;
            else if (value is Int16)
                return ((Int16)value != 0) ? Visibility.Collapsed : Visibility.Visible;
            else if (value is int)
                return ((int)value != 0) ? Visibility.Collapsed : Visibility.Visible;
            else if (value is Int64)
                return ((Int64)value != 0) ? Visibility.Collapsed : Visibility.Visible;
            else if (value is double)
                return ((double)value != 0) ? Visibility.Collapsed : Visibility.Visible;
            else
                return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
