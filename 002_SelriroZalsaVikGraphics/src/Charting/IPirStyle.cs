/*
 * Segment and text styling for ePirTipo charts: segment border width and colours, font colour,
 * radar axis colour, and one font family with separate sizes for title, subtitle and labels.
 */
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
namespace Selriro.ZalsaVik.Graphics.Charting {
    public interface IPirStyle {
        string ivcodSchema { get; }
        double ivvalAnchoBordeSegmento { get; set; }
        Color ioClrInteriorSegmento { get; set; }
        Color ioClrBordeSegmento { get; set; }
        Color ioClrFont { get; set; }
        Color ioClrEjeRadar { get; set; }
        string ivstrFontFamily { get; set; }
        double ivvalFontSizeTitulo { get; set; }
        double ivvalFontSizeSubTitulo { get; set; }
        double ivvalFontSizeLabel { get; set; }
    }
}
