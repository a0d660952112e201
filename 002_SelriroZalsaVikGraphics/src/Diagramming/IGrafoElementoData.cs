/*
 * Three settable strings for a graph element: ivstr, the tooltip XAML ivxamlTTip, and ivobs.
 */
namespace Selriro.ZalsaVik.Graphics.Diagramming {
    public interface IGrafoElementoData {
        string ivstr { get; set; }
        string ivxamlTTip { get; set; }
        string ivobs { get; set; }
    }
}
