namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>What GrafContGrupPref and the charts that re-expose it share.</summary>
    public interface IGrafContGrupPref {
        string ivstrTitulo { get; set; }
        string ivstrSubTitulo { get; set; }
        string ivcodCriterioDataGrup { get; set; }
        string ivstrInfoAdicionalDataGrup { get; set; }
        string ivstrLngInfoAdicionalDataGrup { get; set; }
    }
}
