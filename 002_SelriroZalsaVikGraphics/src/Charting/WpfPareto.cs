using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml;
using Siberix.Report;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    /// <summary>
    /// WPF host of a Pareto chart: measures, lays out and draws it, and raises
    /// ParetoSegmentSelected for the bar segment under a left click.
    /// </summary>
    public class WpfPareto : FrameworkElement, ICyladorChart
    {
        private readonly Pareto mioPareto;

        public event ParetoSegmentSelectedEventHandler ParetoSegmentSelected;

        public WpfPareto(Pareto vioPareto)
        {
            mioPareto = vioPareto;
            mioPareto.PropertyChanged += mioPareto_PropertyChanged;
        }

        public Pareto ioPareto { get { return mioPareto; } }

        private void mioPareto_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            InvalidateMeasure();
            InvalidateVisual();
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            mioPareto.Medir();
            return base.MeasureOverride(availableSize);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            mioPareto.Arrange(new Rect(finalSize), 0, 0, 0, 0);
            return base.ArrangeOverride(finalSize);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // A transparent background lets clicks anywhere in the area reach the control.
            drawingContext.DrawRectangle(Brushes.Transparent, null, new Rect(RenderSize));
            mioPareto.Render(drawingContext);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            ParetoClaseSegmento lo = mioPareto.GetParetoClaseDePt(e.GetPosition(this));
            if (lo != null && ParetoSegmentSelected != null) ParetoSegmentSelected(this, lo);
        }

        public string ivstrEMFDeCyladorDV(double vivvalWidth, double vivvalHeight) { return mioPareto.ivstrEMFDeCyladorDV(vivvalWidth, vivvalHeight); }
        public void Render(ICanvas vioCanvas, Rect vioRect) { mioPareto.Render(vioCanvas, vioRect); }
        public void Render(XmlWriter vioXml, Rect vioRect) { mioPareto.Render(vioXml, vioRect); }
    }
}
