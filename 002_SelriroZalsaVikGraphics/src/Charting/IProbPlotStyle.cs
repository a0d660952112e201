/*
 * Appearance of a probability plot: point fill, border and selected-point colours, and colours for
 * specification, estimator and regression lines. It also holds the regression line width, point
 * size, border thickness and shape, and font, plus a read-only schema code.
 */
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Selriro.ZalsaVik.Graphics.Shapes;
namespace Selriro.ZalsaVik.Graphics.Charting {
    public interface IProbPlotStyle {
        string ivcodSchema { get; }
        Color ioClrInteriorPunto { get; set; }
        Color ioClrBordePunto { get; set; }
        Color ioClrPuntoSeleccionado { get; set; }
        //-------------------------------------------------
        Color ioClrLineasEspe { get; set; }
        Color ioClrLineasEstimadores { get; set; }
        Color ioClrLineaRegresion { get; set; }
        //-------------------------------------------------
        double ivvalAnchoLineaRegresion { get; set; }
        //-------------------------------------------------
        double ivvalAnchoTotalPunto { get; set; }
        double ivvalGrosorBordePunto { get; set; }
        Selriro.ZalsaVik.Graphics.Shapes.eTipoDrPoint ieTipoDrPoint { get; set; }
        double ivvalFontSize { get; set; }
        string ivstrFontFamily { get; set; }
    }
}
