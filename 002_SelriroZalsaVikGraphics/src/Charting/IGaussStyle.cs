/*
 * Declares the look of a Gauss curve: the colours of the curve and of the spec lines, the curve
 * width, the label font size and family, a read-only schema code, and AsignarSchema to recolour
 * from a ColorSchema.
 */
using System.Windows.Media;
using Selriro.ZalsaVik.Wpf;
namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>What GaussStyle and the charts that re-expose it share.</summary>
    public interface IGaussStyle {
        string ivcodSchema { get; }
        Color ioClrLineaGauss { get; set; }
        Color ioClrLineasEspe { get; set; }
        double ivvalAnchoLineaGauss { get; set; }
        double ivvalFontSizeLabel { get; set; }
        string ivstrFontFamily { get; set; }
        void AsignarSchema(ColorSchema vioColorSchema);
    }
}
