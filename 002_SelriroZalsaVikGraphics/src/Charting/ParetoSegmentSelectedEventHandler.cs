/*
 * Handler signature receiving the sender and the ParetoClaseSegmento that was selected.
 */
namespace Selriro.ZalsaVik.Graphics.Charting {
    public delegate void ParetoSegmentSelectedEventHandler(object sender, ParetoClaseSegmento vioParetoClaseSegmento);
}
