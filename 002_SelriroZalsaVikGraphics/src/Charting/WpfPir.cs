using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml;
using Siberix.Report;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    /// <summary>
    /// WPF host of a pie, pyramid or radar: lays out and draws it, and raises
    /// PirSegmentSelected with the button for the segment under a click.
    /// </summary>
    public class WpfPir : FrameworkElement, ICyladorChart
    {
        private readonly Pir mioPir;

        public event PirSegmentSelectedEventHandler PirSegmentSelected;

        public WpfPir(Pir vioPir)
        {
            mioPir = vioPir;
            mioPir.PropertyChanged += mioPir_PropertyChanged;
        }

        public Pir ioPir { get { return mioPir; } }

        private void mioPir_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            InvalidateMeasure();
            InvalidateVisual();
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            ((ICyladorChartData)mioPir).Arrange(new Rect(finalSize), 0, 0, 0, 0);
            return base.ArrangeOverride(finalSize);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // A transparent background lets clicks anywhere in the area reach the control.
            drawingContext.DrawRectangle(Brushes.Transparent, null, new Rect(RenderSize));
            mioPir.Render(drawingContext);
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            PirSegmentInfo lo = mioPir.GetPirSegmentInfoDePt(e.GetPosition(this));
            if (lo != null && PirSegmentSelected != null) PirSegmentSelected(this, lo, e.ChangedButton);
        }

        public string ivstrEMFDeCyladorDV(double vivvalWidth, double vivvalHeight) { return mioPir.ivstrEMFDeCyladorDV(vivvalWidth, vivvalHeight); }
        public void Render(ICanvas vioCanvas, Rect vioRect) { mioPir.Render(vioCanvas, vioRect); }
        public void Render(XmlWriter vioXml, Rect vioRect) { mioPir.Render(vioXml, vioRect); }
    }
}
