/*
 * Extension-method wrappers over the static SerializationHelper conversions, so styles can write
 * clr.ColorSerializado() or str.ColorDeSerializado(). Each method only forwards its argument and
 * adds no checks of its own.
 */
using System.Windows;
using System.Windows.Media;
namespace Selriro.ZalsaVik.Wpf {
    /// <summary>Extension forms of 004's SerializationHelper, as the diagram styles call them.</summary>
    public static class SerializationHelperExt {
        /// <summary>
        /// Round trip: ColorDeSerializado(ColorSerializado(c)) is the pair the styles store and
        /// read back.
        /// </summary>
        public static string ColorSerializado(this Color vioClr) { return SerializationHelper.ColorSerializado(vioClr); }
        public static Color ColorDeSerializado(this string vivstr) { return SerializationHelper.ColorDeSerializado(vivstr); }
        public static FontStyle FontStyleDeserializado(this string vivcod) { return SerializationHelper.FontStyleDeserializado(vivcod); }
        public static FontWeight FontWeightDeserializado(this string vivcod) { return SerializationHelper.FontWeightDeserializado(vivcod); }
    }
}
