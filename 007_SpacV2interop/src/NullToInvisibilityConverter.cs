/*
 * Maps a bound value to Visibility for one-way WPF bindings: null, empty strings and numeric zeros
 * give Hidden, and anything else gives Visible.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SpacV2interop
{
  public class NullToInvisibilityConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if(targetType != typeof(Visibility)) throw new InvalidOperationException("The target must be Visibility");
      // Matching is by exact boxed type, so a float or decimal zero, or a whitespace-only string,
      // falls through to Visible.
      if(value == null) return Visibility.Hidden;
      else if(value is string) return ((string)value == "" ? Visibility.Hidden : Visibility.Visible);
      else if(value is short) return (short)value == 0 ? Visibility.Hidden : Visibility.Visible;
      else if(value is int) return (int)value == 0 ? Visibility.Hidden : Visibility.Visible;
      else if(value is long) return (long)value == 0 ? Visibility.Hidden : Visibility.Visible;
      else if(value is double) return (double)value == 0 ? Visibility.Hidden : Visibility.Visible;
      else return Visibility.Visible;
    }

    /// <summary>
    /// Converting back throws, so bindings using this converter must not push values back to the
    /// source.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }
}
