/*
 * Picks the MessageBox options that make a message box read and align right-to-left for cultures
 * written that way, with the current UI culture as the default.
 */
using System.Windows.Forms;
using System.Globalization;

namespace Selriro.ZalsaVik
{
    public static class GlobalizationTools
    {
        public static MessageBoxOptions RtlMessageBoxOptions()
        {
            return RtlMessageBoxOptions(CultureInfo.CurrentUICulture);
        }

        public static MessageBoxOptions RtlMessageBoxOptions(CultureInfo vioCultureinfo)
        {
            // A right-to-left culture such as Arabic or Hebrew gets both flags; other cultures get
            // zero, which means no options.
            if (vioCultureinfo.TextInfo.IsRightToLeft)
                return MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading;
            else
                return (MessageBoxOptions)0;
        }
    }
}
