/*
 * Declares the text style of a histogram ensemble: font colour, size, family, style and weight, a
 * schema code that can only be read, and AsignarSchema to apply a ColorSchema.
 */
using System.Windows;
using System.Windows.Media;
using Selriro.ZalsaVik.Wpf;
namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>What HistoEnsambleStyle and the charts that re-expose it share.</summary>
    public interface IHistoEnsambleStyle {
        string ivcodSchema { get; }
        Color ioClrFont { get; set; }
        double ivvalFontSize { get; set; }
        string ivstrFontFamily { get; set; }
        FontStyle ieFontStyle { get; set; }
        FontWeight ieFontWeight { get; set; }
        void AsignarSchema(ColorSchema vioColorSchema);
    }
}
