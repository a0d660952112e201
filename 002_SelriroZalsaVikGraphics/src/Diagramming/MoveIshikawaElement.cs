/*
 * Provides a Thumb that selects and drags the diagram element it is bound to: its DataContext is
 * the moved Control, whose Tag holds the IshiRamaView and whose Parent is the Ishikawa that
 * handles selection. A mouse press selects the view as the drag begins; each drag step either
 * shifts the Control's margins inside a Grid or hands the offset to the view's AplicarDrag.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Diagnostics.CodeAnalysis;

namespace Selriro.ZalsaVik.Graphics.Diagramming
{
    public class MoveIshikawaElement : Thumb
    {
        public MoveIshikawaElement()
        {
            DragDelta += new DragDeltaEventHandler(MoveThumb_DragDelta);
            PreviewMouseDown += MoveIshikawaElement_PreviewMouseDown;
        }

        /// <summary>
        /// PreviewMouseDown tunnels before the Thumb's own mouse handling, so the view is selected
        /// as the drag begins.
        /// </summary>
        private void MoveIshikawaElement_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Control vioControlSeleccionado = DataContext as Control;
            #region Seleccionar
            (vioControlSeleccionado.Parent as Ishikawa).Select(((IshiRamaView)vioControlSeleccionado.Tag));
            #endregion
        }

        private void MoveThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            Control vioControlSeleccionado = DataContext as Control;
            Boolean vidblGrid = (vioControlSeleccionado.Parent is Grid);
            IshiRamaView vioIRViewSelected = vioControlSeleccionado.Tag as IshiRamaView;
            #region Adaptar Drag
            if (vioControlSeleccionado != null)
            {
                if (vidblGrid)
                {
                    // Left and top grow by the delta while right and bottom shrink by it, moving
                    // the Control without resizing it; for example, a 5-pixel drag to the right
                    // turns left and right margins of 10 and 20 into 15 and 15.
                    vioControlSeleccionado.Margin = new Thickness(
                    vioControlSeleccionado.Margin.Left + e.HorizontalChange,
                    vioControlSeleccionado.Margin.Top + e.VerticalChange,
                    vioControlSeleccionado.Margin.Right - e.HorizontalChange,
                    vioControlSeleccionado.Margin.Bottom - e.VerticalChange);
                }
                else
                {
                    vioIRViewSelected.AplicarDrag(e.HorizontalChange, e.VerticalChange);
                }

            }
            #endregion
        }
    }
}
