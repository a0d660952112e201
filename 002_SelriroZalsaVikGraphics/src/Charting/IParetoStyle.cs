/*
 * Pareto chart appearance in two groups. The first holds the cumulative-line colour and width, the
 * class-data font colour, the background, the bar-corner radius and the class-data font. The
 * second holds the labels box's colours, font and border width.
 */
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
namespace Selriro.ZalsaVik.Graphics.Charting {
    public interface IParetoStyle {
        string ivcodSchema { get; }
        Color ioClrLineaAcumulada { get; set; }
        Color ioClrFontDatosClase { get; set; }
        Color ioClrFondo { get; set; }
        double ivvalRadioRectClase { get; set; }
        double ivvalAnchoLineaAcumulada { get; set; }
        string ivstrFontFamilyDatosClase { get; set; }
        double ivvalFontSizeDatosClase { get; set; }//In points (Like Microsoft WPF TextElement.FontSize)
        /// <summary>
        /// FontStyle and FontWeight here are the WPF structs from System.Windows, imported above.
        /// </summary>
        FontStyle ieFontStyleDatosClase { get; set; }
        FontWeight ieFontWeightDatosClase { get; set; }
        // -----------------------------------------
        Color ioClrBordeYTextoCuadroLabels { get; set; }
        Color ioClrInteriorCuadroLabels { get; set; }
        string ivstrFontFamilyCuadroLabels { get; set; }
        double ivvalFontSizeCuadroLabels { get; set; }//In points (Like Microsoft WPF TextElement.FontSize)
        FontStyle ieFontStyleCuadroLabels { get; set; }
        FontWeight ieFontWeightCuadroLabels { get; set; }
        double ivvalAnchoBordeCuadroLabels { get; set; }
    }
}
