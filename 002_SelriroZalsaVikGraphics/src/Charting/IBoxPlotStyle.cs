/*
 * Box plot colours, sizes and font that BoxPlotStyle and the charts re-exposing it all offer.
 */
using System.Windows.Media;
using Selriro.ZalsaVik.Wpf;
namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>What BoxPlotStyle and the charts that re-expose it share.</summary>
    public interface IBoxPlotStyle {
        /// <summary>
        /// Only readable here, unlike the other members; AsignarSchema takes a ColorSchema.
        /// </summary>
        string ivcodSchema { get; }
        Color ioClrInterior { get; set; }
        Color ioClrBorde { get; set; }
        double ivvalRadioRect { get; set; }
        double ivvalAnchoBorde { get; set; }
        double ivvalRadioOutliers { get; set; }
        double ivvalAnchoTotal { get; set; }
        double ivvalFontSizeLabel { get; set; }
        string ivstrFontFamily { get; set; }
        void AsignarSchema(ColorSchema vioColorSchema);
    }
}
