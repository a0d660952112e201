/*
 * Selected point colour and label fonts of comparison charts, together with schema assignment.
 */
using System.Windows.Media;
using Selriro.ZalsaVik.Wpf;
namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>What ComparStyle and the charts that re-expose it share.</summary>
    public interface IComparStyle {
        /// <summary>
        /// Has no setter, unlike the colour and font members.
        /// </summary>
        string ivcodSchema { get; }
        Color ioClrPuntoSeleccionado { get; set; }
        double ivvalFontSizeLim { get; set; }
        double ivvalFontSizeLabel { get; set; }
        string ivstrFontFamily { get; set; }
        void AsignarSchema(ColorSchema vioColorSchema);
    }
}
