namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>What ComparGrupPref and the charts that re-expose it share.</summary>
    public interface IComparGrupPref {
        string ivstrTitulo { get; set; }
        string ivstrSubTitulo { get; set; }
        string ivnomAbsisas { get; set; }
        string ivcodCriterioDataGrup { get; set; }
        string ivstrInfoAdicionalDataGrup { get; set; }
        string ivstrLngInfoAdicionalDataGrup { get; set; }
    }
}
