/*
 * Background, data group background and font settings that ComparGrupStyle and the charts
 * re-exposing it all offer.
 */
using System.Windows;
using System.Windows.Media;
using Selriro.ZalsaVik.Wpf;
namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>What ComparGrupStyle and the charts that re-expose it share.</summary>
    public interface IComparGrupStyle {
        /// <summary>
        /// Readable only, beside a separate AsignarSchema method.
        /// </summary>
        string ivcodSchema { get; }
        Color ioClrFondo { get; set; }
        Color ioClrFondoDataGrup { get; set; }
        Color ioClrFont { get; set; }
        double ivvalFontSize { get; set; }
        string ivstrFontFamily { get; set; }
        /// <summary>
        /// FontStyle and FontWeight are the System.Windows types.
        /// </summary>
        FontStyle ieFontStyle { get; set; }
        FontWeight ieFontWeight { get; set; }
        void AsignarSchema(ColorSchema vioColorSchema);
    }
}
