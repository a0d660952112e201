/*
 * Declares how a histogram is drawn: the class count, width and start, the bar orientation and the
 * axes, and which reference lines (specs, Xm ±3s and ±2s, median/Q1/Q3) appear, each with an
 * optional label, plus the Gauss curves, the class bars and the frequency polygon.
 */
namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>What HistoPref and the charts that re-expose it share.</summary>
    public interface IHistoPref {
        /// <summary>
        /// Class count, class width and class start are three independent values; nothing here
        /// keeps them consistent with one another.
        /// </summary>
        short ivnroClases { get; set; }
        double ivvalIntervaloClase { get; set; }
        double ivvalInicioClases { get; set; }
        bool ivblnBarrasVerticales { get; set; }
        bool ivblnMostrarEjeX { get; set; }
        bool ivblnMostrarEjeY { get; set; }
        bool ivblnMostrarEspe { get; set; }
        bool ivblnMostrarXm3Sigma { get; set; }
        bool ivblnMostrarXm2Sigma { get; set; }
        bool ivblnMostrarMedianaQ1Q3 { get; set; }
        bool ivblnMostrarLabelsEspe { get; set; }
        bool ivblnMostrarLabelsXm3Sigma { get; set; }
        bool ivblnMostrarLabelsXm2Sigma { get; set; }
        bool ivblnMostrarLabelsMedianaQ1Q3 { get; set; }
        bool ivblnMostrarGauss { get; set; }
        bool ivblnMostrarGaussCP { get; set; }
        bool ivblnMostrarHistoClases { get; set; }
        bool ivblnMostrarPoligonoFrecuencia { get; set; }
    }
}
