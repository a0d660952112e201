/*
 * WPF binding converter that shows a delete icon when a p-value is significant (below 0.05 or
 * written with a leading '<') and shows nothing otherwise.
 */
using System;

namespace Selriro.ZalsaVik.Graphics
{
  /// <summary>
  /// Conversor para visualizar íconos según el valor p
  /// </summary>
  public class StrOValPValueToImageConverter : System.Windows.Data.IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // Only bindings whose target type is ImageSource are accepted; any other target throws.
      if (targetType != typeof(System.Windows.Media.ImageSource)) throw new InvalidOperationException("The target must be a Visibility");
      // A trimmed string starting with '<' gets the icon; otherwise it is parsed as a double, so
      // "0.01" gives the icon and "0.2" gives null.
      if (value is string)
        if (((string)value).Trim()[0] == '<') return new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/ZalsaVik;component/Resources/Borrar16x16.ico"));
        else if (double.Parse((string)value) < 0.05) return new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/ZalsaVik;component/Resources/Borrar16x16.ico"));
        else return null;
      else if (value is double)
        if ((double)value < 0.05) return new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/ZalsaVik;component/Resources/Borrar16x16.ico"));
        else return null;
      else throw new InvalidOperationException("The value must be a String or Double");

    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // The conversion is one-way, so nothing is converted back.
      return null;
    }
  }
}
