namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>What ComparLinePref and the charts that re-expose it share.</summary>
    public interface IComparLinePref {
        int ivnumIdDataGrup { get; set; }
        string ivnomDataGrup { get; set; }
        double ivval { get; set; }
    }
}
