/*
 * The five point attributes a styler can drive, matching the five styler codes of IProbPlotPref.
 */
namespace Selriro.ZalsaVik.Graphics.Charting {
    public enum eTipoPuntoStyler {
        ClrInteriorPunto,
        ClrBordePunto,
        GrosorBordePunto,
        TipoDrPoint,
        AnchoTotalPunto
    }
}
