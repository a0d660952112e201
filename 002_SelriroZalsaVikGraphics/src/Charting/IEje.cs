namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>Marks a chart axis (EjeContinuo, EjeDiscreto).</summary>
    public interface IEje {
    }
}
