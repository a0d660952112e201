/*
 * Declares the general options of an axis: whether its line, ticks, grid lines and an end arrow
 * are drawn, its orientation, and the title with its alignment and the font angle against the
 * horizontal.
 */
using System.Windows;
namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>What EjePref and the charts that re-expose it share.</summary>
    public interface IEjePref {
        bool ivblnVerLinea { get; set; }
        bool ivblnVerTicks { get; set; }
        bool ivblnGridLineas { get; set; }
        eEjeOrientacion ieEjeOrientacion { get; set; }
        bool ivblnVerFlechaFinDeLinea { get; set; }
        HorizontalAlignment ieAlignTitulo { get; set; }
        string ivstrTitulo { get; set; }
        double ivvalAnguloFontRespectoAHorizontal { get; set; }
    }
}
