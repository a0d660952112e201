/*
 * Kinds of Pir chart: pyramid, pie or radar; Piramide is 0, the default.
 */
namespace Selriro.ZalsaVik.Graphics.Charting {
    public enum ePirTipo {
        Piramide,
        Torta,
        Radar
    }
}
