using System.Windows.Controls.Primitives;

namespace Selriro.ZalsaVik.Wpf.Controls
{
    /// <summary>
    /// Controla el movimiento de las RichGraphics.
    /// </summary>
    public class gicMoveThumb : Thumb
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public gicMoveThumb()
        {
            // The thumb moves the Control held in its DataContext, not itself; with no Control
            // there, the drag does nothing.
            DragDelta += new DragDeltaEventHandler(MoveThumb_DragDelta);
        }

        /// <summary>
        /// Control de movimiento de zona RichGraphic con el ratón.
        /// </summary>
        /// <param name="sender">Zona a mover</param>
        /// <param name="e">Evento de Drag del ratón</param>
        private void MoveThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            //Control a mover
            System.Windows.Controls.Control loControl = this.DataContext as System.Windows.Controls.Control;
            //Es un Grid?
            bool llEsGrid = loControl != null && (loControl.Parent as System.Windows.Controls.Grid) != null;

            //Hay control para mover
            if (loControl != null)
            {
                if (llEsGrid)
                {
                    // Inside a Grid the position lives in Margin. Adding the delta to Left/Top and
                    // subtracting it from Right/Bottom shifts the control without resizing it:
                    // Margin (10,10,50,50) dragged 5 right becomes (15,10,45,50).
                    loControl.Margin = new System.Windows.Thickness(loControl.Margin.Left + e.HorizontalChange, loControl.Margin.Top + e.VerticalChange, loControl.Margin.Right - e.HorizontalChange, loControl.Margin.Bottom - e.VerticalChange);
                }
                else
                {
                    //Capturamos sus valores iniciales
                    double lnCanvasPosX = System.Windows.Controls.Canvas.GetLeft(loControl);
                    // An unset Canvas.Left or Canvas.Top reads as NaN, so the control needs
                    // explicit Canvas coordinates to move.
                    double lnCanvasPosY = System.Windows.Controls.Canvas.GetTop(loControl);

                    //Movemos el Control
                    System.Windows.Controls.Canvas.SetLeft(loControl, lnCanvasPosX + e.HorizontalChange);
                    System.Windows.Controls.Canvas.SetTop(loControl, lnCanvasPosY + e.VerticalChange);
                }
            }   
        }
    }
}
