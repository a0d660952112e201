/*
 * Declares the mean-chart options: which run rules are evaluated (beyond limits, 2 of 3 beyond 2s,
 * 4 of 5 beyond 1s, 8 on one side, trend of 6), manual control limits, and spec lines with their
 * labels.
 */
namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>What GrafContXmPref and the charts that re-expose it share.</summary>
    public interface IGrafContXmPref {
        bool ivblnEvaluarRuleSobreLimites { get; set; }
        bool ivblnEvaluarRule2de3sobre2s { get; set; }
        bool ivblnEvaluarRule4de5sobre1s { get; set; }
        bool ivblnEvaluarRule8deUnLado { get; set; }
        bool ivblnEvaluarRuleTendencia6 { get; set; }
        /// <summary>
        /// The three manual limits are read-only here; they change together through
        /// AsignarLimitesManual, taking LIC, LC and LSC in that order, while ivblnLimitesManual is
        /// a separate flag.
        /// </summary>
        double ivvalLICManual { get; }
        double ivvalLCManual { get; }
        double ivvalLSCManual { get; }
        bool ivblnLimitesManual { get; set; }
        bool ivblnMostrarEspe { get; set; }
        bool ivblnMostrarLabelsEspe { get; set; }
        void AsignarLimitesManual(double vivvalLIC, double vivvalLC, double vivvalLSC);
    }
}
