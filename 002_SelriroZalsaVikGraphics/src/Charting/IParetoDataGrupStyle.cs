/*
 * Per-data-group Pareto style: text, fill and border colours of a class and its border width, plus
 * a read-only schema code.
 */
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
namespace Selriro.ZalsaVik.Graphics.Charting {
    public interface IParetoDataGrupStyle {
        string ivcodSchema { get; }
        Color ioClrTextoInteriorClase { get; set; }
        Color ioClrInteriorClase { get; set; }
        Color ioClrBordeClase { get; set; }
        double ivvalAnchoBordeClase { get; set; }
    }
}
