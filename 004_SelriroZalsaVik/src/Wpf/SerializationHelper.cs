using System;
using System.Linq;
using System.Windows.Media;
using System.Windows;

namespace Selriro.ZalsaVik.Wpf
{
    /// <summary>
    /// Funciones útiles para tratar los datos en los aplicativos de Getión.
    /// </summary>
    public class SerializationHelper
    {
        //* Implementación de Serialización y Deserialización

        /// <summary>
        /// Obtiene la cadena que forma la serialzacion del color.
        /// </summary>
        /// <param name="vioClr">Color a serializar.</param>
        /// <returns>Cadena serializada del color.</returns>
        public static string ColorSerializado(Color vioClr)
        {
            // Format is decimal "A-R-G-B". For example, opaque red gives "255-255-0-0".
            return String.Concat(vioClr.A, "-", vioClr.R, "-", vioClr.G, "-", vioClr.B);
        }

        /// <summary>
        /// Obtiene el color a partir de su cadena de serialización.
        /// </summary>
        /// <param name="vivstr">Cadena serializada del color.</param>
        /// <returns>Color deserializado.</returns>
        public static Color ColorDeSerializado(string vivstr)
        {
            // Needs at least four parts in A,R,G,B order; extra parts are ignored. Fewer than four
            // throws IndexOutOfRangeException. An empty, non-numeric or over-255 part throws
            // FormatException or OverflowException.
            string[] lvivcvstrTMP = vivstr.Split('-');
            Color loRetValue = Color.FromArgb(Convert.ToByte(lvivcvstrTMP[0]), Convert.ToByte(lvivcvstrTMP[1]), Convert.ToByte(lvivcvstrTMP[2]), Convert.ToByte(lvivcvstrTMP[3]));
            return loRetValue;
        }

        /// <summary>
        /// Obtiene el estilo de fuente a partir de su cadena de serialización.
        /// </summary>
        /// <param name="vivcod">Cadena serializada del estilo de fuente.</param>
        /// <returns>Estilo de fuente.</returns>
        public static FontStyle FontStyleDeserializado(string vivcod)
        {
            // Matching is case-sensitive. Null or any unknown text gives Normal.
            switch (vivcod)
            {
                case "Normal":
                    return FontStyles.Normal;
                case "Italic":
                    return FontStyles.Italic;
                case "Oblique":
                    return FontStyles.Oblique;
                default:
                    return FontStyles.Normal;
            }
        }

        /// <summary>
        /// Obtiene la alineacion horizontal a partir de su cadena de serialización.
        /// </summary>
        /// <param name="vivcod">Cadena serializada de la alineacion horizontal.</param>
        /// <returns>Alineacion horizontal.</returns>
        public static System.Windows.HorizontalAlignment HorizontalAlignmentDeserializado(string vivcod)
        {
            // Matching is case-sensitive. Null or any unknown text gives Left.
            switch (vivcod)
            {
                case "Center":
                    return System.Windows.HorizontalAlignment.Center;
                case "Left":
                    return System.Windows.HorizontalAlignment.Left;
                case "Right":
                    return System.Windows.HorizontalAlignment.Right;
                case "Stretch":
                    return System.Windows.HorizontalAlignment.Stretch;
                default:
                    return System.Windows.HorizontalAlignment.Left;
            }
        }

        /// <summary>
        /// Obtiene el grosor de la fuente a partir de su cadena de serialización.
        /// </summary>
        /// <param name="vivcod">Cadena serializada del grosor de la fuente.</param>
        /// <returns>Grosor de la fuente.</returns>
        public static FontWeight FontWeightDeserializado(string vivcod)
        {
            // Case-sensitive, and null or unknown text gives Normal. Pairs such as Regular/Normal,
            // ExtraBold/UltraBold and DemiBold/SemiBold are WPF aliases for the same weight.
            switch (vivcod)
            {
                case "Normal":
                    return FontWeights.Normal;
                case "Bold":
                    return FontWeights.Bold;
                case "DemiBold":
                    return FontWeights.DemiBold;
                case "ExtraBlack":
                    return FontWeights.ExtraBlack;
                case "ExtraBold":
                    return FontWeights.ExtraBold;
                case "ExtraLight":
                    return FontWeights.ExtraLight;
                case "Heavy":
                    return FontWeights.Heavy;
                case "Light":
                    return FontWeights.Light;
                case "Medium":
                    return FontWeights.Medium;
                case "Regular":
                    return FontWeights.Regular;
                case "SemiBold":
                    return FontWeights.SemiBold;
                case "Thin":
                    return FontWeights.Thin;
                case "UltraBlack":
                    return FontWeights.UltraBlack;
                case "UltraBold":
                    return FontWeights.UltraBold;
                case "UltraLight":
                    return FontWeights.UltraLight;
                default:
                    return FontWeights.Normal;
            }
        }
    }
}
