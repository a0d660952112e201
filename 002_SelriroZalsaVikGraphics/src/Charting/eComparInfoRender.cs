namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>What a group comparison draws per group: mean, ±3s band, max/min or combinations.</summary>
    public enum eComparInfoRender {
        Promedio,
        MasMenos3s,
        PromedioMasMenos3s,
        MaxMin,
        PromedioMaxMin
    }
}
