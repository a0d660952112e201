namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>What GrafContDataGrupPref and the charts that re-expose it share.</summary>
    public interface IGrafContDataGrupPref {
        bool ivblnActivo { get; set; }
        int ivnumIdDataGrup { get; set; }
    }
}
