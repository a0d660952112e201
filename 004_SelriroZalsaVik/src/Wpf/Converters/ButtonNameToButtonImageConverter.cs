/*
 * Turns a control name into an image from the application's Resources folder. The known prefix
 * ("miccmd", "PART_" or "micimg") is stripped, only the text before the first underscore is kept,
 * and a few direction words are mapped to arrow names. A pack URI is then built with a "w" or "b"
 * suffix, chosen by the shared ColorSchema flag. Names starting with "micimg" return the
 * BitmapImage itself; every other name returns it wrapped in an ImageBrush.
 */
using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.Windows.Media;


namespace Selriro.ZalsaVik.Wpf.Converters
{
    public class ButtonNameToButtonImageConverter : IValueConverter
    {
        public static object ioImgBrushDeButtonName(string vivnom, bool vivblnBlancoContrastaConFondo)
        {
            BitmapImage ioBitmap = null;
            bool ivblnConBrush = true;
            string ivstrBaseName = "";
            // When the name starts with none of the three prefixes, the base name stays empty and
            // the brush form is kept.
            if (vivnom.StartsWith("miccmd"))
            {
                ivstrBaseName = vivnom.Substring(6);
            }
            else if (vivnom.StartsWith("PART_"))
            {
                ivstrBaseName = vivnom.Substring(5);
            }
            else if (vivnom.StartsWith("micimg"))
            {
                ivstrBaseName = vivnom.Substring(6);
                ivblnConBrush = false;
            }
            // Only the text before the first underscore is kept, so "miccmdGuardar_2" gives
            // "Guardar".
            if (ivstrBaseName.Contains("_"))
            {
                ivstrBaseName = ivstrBaseName.Substring(0, ivstrBaseName.IndexOf('_'));
            }
            // The match ignores case, so "PART_Right" and "miccmdProximo" both become
            // "arrow.right".
            switch (ivstrBaseName.ToLower())
            {
                case "proximo":
                case "right":
                    ivstrBaseName = "arrow.right";
                    break;
                case "previo":
                case "left":
                    ivstrBaseName = "arrow.left";
                    break;
            }
            // This check is case-sensitive and runs after the switch. The character at index 6 is
            // put into the file name, so "Avance3" with the flag true gives metro.avance3.w.png.
            if (ivstrBaseName.StartsWith("Avance"))
            {
                ioBitmap = new BitmapImage(new Uri(string.Format("pack://application:,,,/ZalsaVik;component/Resources/metro.avance{0}.{1}.png", ivstrBaseName[6], vivblnBlancoContrastaConFondo ? "w" : "b")));
            }
            else
            {
                // The base name is lowercased, so "PART_Left" with the flag false loads
                // metro.arrow.left.b.png.
                ioBitmap = new BitmapImage(new Uri(string.Format("pack://application:,,,/ZalsaVik;component/Resources/metro.{0}.{1}.png", ivstrBaseName.ToLower(), vivblnBlancoContrastaConFondo ? "w" : "b")));
            }
            if (ivblnConBrush)
            {
                ImageBrush ioImageBrush = new ImageBrush();
                ioImageBrush.ImageSource = ioBitmap;
                return ioImageBrush;
            }
            else
            {
                return ioBitmap;
            }
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any value that is not a string, null included, gives null and no image.
            if (value is string)
            {
                string ivstrName = (string)value;
                return ioImgBrushDeButtonName(ivstrName, ColorSchema.Instancia.ivblnBlancoContrastaConFondo);
            }
            return null;
        }
        

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }


}
