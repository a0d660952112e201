/*
 * Handler signature for a selected PirSegmentInfo, also passing which WPF mouse button triggered
 * it.
 */
using System.Windows.Input;
namespace Selriro.ZalsaVik.Graphics.Charting {
    public delegate void PirSegmentSelectedEventHandler(object sender, PirSegmentInfo vioPirSegmentInfo, MouseButton vieMouseButton);
}
