/*
 * What a data manager asks the chart to do after a selection: nothing, prepare data again, or
 * invalidate measure, arrange or rendering.
 */
using System.Windows.Controls;
namespace Selriro.ZalsaVik.Graphics.Charting {
    public enum eTipoAccionRequeridaEnChart {
        NoAction,
        Prepare,
        InvalidateMeasure, // UIElement.InvalidateMeasure
        InvalidateArrange, // UIElement.InvalidateArrange
        InvalidateVisual // UIElement.InvalidateVisual
    }
}
