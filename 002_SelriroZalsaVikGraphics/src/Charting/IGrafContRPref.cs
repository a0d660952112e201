namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>What GrafContRPref and the charts that re-expose it share.</summary>
    public interface IGrafContRPref {
        bool ivblnEvaluarRuleSobreLimites { get; set; }
        double ivvalLICManual { get; }
        double ivvalLCManual { get; }
        double ivvalLSCManual { get; }
        bool ivblnLimitesManual { get; set; }
        void AsignarLimitesManual(double vivvalLIC, double vivvalLC, double vivvalLSC);
    }
}
