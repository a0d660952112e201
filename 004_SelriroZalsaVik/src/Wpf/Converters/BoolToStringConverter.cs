using System;
using System.Windows;
using System.Windows.Data;

namespace Selriro.ZalsaVik.Wpf.Converters
{
    /// <summary>
    /// Converts a boolean value to one of two strings given in the constructor.
    /// </summary>
    public class BoolToStringConverter : IValueConverter
    {
        // Left string is TRUE	
        // Right String is FALSE
        private string mivstrTrue = "";
        private string mivstrFalse = "";
        /// <summary>
        /// The first argument is shown for true and the second for false.
        /// </summary>
        public BoolToStringConverter(string vivstrTrue, string vivstrFalse) {
            mivstrTrue = vivstrTrue;
            mivstrFalse = vivstrFalse;
        }
        /// <summary>
        /// Converts a boolean to a string value.
        /// </summary>
        /// <param name="value">The boolean to convert.</param>
        /// <param name="targetType">The target type being passed in.  This should be string.</param>
        /// <param name="parameter">Not used.</param>
        /// <param name="culture">The culture the current thread is running under.  Not used.</param>
        /// <returns>Returns the string for true or the string for false.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null or non-bool value throws an InvalidCastException here.
            if ((bool)value)
            {
                return mivstrTrue;
            }
            else
            {
                return mivstrFalse;
            }
        }
        /// <summary>
        /// Not supported; always returns null.
        /// </summary>
        /// <param name="value">The object passed in.</param>
        /// <param name="targetType">The target type being passed in.</param>
        /// <param name="parameter">Not used.</param>
        /// <param name="culture">The culture the current thread is running under.</param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
