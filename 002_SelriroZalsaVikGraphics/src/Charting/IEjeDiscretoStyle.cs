namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>What EjeDiscretoStyle and the charts that re-expose it share.</summary>
    public interface IEjeDiscretoStyle {
    }
}
