namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>What BoxPlotPref and the charts that re-expose it share.</summary>
    public interface IBoxPlotPref {
        bool ivblnMostrarEje { get; set; }
        bool ivblnHorizontal { get; set; }
    }
}
