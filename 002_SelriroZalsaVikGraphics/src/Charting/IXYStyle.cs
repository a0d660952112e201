/*
 * XY chart appearance: point fill, border and selected colours, specification-line colour, point
 * size, border thickness and shape, and font. The point members repeat those of IProbPlotStyle,
 * without its regression and estimator settings.
 */
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Selriro.ZalsaVik.Graphics.Shapes;
namespace Selriro.ZalsaVik.Graphics.Charting {
    public interface IXYStyle {
        string ivcodSchema { get; }
        Color ioClrInteriorPunto { get; set; }
        Color ioClrBordePunto { get; set; }
        Color ioClrPuntoSeleccionado { get; set; }
        //-------------------------------------------------
        Color ioClrLineasEspe { get; set; }
        //-------------------------------------------------
        double ivvalAnchoTotalPunto { get; set; }
        double ivvalGrosorBordePunto { get; set; }
        Selriro.ZalsaVik.Graphics.Shapes.eTipoDrPoint ieTipoDrPoint { get; set; }
        double ivvalFontSize { get; set; }
        string ivstrFontFamily { get; set; }
    }
}
