/*
 * Declares what a histogram ensemble shows: its visibility and title, the box, dot and probability
 * plots, histogram classes and frequency polygon, spec lines, Xm ±2s and ±3s, Gauss curves,
 * median/Q1/Q3, the Y-axis scale and a regression line, together with a distribution type, a data
 * transformation and a normality-test kind.
 */
using Selriro.MileVex.UiBrDc.Stat;
using Selriro.MileVex.UiBrDc.Stat.Spc;
namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>What HistoEnsamblePref and the charts that re-expose it share.</summary>
    public interface IHistoEnsamblePref {
        bool ivblnVisible { get; set; }
        string ivstrTitulo { get; set; }
        bool ivblnMostrarBoxPlot { get; set; }
        bool ivblnMostrarDotPlot { get; set; }
        bool ivblnMostrarProbPlot { get; set; }
        bool ivblnMostrarHistoClases { get; set; }
        bool ivblnMostrarTitulo { get; set; }
        bool ivblnMostrarPoligonoFrecuencia { get; set; }
        bool ivblnMostrarEspe { get; set; }
        bool ivblnMostrarXm3Sigma { get; set; }
        bool ivblnMostrarXm2Sigma { get; set; }
        bool ivblnMostrarGauss { get; set; }
        bool ivblnMostrarGaussCP { get; set; }
        bool ivblnMostrarMedianaQ1Q3 { get; set; }
        bool ivblnMostrarEscalaEjeY { get; set; }
        /// <summary>
        /// The flag and ioEspeCVDePrueba come as a pair; nothing in the interface requires the spec
        /// to be non-null when the flag is true.
        /// </summary>
        bool ivblnUtilizarEspeCVDePrueba { get; set; }
        EspeCV ioEspeCVDePrueba { get; set; }
        bool ivblnMostrarLineaRegresion { get; set; }
        eTipoDistribucion ieTipoDistribucion { get; set; }
        TrfDatos ioTrfDatos { get; set; }
        eTipoTestDeNormalidad ieTipoTestDeNormalidad { get; set; }
    }
}
