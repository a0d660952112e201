namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>What EjeContinuoStyle and the charts that re-expose it share.</summary>
    public interface IEjeContinuoStyle {
        double ivvalFontSizeTrf { get; set; }
    }
}
