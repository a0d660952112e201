namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>What ComparDataDSDimPref and the charts that re-expose it share.</summary>
    public interface IComparDataDSDimPref {
        bool ivblnActivo { get; set; }
        int ivnumIdDataGrup { get; set; }
    }
}
