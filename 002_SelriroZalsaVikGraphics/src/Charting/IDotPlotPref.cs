/*
 * Dot plot options: axis dictionary, point stacking, which reference lines and labels are shown,
 * axes and orientation, and string codes for per-point styling.
 */
namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>What DotPlotPref and the charts that re-expose it share.</summary>
    public interface IDotPlotPref {
        string ivcodDictEjeY { get; set; }
        bool ivblnPuntosApiladosEnMedio { get; set; }
        bool ivblnMostrarEspe { get; set; }
        /// <summary>
        /// Each line switch for Espe, Xm3Sigma, Xm2Sigma and MedianaQ1Q3 has a matching label
        /// switch below.
        /// </summary>
        bool ivblnMostrarXm3Sigma { get; set; }
        bool ivblnMostrarXm2Sigma { get; set; }
        bool ivblnMostrarMedianaQ1Q3 { get; set; }
        bool ivblnMostrarLabelsEspe { get; set; }
        bool ivblnMostrarLabelsXm3Sigma { get; set; }
        bool ivblnMostrarLabelsXm2Sigma { get; set; }
        bool ivblnMostrarLabelsMedianaQ1Q3 { get; set; }
        bool ivblnMostrarEjeX { get; set; }
        bool ivblnMostrarEjeY { get; set; }
        bool ivblnHorizontal { get; set; }
        /// <summary>
        /// Five string codes named after the point members that IDotPlotStyle declares as values:
        /// interior colour, point type, border colour, border thickness and total width.
        /// </summary>
        string ivcodDictStylerClrInteriorPunto { get; set; }
        string ivcodDictStylerTipoDrPoint { get; set; }
        string ivcodDictStylerClrBordePunto { get; set; }
        string ivcodDictStylerGrosorBordePunto { get; set; }
        string ivcodDictStylerAnchoTotalPunto { get; set; }
    }
}
