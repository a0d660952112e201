/*
 * Font colour, background, size, family, style and weight, plus a read-only schema code; the
 * member set repeats IGrafoElementoStyle, but the two interfaces are unrelated types.
 */
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
namespace Selriro.ZalsaVik.Graphics.Diagramming {
    public interface IIshiRamaViewStyle {
        string ivcodSchema { get; }
        Color ioClrFont { get; set; }
        Color ioClrBg { get; set; }
        double ivvalFontSize { get; set; }
        string ivstrFontFamily { get; set; }
        FontStyle ieFontStyle { get; set; }
        FontWeight ieFontWeight { get; set; }
    }
}
