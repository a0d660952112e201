namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>What GrafContEnsamblePref and the charts that re-expose it share.</summary>
    public interface IGrafContEnsamblePref {
        string ivstrTitulo { get; set; }
        bool ivblnMostrarEspe { get; set; }
    }
}
