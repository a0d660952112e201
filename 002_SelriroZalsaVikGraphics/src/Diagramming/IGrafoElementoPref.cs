/*
 * Layout settings for a graph element: its shape, and width and height that are each fixed or
 * automatic. It also sets automatic text line breaks with a height-to-width text ratio, border
 * width, and a lower-left image URI.
 */
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
namespace Selriro.ZalsaVik.Graphics.Diagramming {
    public interface IGrafoElementoPref {
        eGrafoElementoForma ieGrafoElementoForma { get; set; }
        /// <summary>
        /// Each size value is paired with the Auto flag that follows it.
        /// </summary>
        double ivvalWidth { get; set; }
        bool ivblnAutoWidth { get; set; }
        double ivvalHeight { get; set; }
        bool ivblnAutoHeight { get; set; }
        bool ivblnAutoTextoLineBreak { get; set; }
        double ivvalRatioHWenTexto { get; set; }
        double ivvalAnchoBorder { get; set; }
        string ivstrUriImgLowerLeft { get; set; }
    }
}
