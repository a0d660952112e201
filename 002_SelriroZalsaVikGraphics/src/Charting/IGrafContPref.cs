namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>What GrafContPref and the charts that re-expose it share.</summary>
    public interface IGrafContPref {
        bool ivblnMostrarEjeX { get; set; }
        bool ivblnMostrarEjeY { get; set; }
        bool ivblnParamPorDataGrup { get; set; }
        bool ivblnFaseI { get; set; }
        bool ivblnMostrarLabelsLimites { get; set; }
        bool ivblnMostrarLabelsDatos { get; set; }
    }
}
