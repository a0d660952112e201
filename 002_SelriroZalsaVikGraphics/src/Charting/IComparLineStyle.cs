/*
 * Colour, dash, thickness and font of a comparison line, plus drawing objects to read.
 */
using System.Windows;
using System.Windows.Media;
using Selriro.ZalsaVik.Graphics.Shapes;
namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>What ComparLineStyle and the charts that re-expose it share.</summary>
    public interface IComparLineStyle {
        Color ioClr { get; set; }
        /// <summary>
        /// Brush and Pen are get-only, unlike the settable colour, dash style and thickness.
        /// </summary>
        Brush ioBrush { get; }
        Pen ioPen { get; }
        eDashStyle ieDashStyle { get; set; }
        double ivvalGrosor { get; set; }
        double ivvalFontSize { get; set; }
        string ivstrFontFamily { get; set; }
        FontStyle ieFontStyle { get; set; }
        FontWeight ieFontWeight { get; set; }
        /// <summary>
        /// Get-only, beside the settable font size, family, style and weight.
        /// </summary>
        Typeface ioTypeFace { get; }
    }
}
