namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>Gives a mean chart the dispersion that its companion range chart computes.</summary>
    public interface IGrafContCalculadorDeDispersion {
        void ResetearValXmm();
        void AsignarValXmm(GrafContDataGrup vioGrup, double vivvalXmm);
        int ivnumObsPorSG { get; }
        double? ivvalDesvioStdCP(GrafContDataGrup vioGrup);
    }
}
