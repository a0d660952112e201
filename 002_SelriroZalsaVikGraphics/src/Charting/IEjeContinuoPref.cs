/*
 * Declares the options of a continuous axis: whether a Trf line is drawn, the unit text and its
 * alignment, the tick data type, whether the exact lower and upper ends and the unit beside each
 * value are shown, and a manual scale.
 */
using System.Windows;
namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>What EjeContinuoPref and the charts that re-expose it share.</summary>
    public interface IEjeContinuoPref {
        bool ivblnVerLineaTrf { get; set; }
        HorizontalAlignment ieAlignUnid { get; set; }
        string ivcodUnid { get; set; }
        eTipoDatoTick ieTipoDatoTick { get; set; }
        bool ivblnMostrarExtremoInferiorExacto { get; set; }
        bool ivblnMostrarExtremoSuperiorExacto { get; set; }
        bool ivblnMostrarUnidadAlLadoDelValor { get; set; }
        /// <summary>
        /// The three values below give the manual scale's start, end and step; nothing at interface
        /// level ties them to this flag or checks that start is below end.
        /// </summary>
        bool ivblnEscalaManual { get; set; }
        double ivvalEscalaManualIni { get; set; }
        double ivvalEscalaManualFin { get; set; }
        double ivvalEscalaManualPaso { get; set; }
    }
}
