/*
 * Exports the chart to an EMF file, a Siberix canvas or an XML writer. Each export first calls
 * ArrangeOverride with the requested size, which repositions the axis and ensembles and rebuilds
 * the background and headers for that size. This reuses the axis height and margins from the last
 * measure. It then draws through the same Render calls used on screen.
 */
#region usings...
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Media;
using System.Windows.Interop;
using System.Windows.Controls;

// Siberix
using Siberix.Report;

using Selriro.ZalsaVik.Graphics.Shapes;
using Selriro.MileVex.UiBrDc;
using Selriro.MileVex.UiBrDc.Stat;

using System.Xml;
#endregion

namespace Selriro.ZalsaVik.Graphics.Charting
{
	/// <summary>
	/// Description of GrafContRenders.
	/// </summary>
	public partial class GrafContGrup
	{
		/// <summary>
		/// Creates a temporary .emf file, records the axis and ensembles into it through GDI+, and
		/// returns the file path. Header shapes are not drawn in this export.
		/// </summary>
		public string ivstrEMFDeCyladorDV(double vivvalWidth, double vivvalHeight)
		{
			string lostrNPFile = TmpFileMgr.GetTmpFile() + ".emf";
			System.Windows.Forms.Form loForm = new System.Windows.Forms.Form();
			// A hidden WinForms form supplies a screen device context that the Metafile uses as
			// its reference device.
			System.Drawing.Graphics loGImpresora = loForm.CreateGraphics();
			
			//para el formato vectorial
			Metafile loMeta = new Metafile(lostrNPFile, loGImpresora.GetHdc());
			
			System.Drawing.Graphics loG = System.Drawing.Graphics.FromImage(loMeta);

			loG.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality; // esto crea curvas suavizadas en los bordes
			//http://msdn.microsoft.com/en-us/library/system.drawing.graphics.textcontrast.aspx
			loG.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias; // da mayor claridad a los textos
			loG.TextContrast = 1;
			
			// Lays out for the export size before drawing, so the file follows the requested
			// dimensions rather than the on-screen size.
			ArrangeOverride(new Size(vivvalWidth, vivvalHeight));
			
			((ICyladorDV)mioEjeX).Render(loG);

			foreach (ICyladorDV loHE in mcoGrafContEnsambles) loHE.Render(loG);
			
			// Graphics and metafile are disposed before the reference device context is released;
			// disposing the metafile completes the file.
			loG.Dispose();
			loMeta.Dispose();
			loGImpresora.ReleaseHdc();
			loGImpresora.Dispose();
			
			return lostrNPFile;
		}
		public void Render(ICanvas vioCanvas, Rect vioRect)
		{
			// Unlike the overload without a rectangle, this paints the canvas background with the
			// style's background color, converted to a Siberix color.
			vioCanvas.Background.Brush = new Siberix.Graphics.SolidColorBrush(CyladorShape.GetSiberixColorDeWpfColor(mioGrafContGrupStyle.ioClrFondo));
			ArrangeOverride(new Size(vioRect.Width, vioRect.Height));
			foreach (CyladorShape lioDrShape in mcoDrShapes) lioDrShape.Render(vioCanvas);
			((ICyladorDV)mioEjeX).Render(vioCanvas);
			foreach (ICyladorDV loHE in mcoGrafContEnsambles) loHE.Render(vioCanvas);
		}
		public void Render(XmlWriter vioXml, Rect vioRect)
		{
			// Writes the same layers as the canvas export, without a background.
			ArrangeOverride(new Size(vioRect.Width, vioRect.Height));
			foreach (CyladorShape lioDrShape in mcoDrShapes) lioDrShape.Render(vioXml);
			((ICyladorDV)mioEjeX).Render(vioXml);
			foreach (ICyladorDV loHE in mcoGrafContEnsambles) loHE.Render(vioXml);
		}
	}
}
