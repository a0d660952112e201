namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>What ComparDataGrupPref and the charts that re-expose it share.</summary>
    public interface IComparDataGrupPref {
        bool ivblnActivo { get; set; }
        int ivnumIdDataGrup { get; set; }
    }
}
