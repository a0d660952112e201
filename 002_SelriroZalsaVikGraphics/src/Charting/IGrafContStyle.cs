/*
 * Declares the look of a control chart's points and lines: interior, border and selected-point
 * colours, the control-line colour, point size and shape, the limit-label font, and the schema
 * code, which here can also be set.
 */
using System.Windows.Media;
using Selriro.ZalsaVik.Graphics.Shapes;
using Selriro.ZalsaVik.Wpf;
namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>What GrafContStyle and the charts that re-expose it share.</summary>
    public interface IGrafContStyle {
        string ivcodSchema { get; set; }
        Color ioClrInteriorPunto { get; set; }
        Color ioClrBordePunto { get; set; }
        Color ioClrLineasControl { get; set; }
        Color ioClrPuntoSeleccionado { get; set; }
        /// <summary>
        /// This colour is read-only, unlike the other colours in the interface.
        /// </summary>
        Color ioClrFdC { get; }
        double ivvalAnchoTotalPunto { get; set; }
        eTipoDrPoint ieTipoDrPoint { get; set; }
        double ivvalFontSizeLim { get; set; }
        string ivstrFontFamily { get; set; }
        void AsignarSchema(ColorSchema vioColorSchema);
    }
}
