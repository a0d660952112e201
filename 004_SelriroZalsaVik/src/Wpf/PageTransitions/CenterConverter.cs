using System;
using System.Windows.Data;
using System.Globalization;

namespace Selriro.ZalsaVik.Wpf.PageTransitions
{
    /// <summary>
    /// Convierte un valor numérico en su mitad.
    /// </summary>
    public class CenterConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed double; an int or null throws InvalidCastException. For
            // example, 300 gives 150.
            return (double)value / 2;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only. A binding that writes back from the target throws here.
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Convierte un valor numérico en su cuarta parte.
    /// </summary>
    public class HeightConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed double. For example, 200 gives 50.
            return (double)value / 4;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Convierte un valor numérico en su opuesto.
    /// </summary>
    class InvertConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed double. For example, 120 gives -120.
            return (double)value * -1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Convierte un valor numérico en su mitad.
    /// </summary>
    public class WidthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (double)value / 2;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
