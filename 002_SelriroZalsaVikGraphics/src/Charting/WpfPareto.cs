/*
 * Wraps a Pareto chart in a WPF element. Any change the chart reports invalidates measure and
 * render, and MeasureOverride has the chart measure itself. ArrangeOverride rebuilds a transparent
 * background and lays the chart out over the full final size, and OnRender paints the background
 * and then the chart. Releasing the left button maps the point to a segment, and
 * ParetoSegmentSelected is raised when one is hit.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Selriro.ZalsaVik.Graphics.Shapes;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    /// <summary>
    /// WPF host of a Pareto: lays it out in the element's size, draws it over a transparent
    /// background (so the whole area gets mouse events) and reports the segment clicked.
    /// </summary>
    public class WpfPareto : FrameworkElement
    {
        private Pareto mioPareto = null;
        private DrRectangle mioDrFondo = null;

        public event ParetoSegmentSelectedEventHandler ParetoSegmentSelected;

        public WpfPareto(Pareto vioPareto)
        {
            mioPareto = vioPareto;
            // Every property change on the chart then forces a new measure and a redraw of this
            // element.
            mioPareto.PropertyChanged += mioPareto_PropertyChanged;
        }

        private void mioPareto_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            InvalidateMeasure();
            InvalidateVisual();
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            mioPareto.Medir();
            // The chart's measure only updates its own state. The desired size this element
            // returns comes from the base class, not from the chart.
            return base.MeasureOverride(availableSize);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // The background is rebuilt on each arrange so that it covers the current size. A
            // transparent brush still takes hit tests, unlike a null brush, so clicks anywhere in
            // the area reach this element.
            mioDrFondo = new DrRectangle(new Rect(finalSize), null, Brushes.Transparent);
            ((ICyladorChartData)mioPareto).Arrange(new Rect(finalSize), 0, 0, 0, 0);
            return base.ArrangeOverride(finalSize);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // The background is created in ArrangeOverride, which WPF runs before render.
            mioDrFondo.Render(drawingContext);
            mioPareto.Render(drawingContext);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            ParetoClaseSegmento lioSegmento = mioPareto.GetParetoClaseDePt(e.GetPosition(this));
            // The event is raised only when a segment was hit and a handler is attached.
            if (lioSegmento != null && ParetoSegmentSelected != null) ParetoSegmentSelected(this, lioSegmento);
        }
    }
}
