/*
 * Switches for axes, data and specification labels, and titles in comparison charts.
 */
namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>What ComparPref and the charts that re-expose it share.</summary>
    public interface IComparPref {
        bool ivblnMostrarEjeX { get; set; }
        bool ivblnMostrarEjeY { get; set; }
        bool ivblnMostrarLabelsDatos { get; set; }
        bool ivblnMostrarEspe { get; set; }
        bool ivblnMostrarLabelsEspe { get; set; }
        bool ivblnMostrarTituloDSDim { get; set; }
        /// <summary>
        /// This is the only member that is not a bool.
        /// </summary>
        eComparInfoRender ieComparInfoRender { get; set; }
    }
}
