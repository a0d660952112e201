using System.Windows.Media;
namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>What GrafContXmStyle and the charts that re-expose it share.</summary>
    public interface IGrafContXmStyle {
        Color ioClrLineasEspe { get; set; }
    }
}
