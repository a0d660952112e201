/*
 * Provides a transparent drag handle for a diagram element. The thumb's DataContext must be the
 * element's Control, whose Tag holds its GrafoElemento and whose Parent is the containing Grafo or
 * a Grid. Clicks select or open the element through the Grafo, and drags either shift a
 * Grid-hosted control's margins or hand the offset to GrafoElemento.AplicarDrag.
 */
using System;
using System.IO;

using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows;
using System.Text;

namespace Selriro.ZalsaVik.Graphics.Diagramming
{
	public class MoveGrafoElement : Thumb
	{
		public MoveGrafoElement()
		{
			string s = " <ControlTemplate x:Key=\"MoveThumbTemplate\" TargetType=\"{x:Type graph:MoveGrafoElement}\"><Rectangle Fill=\"Transparent\"></Rectangle ></ControlTemplate> ";

			MemoryStream stream = new MemoryStream(Encoding.ASCII.GetBytes(s));
			ParserContext context = new ParserContext();

			// These mappings let the parser resolve the unprefixed element names, x:Key and
			// x:Type, and the graph prefix used in TargetType.
			context.XmlnsDictionary.Add("", "http://schemas.microsoft.com/winfx/2006/xaml/presentation");
			context.XmlnsDictionary.Add("x", "http://schemas.microsoft.com/winfx/2006/xaml");
			context.XmlnsDictionary.Add("graph", "clr-namespace:Selriro.ZalsaVik.Graphics.Diagramming;assembly=FenteTro");

			ControlTemplate template = (ControlTemplate)XamlReader.Load(stream, context);

			// The template draws only a transparent rectangle, so the thumb is invisible but still
			// takes mouse input over its area.
			this.Template = template;

			DragDelta += new DragDeltaEventHandler(MoveThumb_DragDelta);
			this.PreviewMouseDown += MoveGrafoElement_PreviewMouseDown;
		}

		void MoveGrafoElement_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			Control control = this.DataContext as Control;
			if (e.ClickCount == 1)
			{
				((control.Parent as Grafo)).Select(((GrafoElemento)control.Tag));
			}
			else if (e.ClickCount == 2)
			{
				((control.Parent as Grafo)).Access(((GrafoElemento)control.Tag));
			}
		}

		private void MoveThumb_DragDelta(object sender, DragDeltaEventArgs e)
		{
			Control voControl = this.DataContext as Control;
			bool bEsArea = voControl != null && voControl.Parent is Grid;
			GrafoElemento vioGrafoElemento = voControl != null ? voControl.Tag as GrafoElemento : null;

			if (voControl != null)
			{
				if (bEsArea)
				{
					// Left and top grow while right and bottom shrink by the same delta, so the
					// size stays fixed: margins (10,20,10,20) dragged by (+5,-3) become
					// (15,17,5,23).
					voControl.Margin = new Thickness (voControl.Margin.Left + e.HorizontalChange, voControl.Margin.Top + e.VerticalChange, voControl.Margin.Right - e.HorizontalChange, voControl.Margin.Bottom - e.VerticalChange);
				}
				else
				{
					vioGrafoElemento.AplicarDrag(e.HorizontalChange, e.VerticalChange);
				}
			}
		}
	}
}
