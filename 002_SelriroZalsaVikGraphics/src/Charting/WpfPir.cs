/*
 * Hosts a Pir in a WPF element. A property change on the Pir invalidates arrange and render,
 * ArrangeOverride rebuilds a transparent background and lays the Pir out over the final size, and
 * OnRender paints the background and then the Pir. There is no measure override, so a change only
 * reruns arrange. Releasing any mouse button over a segment raises PirSegmentSelected with that
 * segment.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Selriro.ZalsaVik.Graphics.Shapes;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    /// <summary>
    /// WPF host of a Pir: lays it out in the element's size, draws it over a transparent
    /// background and reports the segment clicked, with the mouse button.
    /// </summary>
    public class WpfPir : FrameworkElement
    {
        private Pir mioPir = null;
        private DrRectangle mioDrFondo = null;

        public event PirSegmentSelectedEventHandler PirSegmentSelected;

        public WpfPir(Pir vioPir)
        {
            mioPir = vioPir;
            mioPir.PropertyChanged += mioPir_PropertyChanged;
        }

        private void mioPir_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only arrange is invalidated, because layout here happens entirely in
            // ArrangeOverride.
            InvalidateArrange();
            InvalidateVisual();
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            mioDrFondo = new DrRectangle(new Rect(finalSize), null, Brushes.Transparent);
            ((ICyladorChartData)mioPir).Arrange(new Rect(finalSize), 0, 0, 0, 0);
            return base.ArrangeOverride(finalSize);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            mioDrFondo.Render(drawingContext);
            mioPir.Render(drawingContext);
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            PirSegmentInfo lioPSI = mioPir.GetPirSegmentInfoDePt(e.GetPosition(this));
            // ChangedButton tells handlers which button was released, so left and right clicks can
            // be told apart.
            if (lioPSI != null && PirSegmentSelected != null) PirSegmentSelected(this, lioPSI, e.ChangedButton);
        }
    }
}
