/*
 * Style contract for a histogram-like chart that a renderer reads. It covers fill and border
 * colours of class rectangles, colours for the specification and estimator lines, the two Gauss
 * curves and the frequency polygon. It also holds corner radius, line widths and font settings,
 * plus a read-only schema code.
 */
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
namespace Selriro.ZalsaVik.Graphics.Charting {
    public interface IHistoStyle {
        /// <summary>
        /// Read-only, so the schema code can't be reassigned through this interface; only the
        /// implementer sets it.
        /// </summary>
        string ivcodSchema { get; }
        Color ioClrInteriorClase { get; set; }
        Color ioClrBordeClase { get; set; }
        Color ioClrLineasEspe { get; set; }
        Color ioClrLineasEstimadores { get; set; }
        Color ioClrLineaGauss { get; set; }
        Color ioClrLineaGaussCP { get; set; }
        Color ioClrLineaPoligonoFrecuencia { get; set; }
        double ivvalRadioRectClase { get; set; }
        double ivvalAnchoBordeClase { get; set; }
        double ivvalAnchoLineaGauss { get; set; }
        double ivvalAnchoLineaPoligonoFrecuencia { get; set; }
        string ivstrFontFamily { get; set; }
        double ivvalFontSizeLabel { get; set; }
    }
}
