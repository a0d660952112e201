/*
 * Same three settable strings as IGrafoElementoData, declared as a separate interface.
 */
namespace Selriro.ZalsaVik.Graphics.Diagramming {
    public interface IIshiRamaViewData {
        string ivstr { get; set; }
        string ivxamlTTip { get; set; }
        string ivobs { get; set; }
    }
}
