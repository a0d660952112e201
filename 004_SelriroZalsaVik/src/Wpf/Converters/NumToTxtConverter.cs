/*
 * Shows a bound number as text and parses edited text back to an int. When it is built with true,
 * zero is shown as an empty string.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Selriro.ZalsaVik.Wpf.Converters
{
    public class NumToTxtConverter : IValueConverter
    {
        bool mivblnZeroToSpace = false;
        public NumToTxtConverter()
        {

        }
        public NumToTxtConverter(bool vivblnZeroToSpace)
        {
            this.mivblnZeroToSpace = vivblnZeroToSpace;
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            if (mivblnZeroToSpace)
            {
                // Convert.ToInt64 turns null into 0 and throws on text or types it cannot convert.
                // With the flag set, null therefore shows as "".
                long? l = System.Convert.ToInt64(value);
                if (l != null)
                {
                    if (l ==0)
                        return "";
                }
            }
            // Without the flag, a null value reaches ToString and throws.
            return value.ToString(); 
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A value that does not parse returns DependencyProperty.UnsetValue, so the binding
            // leaves the source property unchanged.
            if (Int32.TryParse((string)value, out int result))
            {
                return result;
            }
            return DependencyProperty.UnsetValue;
        }
    }

}
