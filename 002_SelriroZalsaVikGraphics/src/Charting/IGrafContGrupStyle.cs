/*
 * Declares the look of a control-chart group panel: one background colour for the panel and
 * another for each data group, the font colour, size, family, style and weight, a read-only schema
 * code, and AsignarSchema to recolour from a ColorSchema.
 */
using System.Windows;
using System.Windows.Media;
using Selriro.ZalsaVik.Wpf;
namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>What GrafContGrupStyle and the charts that re-expose it share.</summary>
    public interface IGrafContGrupStyle {
        string ivcodSchema { get; }
        System.Windows.Media.Color ioClrFondo { get; set; }
        System.Windows.Media.Color ioClrFondoDataGrup { get; set; }
        System.Windows.Media.Color ioClrFont { get; set; }
        double ivvalFontSize { get; set; }
        string ivstrFontFamily { get; set; }
        System.Windows.FontStyle ieFontStyle { get; set; }
        System.Windows.FontWeight ieFontWeight { get; set; }
        void AsignarSchema(ColorSchema vioColorSchema);
    }
}
