using System;
using System.Windows.Media;
using Selriro.ZalsaVik.Graphics.Shapes;
namespace Selriro.ZalsaVik.Graphics.Charting {
    /// <summary>What ComparDataDSDimStyle and the charts that re-expose it share.</summary>
    public interface IComparDataDSDimStyle {
        Color ioClrInteriorPunto { get; set; }
        Color ioClrBordePunto { get; set; }
        Double ivvalAnchoTotalPunto { get; set; }
        eTipoDrPoint ieTipoDrPoint { get; set; }
    }
}
