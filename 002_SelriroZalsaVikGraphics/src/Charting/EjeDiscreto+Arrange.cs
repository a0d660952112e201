/*
 * Lays out and draws a discrete (category) chart axis. Its ticks come from a string array, from
 * tick objects, or from the ticks of several data groups joined in order. A window, given by a
 * start index and a visible count, picks the ticks that are laid out. Medir measures the title and
 * every label to report how much space the axis needs across itself, and how much side margin a
 * left or right title needs. Arrange then computes the line ends and the tick spacing, writes each
 * visible tick's pixel position, and fills mcoDrShapes with line and text shapes. The Render
 * overloads replay those shapes. Medir must run before Arrange, because Arrange indexes the label
 * texts that Medir builds. The window properties rebuild the visible ticks, drop the cached
 * visible groups, raise notifications and invalidate the parent element.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;

using Selriro.MileVex;
using Selriro.MileVex.UiBrDc.Stat;
using Selriro.ZalsaVik.Graphics.Shapes;
using Selriro.ZalsaVik.Wpf;
using Selriro.ZalsaVik.Graphics.Charting;

namespace Selriro.ZalsaVik.Graphics.Charting {
	public partial class EjeDiscreto : DrawingVisual, IEje, IEjeDiscretoPref, IEjeDiscretoStyle, IDataGrupDiscreto {

		#region DATAMEMBERS

		/// <summary>
		/// Shapes built by the last Arrange. The list is cleared at each Arrange and is only filled
		/// when the axis is visible.
		/// </summary>
		List<CyladorShape> mcoDrShapes = new List<CyladorShape>();

		/// <summary>
		/// Any of these four left null by a constructor is filled with defaults by ConstruirEjes.
		/// The ioCyladorChartConfig setter can replace all four at once.
		/// </summary>
		EjeStyle mioEjeStyle = null;
		EjePref mioEjePref = null;
		EjeDiscretoStyle mioEjeDiscretoStyle = null;
		EjeDiscretoPref mioEjeDiscretoPref = null;

		/// <summary>
		/// All ticks, in group order when they come from data groups. maoTicksVisibles holds the
		/// slice that starts at ivnumTickDesde and has at most ivnumTicksVisibles entries.
		/// </summary>
		private IEjeDiscretoTick[] maoTicks = null;
		private IEjeDiscretoTick[] maoTicksVisibles = null;
		/// <summary>
		/// One text per tick, at the same index as in maoTicks, created by Medir. Arrange reads it
		/// by tick index, so Medir must run again after the ticks change.
		/// </summary>
		List<FormattedText> mcoTxtTicks = null;
		/// <summary>
		/// Cache for aoDataGrupVisibles. It is set to null each time the visible window is rebuilt,
		/// so the getter recomputes it.
		/// </summary>
		EjeDiscretoDataGrupVisible[] maoDataGrupVisibles = null;

		/// <summary>
		/// Null when the axis was built from strings or tick objects. The axis then acts as its own
		/// single group.
		/// </summary>
		IDataGrupDiscreto[] maoDataGrupDiscretos = null;

		// Para hacer la medición y obtener la posición de los ticks a pintar cuando se haga el arrange
		Point mioPtInicioEje = new Point();
		/// <summary>
		/// Pixel distance between consecutive visible ticks. It is 0 until the first Arrange.
		/// </summary>
		double mivvalPxEntreTicks = 0;

		/// <summary>
		/// Title text from the last Medir; null when there is no title.
		/// </summary>
		FormattedText mioTxtTitulo = null;
		/// <summary>
		/// Axis line ends along the axis, set by Arrange. For vertical axes the start lies near the
		/// rectangle bottom and the end near the top, so the start has the larger pixel value.
		/// </summary>
		double mivvalPxInicioLineaEje = 0;
		double mivvalPxFinLineaEje = 0;
		/// <summary>
		/// Depth across the axis taken by the rotated labels, computed in Medir.
		/// </summary>
		double mivvalPxTransversalParaLabels = 0;

		#endregion

		/// <summary>
		/// Constructor del eje
		/// </summary>
		/// <param name="vavstr"></param>
		public EjeDiscreto(String[] vavstr) {
			// Each string becomes a local tick with that label. Because maoTicks is set before
			// ConstruirEjes, a newly created pref gets a window that covers every tick.
			List<IEjeDiscretoTick> coQuieticks = new List<IEjeDiscretoTick>(vavstr.Length);
			foreach(var p in vavstr) {
				coQuieticks.Add(new EjeDiscretoTickLocal(p));
			}
			maoTicks = coQuieticks.ToArray();
			ConstruirEjes();

			AsignarTicksVisibles();
		}

		public EjeDiscreto(IDataGrupDiscreto[] vaoDataGrupDiscretos) :
			this(vaoDataGrupDiscretos, null, null) {
		}

		/// <summary>
		/// ResetTicks calls ConstruirEjes before it touches mioEjeDiscretoPref, so the pref already
		/// exists when the window is set.
		/// </summary>
		public EjeDiscreto(IDataGrupDiscreto[] vaoDataGrupDiscretos, EjeStyle vioEjeStyle, EjePref vioEjePref) {
			this.mioEjeStyle = vioEjeStyle;
			this.mioEjePref = vioEjePref;

			this.ResetTicks(vaoDataGrupDiscretos);
		}


		public EjeDiscreto(IEjeDiscretoTick[] vaoTicks) : this(vaoTicks, null, null) {
		}

		/// <summary>
		/// Constructor del eje
		/// O se añadan styles y/o preferencias son ineritadas eventualmente
		/// pro su padre. De lo contrario prevalecen estas 
		/// </summary>
		/// <param name="vaoTicks"></param>
		/// <param name="vioEjeStyle"></param>
		/// <param name="vioEjePref"></param>
		public EjeDiscreto(IEjeDiscretoTick[] vaoTicks, EjeStyle vioEjeStyle, EjePref vioEjePref) {
			this.mioEjeStyle = vioEjeStyle;
			this.mioEjePref = vioEjePref;

			this.maoTicks = vaoTicks;
			ConstruirEjes();

			AsignarTicksVisibles();

		}

		/// <summary>
		/// Constructor del eje
		/// O se añadan styles y/o preferencias son ineritadas eventualmente
		/// pro su padre. De lo contrario prevalecen estas 
		/// </summary>
		public EjeDiscreto() : this(null, null) {
		}

		/// <summary>
		/// No ticks are set, so AsignarTicksVisibles is not run and maoTicksVisibles stays null
		/// until ResetTicks is called.
		/// </summary>
		public EjeDiscreto(EjeStyle vioEjeStyle, EjePref vioEjePref) {
			this.mioEjeStyle = vioEjeStyle;
			this.mioEjePref = vioEjePref;

			maoTicks = null;
			ConstruirEjes();
		}

		/// <summary>
		/// Joins the ticks of every group into one array. The window is then anchored to the end,
		/// so the last ivnumTicksVisibles ticks show. Example: with 10 ticks and 4 visible, the
		/// start becomes 6 and ticks 6 to 9 show. With 3 ticks, 3 - 4 = -1 is clamped to 0. On
		/// first construction the new pref has a count equal to the tick total, so the start is 0.
		/// </summary>
		public void ResetTicks(IDataGrupDiscreto[] vaoDataGrupDiscretos) {

			maoDataGrupDiscretos = vaoDataGrupDiscretos;

			List<IEjeDiscretoTick> coQuieticks = new List<IEjeDiscretoTick>();
			foreach(var p in maoDataGrupDiscretos) {
				coQuieticks.AddRange(p.aoTicks);
			}
			maoTicks = coQuieticks.ToArray();
			ConstruirEjes();
			mioEjeDiscretoPref.ivnumTickDesde = coQuieticks.Count - mioEjeDiscretoPref.ivnumTicksVisibles;
			if(mioEjeDiscretoPref.ivnumTickDesde < 0) mioEjeDiscretoPref.ivnumTickDesde = 0;
			AsignarTicksVisibles();

			this.OnPropertyChanged("ivnumTickDesde");
			this.OnPropertyChanged("ivblnHayTicksInvisiblesAIzquierda");
			this.OnPropertyChanged("ivblnHayTicksInvisiblesADerecha");

		}

		/// <summary>
		/// Setting the count to 0 makes AsignarTicksVisibles treat every tick as visible. The start
		/// index is kept. The pref must already exist, which every constructor ensures.
		/// </summary>
		public void ResetTicks(IEjeDiscretoTick[] vaoTicks) {
			this.mioEjeDiscretoPref.ivnumTicksVisibles = 0;
			maoTicks = vaoTicks;
			AsignarTicksVisibles();
		}

		/// <summary>
		/// Crea los ejes si ellos son null
		/// </summary>
		private void ConstruirEjes() {
			// Defaults are built only for the parts given as null. The discrete style is created
			// together with the general style, and the discrete pref whenever it is still null.
			if(mioEjeStyle == null) {
				mioEjeStyle = new EjeStyle(true); // asigna el color
				mioEjeDiscretoStyle = new EjeDiscretoStyle(true);
			}
			if(mioEjePref == null) {
				mioEjePref = new EjePref(true);
				mioEjePref.ivblnGridLineas = false;
				mioEjePref.ivblnVerLinea = true;
				mioEjePref.ivblnVerFlechaFinDeLinea = true;
				mioEjePref.ivblnVerTicks = true;
				// 60 degrees is neither 0 nor 90, so Medir and Arrange use their general
				// rotated-label branches for this default.
				mioEjePref.ivvalAnguloFontRespectoAHorizontal = 60;
				mioEjePref.ieAlignTitulo = HorizontalAlignment.Center;
			}
			if(mioEjeDiscretoPref == null) {
				mioEjeDiscretoPref = new EjeDiscretoPref(true);
				mioEjeDiscretoPref.ivnumTickDesde = 0;
				// When there are no ticks yet, the count stays at the value the pref was created
				// with. AsignarTicksVisibles later replaces a count of 0 with the tick total.
				if(maoTicks != null) mioEjeDiscretoPref.ivnumTicksVisibles = maoTicks.Length;
			}
		}

		public IEjeDiscretoTick[] aoTicks {
			get {
				return maoTicks;
			}
		}

		/// <summary>
		/// Without groups, a new one-element array holding this axis is returned on each call.
		/// </summary>
		public IDataGrupDiscreto[] aoDataGrupDiscretos {
			get {
				if(maoDataGrupDiscretos == null) {
					return new IDataGrupDiscreto[] { this };
				} else return maoDataGrupDiscretos;
			}
		}

		public double ivvalPxEntreTicks {
			get {
				return this.mivvalPxEntreTicks;
			}
		}


		/// <summary>
		/// Example: 10 ticks, start 6, count 4 gives true here, and false for the right side,
		/// because 6 + 4 is not below 10.
		/// </summary>
		public Boolean ivblnHayTicksInvisiblesAIzquierda {
			get { return this.mioEjeDiscretoPref.ivnumTickDesde > 0; }
		}
		public Boolean ivblnHayTicksInvisiblesADerecha {
			get {
				if(maoTicks != null) return mioEjeDiscretoPref.ivnumTickDesde + mioEjeDiscretoPref.ivnumTicksVisibles < maoTicks.Length;
				else return false;
			}
		}

		public Point ioPtInicioEje {
			get {
				return mioPtInicioEje;
			}
		}
		public double ivvalPxInicioLineaEje {
			get {
				return mivvalPxInicioLineaEje;
			}
			set {
				this.mivvalPxInicioLineaEje = value;
			}
		}
		public double ivvalPxFinLineaEje {
			get {
				return mivvalPxFinLineaEje;
			}
			set {
				this.mivvalPxFinLineaEje = value;
			}
		}

		/// <summary>
		/// Builds the title with the label font size and the invariant culture. It maps
		/// HorizontalAlignment Left to TextAlignment.Right, Right to Left, and Center or Stretch to
		/// Center.
		/// </summary>
		public void Medir(Boolean vivblnVisible, ref double rivvalPxTransversalNecesario, ref double rivvalPxALaDerecha, ref double rivvalPxALaIzquierda) {

			mioTxtTitulo = null;
			if(!string.IsNullOrEmpty(mioEjePref.ivstrTitulo)) {
				mioTxtTitulo = new FormattedText(
				   mioEjePref.ivstrTitulo
				  , System.Globalization.CultureInfo.InvariantCulture
				  , System.Windows.FlowDirection.LeftToRight
				  , mioEjeStyle.ioTypeFace
				  , mioEjeStyle.ivvalFontSizeLabel
				  , mioEjeStyle.ioBrush);
				switch(mioEjePref.ieAlignTitulo) {
					case System.Windows.HorizontalAlignment.Center:
					case System.Windows.HorizontalAlignment.Stretch:
						mioTxtTitulo.TextAlignment = System.Windows.TextAlignment.Center;
						break;
					case System.Windows.HorizontalAlignment.Left:
						mioTxtTitulo.TextAlignment = System.Windows.TextAlignment.Right;
						break;
					case System.Windows.HorizontalAlignment.Right:
						mioTxtTitulo.TextAlignment = System.Windows.TextAlignment.Left;
						break;
				}

			}
			mcoTxtTicks = new List<FormattedText>();
			FormattedText ioTxt;
			double valAnchoMaximoLabels = 0;
			double valAlturaMaximaLabels = 0;
			// Every tick is measured, not only the visible ones, so indexes match maoTicks. Each
			// maximum adds half the font size as padding; a 40 px label at font 12 counts as 46.
			foreach(IEjeDiscretoTick p in maoTicks) {
				ioTxt = new FormattedText(
							  p.ivstrLabel
							, System.Globalization.CultureInfo.InvariantCulture
							, System.Windows.FlowDirection.LeftToRight
							, mioEjeStyle.ioTypeFace
							, mioEjeStyle.ivvalFontSizeLabel
							, mioEjeStyle.ioBrush);

				mcoTxtTicks.Add(ioTxt);
				var valAncho = ioTxt.Width;
				valAnchoMaximoLabels = Math.Max(valAnchoMaximoLabels, ioTxt.Width + (mioEjeStyle.ivvalFontSizeLabel / 2));
				valAlturaMaximaLabels = Math.Max(valAlturaMaximaLabels, ioTxt.Height + (mioEjeStyle.ivvalFontSizeLabel / 2));
			}
			double valPxTransversalEnEsteEje = 0;
			// 7 px is reserved for the tick and its gap when the line or the ticks are shown. The
			// 4 px that follows is always added.
			if(mioEjePref.ivblnVerLinea || mioEjePref.ivblnVerTicks) {
				valPxTransversalEnEsteEje += 7;// del tick y su hueco
			}

			valPxTransversalEnEsteEje += 4;
			// At 0 degrees a horizontal axis needs the label height and a vertical axis needs the
			// width; at 90 degrees the two swap. Other angles use the projection of the rotated
			// box. Example: a horizontal axis at 60 degrees with height 20 and width 46 gives
			// cos60*20 + sin60*46 ≈ 10 + 39.8 = 49.8.
			if(mioEjePref.ivvalAnguloFontRespectoAHorizontal == 0) {
				switch(mioEjePref.ieEjeOrientacion) {
					case eEjeOrientacion.HorizontalInferior:
					case eEjeOrientacion.HorizontalSuperior:
						this.mivvalPxTransversalParaLabels = valAlturaMaximaLabels;
						break;
					case eEjeOrientacion.VerticalDerecho:
					case eEjeOrientacion.VerticalIzquierdo:
						this.mivvalPxTransversalParaLabels = valAnchoMaximoLabels;
						break;

				}
			} else if(mioEjePref.ivvalAnguloFontRespectoAHorizontal == 90) {
				switch(mioEjePref.ieEjeOrientacion) {
					case eEjeOrientacion.HorizontalInferior:
					case eEjeOrientacion.HorizontalSuperior:
						this.mivvalPxTransversalParaLabels = valAnchoMaximoLabels;
						break;
					case eEjeOrientacion.VerticalDerecho:
					case eEjeOrientacion.VerticalIzquierdo:
						this.mivvalPxTransversalParaLabels = valAlturaMaximaLabels;
						break;

				}
			} else {
				// Math.Abs makes a negative angle reserve the same depth as its positive value.
				double valRadianes = (Math.PI * Math.Abs(mioEjePref.ivvalAnguloFontRespectoAHorizontal)) / 180;
				switch(mioEjePref.ieEjeOrientacion) {
					case eEjeOrientacion.HorizontalInferior:
					case eEjeOrientacion.HorizontalSuperior:
						mivvalPxTransversalParaLabels = Math.Cos(valRadianes) * valAlturaMaximaLabels +
														Math.Sin(valRadianes) * valAnchoMaximoLabels;
						break;
					case eEjeOrientacion.VerticalDerecho:
					case eEjeOrientacion.VerticalIzquierdo:
						mivvalPxTransversalParaLabels = Math.Sin(valRadianes) * valAlturaMaximaLabels +
														Math.Cos(valRadianes) * valAnchoMaximoLabels;
						break;
				}
			}
			valPxTransversalEnEsteEje += mivvalPxTransversalParaLabels;
			valPxTransversalEnEsteEje += 2;
			// Only a centered title adds depth, as title font size + 2. Left and right titles
			// widen the side margins below instead.
			if(!string.IsNullOrEmpty(mioEjePref.ivstrTitulo) && mioEjePref.ieAlignTitulo == HorizontalAlignment.Center) {
				valPxTransversalEnEsteEje += mioEjeStyle.ivvalFontSizeTitulo;
				valPxTransversalEnEsteEje += 2;
			}

			// The ref values are only ever raised, so a caller can pass running maxima across
			// several axes. An axis that is not visible changes none of them. Example total: 7 + 4
			// + 49.8 + 2 + 14 + 2 = 78.8 for a centered title at font 14.
			if(vivblnVisible) {
				if(mioTxtTitulo != null && mioEjePref.ieAlignTitulo == System.Windows.HorizontalAlignment.Right) {
					var valAncho = mioTxtTitulo.Width;
					if(valAncho > rivvalPxALaDerecha) rivvalPxALaDerecha = valAncho;
				}
			}
			if(vivblnVisible) {
				if(mioTxtTitulo != null && mioEjePref.ieAlignTitulo == System.Windows.HorizontalAlignment.Left) {
					var valAncho = mioTxtTitulo.Width;
					if(valAncho > rivvalPxALaIzquierda) rivvalPxALaIzquierda = valAncho;
				}
			}

			if(vivblnVisible) {
				if(valPxTransversalEnEsteEje > rivvalPxTransversalNecesario) rivvalPxTransversalNecesario = valPxTransversalEnEsteEje;
			}

		}

		/// <summary>
		/// Runs even when the axis is not visible: tick positions, line ends and spacing are still
		/// computed, but no shapes are added.
		/// </summary>
		public void Arrange(Boolean vivblnVisible, Rect vioRect, double vivvalPxFronteraDatosIzquierdaOInferior, double vivvalPxFronteraDatosDerechaOSuperior) {

			CrearShape(vivblnVisible, vioRect, vivvalPxFronteraDatosIzquierdaOInferior, vivvalPxFronteraDatosDerechaOSuperior);

		}

		/// <summary>
		/// Shapes are replayed in the order they were added: axis line, tick marks, labels, title.
		/// </summary>
		public void Render(System.Drawing.Graphics vioG) {

			foreach(var p in mcoDrShapes) p.Render(vioG);

		}

		public void Render(System.Xml.XmlWriter vioXml) {

			foreach(var p in mcoDrShapes) p.Render(vioXml);

		}
		public void Render(Siberix.Report.ICanvas vioCanvas) {

			foreach(var p in mcoDrShapes) p.Render(vioCanvas);

		}

		public void Render(System.Windows.Media.DrawingContext drawingContext) {

			foreach(var p in mcoDrShapes) p.Render(drawingContext);

		}

		/// <summary>
		/// Computes the line ends from the rectangle and the data borders, then the tick spacing
		/// and positions. It then steps an offset outward from the rectangle edge, placing in turn
		/// the line, the ticks, the labels that do not overlap, and the title.
		/// </summary>
		private void CrearShape(Boolean vivblnVisible, Rect vioRect, double vivvalPxFronteraDatosIzquierdaOInferior, double vivvalPxFronteraDatosDerechaOSuperior) {

			double valPxPosicion = 0; // variable auxiliar para ir definiendo el inicio de algo a pintar
			Point ioPt, ioPt2;
			FormattedText iotxt = null;
			eEjeOrientacion ioEjeOrientacion = this.mioEjePref.ieEjeOrientacion;
			Boolean vblnMatciendoContraEjeY = (
										  (ioEjeOrientacion == eEjeOrientacion.VerticalIzquierdo) ||
										  (ioEjeOrientacion == eEjeOrientacion.VerticalDerecho)
									  )
										;
			// True for the bottom and right axes, whose offsets grow in the positive pixel
			// direction. For the top and left axes the offsets shrink instead.
			Boolean vblnExteriorAIzquierdaOAbajo = (ioEjeOrientacion == eEjeOrientacion.VerticalDerecho) ||
									 (ioEjeOrientacion == eEjeOrientacion.HorizontalInferior)
									 ;
			// Horizontal axes run toward larger pixel values and vertical axes toward smaller
			// ones, which decides the sign of the paddings and steps below.
			Boolean vblnInteriorEIzquierdaOAbajo = !vblnMatciendoContraEjeY;

			mcoDrShapes.Clear();
			Pen iopPen = mioEjeStyle.ioPenLines;
			// Example: a vertical rectangle with Top 10 and Bottom 310, and borders 20 and 30,
			// gives a start of 290 and an end of 40.
			if(vblnMatciendoContraEjeY) {
				mivvalPxInicioLineaEje = vioRect.Bottom;
				mivvalPxInicioLineaEje -= vivvalPxFronteraDatosIzquierdaOInferior;
				mivvalPxFinLineaEje = vioRect.Top;
				mivvalPxFinLineaEje += vivvalPxFronteraDatosDerechaOSuperior;

			} else {
				mivvalPxInicioLineaEje = vioRect.Left;
				mivvalPxInicioLineaEje += vivvalPxFronteraDatosIzquierdaOInferior;
				mivvalPxFinLineaEje = vioRect.Right;
				mivvalPxFinLineaEje -= vivvalPxFronteraDatosDerechaOSuperior;
			}
			double vivvalPxOFSetSegunOrientacion = 0;
			// The starting offset across the axis is the rectangle edge where the axis line is
			// drawn; every later element steps away from it.
			switch(ioEjeOrientacion) {
				case eEjeOrientacion.HorizontalInferior:
					vivvalPxOFSetSegunOrientacion = vioRect.Top;
					break;
				case eEjeOrientacion.HorizontalSuperior:
					vivvalPxOFSetSegunOrientacion = vioRect.Bottom;
					break;
				case eEjeOrientacion.VerticalDerecho:
					vivvalPxOFSetSegunOrientacion = vioRect.Left;
					break;
				case eEjeOrientacion.VerticalIzquierdo:
					vivvalPxOFSetSegunOrientacion = vioRect.Right;
					break;
			}

			if(vblnMatciendoContraEjeY) {
				mioPtInicioEje.Y = mivvalPxInicioLineaEje;
				mioPtInicioEje.X = vivvalPxOFSetSegunOrientacion;
			} else {
				mioPtInicioEje.X = mivvalPxInicioLineaEje;
				mioPtInicioEje.Y = vivvalPxOFSetSegunOrientacion;
			}
			double vivvalPxLongitudLineaEje = Math.Abs(mivvalPxFinLineaEje - mivvalPxInicioLineaEje);

			double vivvalPxAceraDesdePrimeroHastaPrimerTick = 0;
			double vivvalPxAceraDesdeUltimoHastaPostUltimoTick = 0;
			// Index of the last tick in the window, capped at the last tick. Example: 10 ticks,
			// start 6, count 4 gives min(9, 10) = 9.
			int inumUltimoTickAPintar = Math.Min(this.maoTicks.Length - 1, this.mioEjeDiscretoPref.ivnumTickDesde + this.mioEjeDiscretoPref.ivnumTicksVisibles);
			// Padding between the line start and the first tick, and after the last one. For ±90
			// on a vertical axis, half the width of the first visible label is used for both ends.
			if(vblnMatciendoContraEjeY) {
				if(mioEjePref.ivvalAnguloFontRespectoAHorizontal == 0) {
					vivvalPxAceraDesdePrimeroHastaPrimerTick = 2 + mioEjeStyle.ivvalFontSizeLabel;
					vivvalPxAceraDesdeUltimoHastaPostUltimoTick = 2 + mioEjeStyle.ivvalFontSizeLabel;

				} else if(mioEjePref.ivvalAnguloFontRespectoAHorizontal == 90 || mioEjePref.ivvalAnguloFontRespectoAHorizontal == -90) {
					iotxt = mcoTxtTicks[mioEjeDiscretoPref.ivnumTickDesde];
					var valAncho = iotxt.Width;
					vivvalPxAceraDesdePrimeroHastaPrimerTick = 2 + (valAncho / 2);
					iotxt = mcoTxtTicks[inumUltimoTickAPintar];
					vivvalPxAceraDesdeUltimoHastaPostUltimoTick = 2 + (valAncho / 2);
				} else {
					iotxt = mcoTxtTicks[mioEjeDiscretoPref.ivnumTickDesde];
					double valAncho = iotxt.Width;
					vivvalPxAceraDesdeUltimoHastaPostUltimoTick = 2 + valAncho * Math.Cos(this.mioEjePref.ivvalAnguloFontRespectoAHorizontal * Math.PI / 180);
					vivvalPxAceraDesdePrimeroHastaPrimerTick = 2 + mioEjeStyle.ivvalFontSizeLabel;
				}
			} else {
				if(mioEjePref.ivvalAnguloFontRespectoAHorizontal == 90 || mioEjePref.ivvalAnguloFontRespectoAHorizontal == -90) {
					vivvalPxAceraDesdePrimeroHastaPrimerTick = 2 + mioEjeStyle.ivvalFontSizeLabel;
					vivvalPxAceraDesdeUltimoHastaPostUltimoTick = 2 + mioEjeStyle.ivvalFontSizeLabel;
				} else if(mioEjePref.ivvalAnguloFontRespectoAHorizontal == 0) {
					iotxt = mcoTxtTicks[mioEjeDiscretoPref.ivnumTickDesde];
					var valAncho = iotxt.Width;
					vivvalPxAceraDesdePrimeroHastaPrimerTick = 2 + (valAncho / 2);
					iotxt = mcoTxtTicks[inumUltimoTickAPintar];
					vivvalPxAceraDesdeUltimoHastaPostUltimoTick = 2 + (valAncho / 2);
				} else {
					// With no label texts, both paddings stay 0.
					if(mcoTxtTicks.Count > 0) {
						iotxt = mcoTxtTicks[mioEjeDiscretoPref.ivnumTickDesde];
						double valAncho = iotxt.Width;
						vivvalPxAceraDesdeUltimoHastaPostUltimoTick = 2 + valAncho * Math.Cos(this.mioEjePref.ivvalAnguloFontRespectoAHorizontal * Math.PI / 180);
						vivvalPxAceraDesdePrimeroHastaPrimerTick = 2 + mioEjeStyle.ivvalFontSizeLabel;
					}
				}

			}
			// Vertical axes run toward smaller pixels, so the paddings are negated.
			if(!vblnInteriorEIzquierdaOAbajo) {
				vivvalPxAceraDesdePrimeroHastaPrimerTick = -vivvalPxAceraDesdePrimeroHastaPrimerTick;
				vivvalPxAceraDesdeUltimoHastaPostUltimoTick = -vivvalPxAceraDesdeUltimoHastaPostUltimoTick;
			}

			// Spacing = |end - pad - (start + pad)| / (visible + 1), using the start padding at
			// both ends. Example, horizontal: start 50, end 450, pad 10, 4 visible gives 380 / 5 =
			// 76, with ticks at 136, 212, 288 and 364.
			mivvalPxEntreTicks = Math.Abs(
									 (
										mivvalPxFinLineaEje - vivvalPxAceraDesdePrimeroHastaPrimerTick -
										(mivvalPxInicioLineaEje + vivvalPxAceraDesdePrimeroHastaPrimerTick)
										)
									) /
								(
								 this.mioEjeDiscretoPref.ivnumTicksVisibles + 1);

			// Vertical example: start 290, end 40, pad -10 gives a spacing of 230 / 5 = 46, so the
			// first tick is at 290 - 10 - 46 = 234, then 188, 142 and 96.
			if(vblnInteriorEIzquierdaOAbajo) valPxPosicion = mivvalPxInicioLineaEje + vivvalPxAceraDesdePrimeroHastaPrimerTick + mivvalPxEntreTicks;
			else valPxPosicion = mivvalPxInicioLineaEje + vivvalPxAceraDesdePrimeroHastaPrimerTick - mivvalPxEntreTicks;
			// Only ticks inside the window get a new ivvalPx; the others keep their last value.
			// The loop stops at the array end.
			for(int inum = this.mioEjeDiscretoPref.ivnumTickDesde; inum < this.mioEjeDiscretoPref.ivnumTickDesde + this.mioEjeDiscretoPref.ivnumTicksVisibles; inum++) {
				if(inum == maoTicks.Length) { // fin 
					break;
				} else {
					var iotick = maoTicks[inum];
					iotick.ivvalPx = valPxPosicion;
					if(vblnInteriorEIzquierdaOAbajo) valPxPosicion += mivvalPxEntreTicks;
					else valPxPosicion -= mivvalPxEntreTicks;
				}
			}
			DrText ioDrText = null;
			DrLine ioDrLine = null;
			double vivvalPxTick = 0;
			Boolean blnAñadirLabel = false;
			double vivvalPxAlturadeTickMasUnaParteDel50PorCientodeUnaLetra = 0;
			if(mioEjePref.ivblnVerLinea || mioEjePref.ivblnVerTicks) {
				// The axis line is drawn 3 px out from the rectangle edge.
				if(vblnExteriorAIzquierdaOAbajo) vivvalPxOFSetSegunOrientacion += 3; else vivvalPxOFSetSegunOrientacion -= 3;

				if(vblnMatciendoContraEjeY) {
					ioPt = new Point(vivvalPxOFSetSegunOrientacion, mivvalPxInicioLineaEje);
					ioPt2 = new Point(vivvalPxOFSetSegunOrientacion, mivvalPxFinLineaEje);
				} else {
					ioPt = new Point(mivvalPxInicioLineaEje, vivvalPxOFSetSegunOrientacion);
					ioPt2 = new Point(mivvalPxFinLineaEje, vivvalPxOFSetSegunOrientacion);
				}
				if(mioEjePref.ivblnVerLinea) {
					// The DrLine constructor with the extra argument 6 is used when the end arrow
					// is on.
					if(mioEjePref.ivblnVerFlechaFinDeLinea) ioDrLine = new DrLine(ioPt, ioPt2, iopPen, 6);
					else ioDrLine = new DrLine(ioPt, ioPt2, iopPen);
					if(vivblnVisible)
						mcoDrShapes.Add(ioDrLine);
				}
				double vivvalPxComienzoPostTick = 0;
				// Tick marks start 3 px back from the line and run 6 px outward, so they cross it.
				// Example: a bottom axis with rectangle Top 300 has its line at 303 and ticks from
				// 300 to 306.
				if(vblnExteriorAIzquierdaOAbajo) vivvalPxComienzoPostTick = vivvalPxOFSetSegunOrientacion - 3;
				else vivvalPxComienzoPostTick = vivvalPxOFSetSegunOrientacion + 3;

				for(int inum = this.mioEjeDiscretoPref.ivnumTickDesde;
					inum < this.mioEjeDiscretoPref.ivnumTickDesde + this.mioEjeDiscretoPref.ivnumTicksVisibles &&
					inum < this.maoTicks.Length;
					inum++) {
					var iotick = maoTicks[inum];
					vivvalPxTick = iotick.ivvalPx;
					blnAñadirLabel = true;
					if(vblnMatciendoContraEjeY) {
						ioPt = new Point(vivvalPxComienzoPostTick, vivvalPxTick);
						ioPt2 = new Point(vivvalPxComienzoPostTick + (vblnExteriorAIzquierdaOAbajo ? 6 : -6), vivvalPxTick);
					} else {
						ioPt = new Point(vivvalPxTick, vivvalPxComienzoPostTick);
						ioPt2 = new Point(vivvalPxTick, vivvalPxComienzoPostTick + (vblnExteriorAIzquierdaOAbajo ? 6 : -6));
					}
					// Tick marks are added only when ivblnVerLinea is set.
					if(mioEjePref.ivblnVerLinea) {
						ioDrLine = new DrLine(ioPt, ioPt2, iopPen);
						if(vivblnVisible)
							mcoDrShapes.Add(ioDrLine);
					}
				}
				// The offset now sits 6 px beyond the edge, at the outer end of the tick marks.
				if(vblnExteriorAIzquierdaOAbajo) vivvalPxOFSetSegunOrientacion += 3;
				else vivvalPxOFSetSegunOrientacion -= 3;

				vivvalPxAlturadeTickMasUnaParteDel50PorCientodeUnaLetra += 4;

				// Labels start 3 px further out. A right axis at ±90 adds the label font size. A
				// top axis also subtracts cos(angle) * font size.
				if(vblnExteriorAIzquierdaOAbajo) {
					if(ioEjeOrientacion == eEjeOrientacion.VerticalDerecho) {
						if(Math.Abs(mioEjePref.ivvalAnguloFontRespectoAHorizontal) == 90) vivvalPxComienzoPostTick = vivvalPxOFSetSegunOrientacion + 3 + mioEjeStyle.ivvalFontSizeLabel;
						else vivvalPxComienzoPostTick = vivvalPxOFSetSegunOrientacion + 3;

					} else vivvalPxComienzoPostTick = vivvalPxOFSetSegunOrientacion + 3;
				} else {
					if(ioEjeOrientacion == eEjeOrientacion.VerticalIzquierdo) vivvalPxComienzoPostTick = vivvalPxOFSetSegunOrientacion - 3;
					else vivvalPxComienzoPostTick = vivvalPxOFSetSegunOrientacion - 3 - Math.Sin(Math.PI / 2 - this.mioEjePref.ivvalAnguloFontRespectoAHorizontal * Math.PI / 180) * mioEjeStyle.ivvalFontSizeLabel;
				}
				// valPxPosicion now holds the far edge of the last label placed. A label is
				// skipped when it would come too close to that edge: 1 px at 0 degrees, 10 px at
				// 90 and 15 px otherwise on vertical axes, with similar margins on horizontal
				// ones.
				valPxPosicion = mivvalPxInicioLineaEje;
				double valAlturaMaximaLabels = 0;
				// valAlturaMaximaLabels collects the depth the placed labels take across the axis.
				// The offset is moved past it once all labels are placed.
				for(int inum = this.mioEjeDiscretoPref.ivnumTickDesde;
					inum < this.mioEjeDiscretoPref.ivnumTickDesde + this.mioEjeDiscretoPref.ivnumTicksVisibles &&
					inum < this.maoTicks.Length;
					inum++) {
					vivvalPxTick = maoTicks[inum].ivvalPx;
					blnAñadirLabel = true;
					iotxt = mcoTxtTicks[inum];

					if(!vblnInteriorEIzquierdaOAbajo) {
						if(this.mioEjePref.ivvalAnguloFontRespectoAHorizontal == 0) {
							if(vivvalPxTick + (iotxt.Height / 2) < valPxPosicion - 1) {
								blnAñadirLabel = true;
								ioPt = new Point(vivvalPxComienzoPostTick, vivvalPxTick - iotxt.Height / 2);
								valPxPosicion = vivvalPxTick - iotxt.Height / 2;
								var valAnchoTxt = iotxt.Width;
								if(valAnchoTxt > valAlturaMaximaLabels) valAlturaMaximaLabels = valAnchoTxt;
								if(!vblnExteriorAIzquierdaOAbajo) iotxt.TextAlignment = System.Windows.TextAlignment.Right;
								else iotxt.TextAlignment = System.Windows.TextAlignment.Left;

							} else {
								blnAñadirLabel = false;
							}

						} else if(Math.Abs(this.mioEjePref.ivvalAnguloFontRespectoAHorizontal) == 90) {
							var valAncho = iotxt.Width;
							if(vivvalPxTick + (valAncho / 2) < valPxPosicion - 10) {
								blnAñadirLabel = true;
								if(this.mioEjePref.ivvalAnguloFontRespectoAHorizontal == 90) ioPt = new Point(vivvalPxComienzoPostTick - mioEjeStyle.ivvalFontSizeLabel, vivvalPxTick);
								else ioPt = new Point(vivvalPxComienzoPostTick, vivvalPxTick);
								valPxPosicion = vivvalPxTick - valAncho / 2;
								if(iotxt.Height > valAlturaMaximaLabels) valAlturaMaximaLabels = iotxt.Height;
								iotxt.TextAlignment = System.Windows.TextAlignment.Center;

							} else {
								blnAñadirLabel = false;
							}

						} else {
							if(vivvalPxTick + iotxt.Height / 2 < valPxPosicion - 15) {
								blnAñadirLabel = true;
								ioPt = new Point(vivvalPxComienzoPostTick - Math.Sin(this.mioEjePref.ivvalAnguloFontRespectoAHorizontal * Math.PI / 180) * iotxt.Height, vivvalPxTick - iotxt.Height / 2);
								valPxPosicion = vivvalPxTick - iotxt.Height / 2;
								var valAnchoTxt = iotxt.Width;
								if(valAnchoTxt > valAlturaMaximaLabels) valAlturaMaximaLabels = valAnchoTxt;

								if(!vblnExteriorAIzquierdaOAbajo) iotxt.TextAlignment = System.Windows.TextAlignment.Right;
								else iotxt.TextAlignment = System.Windows.TextAlignment.Left;

							} else {
								blnAñadirLabel = false;
							}
						}
					} else {
						// Horizontal example at 0 degrees with ticks at 136 and 212 and labels 80
						// px wide: the first label is placed because 96 > 60, and its far edge is
						// 176. The second is skipped because 172 is not greater than 186.
						if(this.mioEjePref.ivvalAnguloFontRespectoAHorizontal == 0) {
							var valAncho = iotxt.Width;
							if(vivvalPxTick - valAncho / 2 > valPxPosicion + 10) {
								blnAñadirLabel = true;
								ioPt = new Point(vivvalPxTick, vivvalPxComienzoPostTick);
								valPxPosicion = vivvalPxTick + valAncho / 2;
								if(iotxt.Height > valAlturaMaximaLabels) valAlturaMaximaLabels = iotxt.Height;
								iotxt.TextAlignment = System.Windows.TextAlignment.Center;
							} else {
								blnAñadirLabel = false;
							}
						} else if(this.mioEjePref.ivvalAnguloFontRespectoAHorizontal == 90) {
							if(vivvalPxTick - iotxt.Height / 2 > valPxPosicion + 1) {
								blnAñadirLabel = true;
								ioPt = new Point(vivvalPxTick - iotxt.Height / 2, vivvalPxComienzoPostTick);
								valPxPosicion = vivvalPxTick + iotxt.Height / 2;
								var valAnchoTxt = iotxt.Width;
								if(valAnchoTxt > valAlturaMaximaLabels) valAlturaMaximaLabels = valAnchoTxt;
								if(vblnExteriorAIzquierdaOAbajo) iotxt.TextAlignment = System.Windows.TextAlignment.Right;
								else iotxt.TextAlignment = System.Windows.TextAlignment.Left;

							} else {
								blnAñadirLabel = false;
							}


						} else {
							if(vivvalPxTick - iotxt.Height / 2 > valPxPosicion + 15) {
								blnAñadirLabel = true;
								double valRadianes = (Math.PI * Math.Abs(mioEjePref.ivvalAnguloFontRespectoAHorizontal)) / 180;
								if(mioEjePref.ivvalAnguloFontRespectoAHorizontal > 0) ioPt = new Point(vivvalPxTick - iotxt.Height / 2, vivvalPxComienzoPostTick);
								else ioPt = new Point(vivvalPxTick + iotxt.Height / 2 * Math.Cos(valRadianes - Math.PI / 2), vivvalPxComienzoPostTick);
								valPxPosicion = vivvalPxTick + iotxt.Height / 2;
								var valAncho = iotxt.Width;
								// Depth of a rotated label box: width * sin + height * cos of the
								// angle.
								var valAlturaOcupada = valAncho * Math.Sin(valRadianes) + iotxt.Height * Math.Cos(valRadianes);
								if(valAlturaOcupada > valAlturaMaximaLabels) valAlturaMaximaLabels = valAlturaOcupada;
								if(mioEjePref.ivvalAnguloFontRespectoAHorizontal > 0) {
									if(vblnExteriorAIzquierdaOAbajo) iotxt.TextAlignment = System.Windows.TextAlignment.Right;
									else iotxt.TextAlignment = System.Windows.TextAlignment.Left;

								} else {
									if(vblnExteriorAIzquierdaOAbajo) iotxt.TextAlignment = System.Windows.TextAlignment.Left;
									else iotxt.TextAlignment = System.Windows.TextAlignment.Right;
								}
							} else {
								blnAñadirLabel = false;
							}
						}

					}
					if(blnAñadirLabel) {
						// The label angle is handed to DrText together with the point computed
						// above.
						ioDrText = new DrText(iotxt, ioPt, mioEjeStyle.ioTypeFace, mioEjeStyle.ivvalFontSizeLabel, mioEjeStyle.ioBrush, this.mioEjePref.ivvalAnguloFontRespectoAHorizontal);
						if(vivblnVisible)
							mcoDrShapes.Add(ioDrText);
					}
				}
				if(vblnExteriorAIzquierdaOAbajo) vivvalPxOFSetSegunOrientacion += valAlturaMaximaLabels + 3;
				else vivvalPxOFSetSegunOrientacion -= valAlturaMaximaLabels + 3;
			}
			// A 2 px gap is left before the title, which is centred on the midpoint of the axis
			// line.
			if(vblnExteriorAIzquierdaOAbajo) vivvalPxOFSetSegunOrientacion += 2;
			else vivvalPxOFSetSegunOrientacion -= 2;

			double mioPtMedioDelEje = (mivvalPxInicioLineaEje + mivvalPxFinLineaEje) / 2;
			ioPt = new Point(mioPtMedioDelEje, vivvalPxOFSetSegunOrientacion);
			double vivvalAnguloTitulo = 0;
			if(mioTxtTitulo != null && mioEjePref.ieAlignTitulo == HorizontalAlignment.Center) {

				// A left axis title is turned 90 degrees and moved in by the title font size. A
				// top axis title is moved up by the same amount. A right axis title is turned 90
				// degrees, and a bottom axis title is drawn flat at the offset.
				if(!vblnExteriorAIzquierdaOAbajo) {
					if(vblnMatciendoContraEjeY) {
						if(ioEjeOrientacion == eEjeOrientacion.VerticalIzquierdo) {
							vivvalAnguloTitulo = 90;
							ioPt = new Point(vivvalPxOFSetSegunOrientacion - mioEjeStyle.ivvalFontSizeTitulo, mioPtMedioDelEje);
						} else {
							ioPt = new Point(mioPtMedioDelEje, vivvalPxOFSetSegunOrientacion);
							vivvalAnguloTitulo = -90;
						}

					} else {
						ioPt = new Point(mioPtMedioDelEje, vivvalPxOFSetSegunOrientacion - mioEjeStyle.ivvalFontSizeTitulo);
					}
				} else {
					if(vblnMatciendoContraEjeY) {
						ioPt = new Point(vivvalPxOFSetSegunOrientacion, mioPtMedioDelEje);
						vivvalAnguloTitulo = 90;
					} else ioPt = new Point(mioPtMedioDelEje, vivvalPxOFSetSegunOrientacion);
				}
				ioDrText = new DrText(mioTxtTitulo, ioPt, mioEjeStyle.ioTypeFace, mioEjeStyle.ivvalFontSizeTitulo, mioEjeStyle.ioBrush, vivvalAnguloTitulo);
				if(vivblnVisible)
					mcoDrShapes.Add(ioDrText);
			}
			if(vblnExteriorAIzquierdaOAbajo) vivvalPxOFSetSegunOrientacion += mioEjeStyle.ivvalFontSizeTitulo;
			else vivvalPxOFSetSegunOrientacion -= mioEjeStyle.ivvalFontSizeTitulo;

		}

		#region PROPERTIES

		/// <summary>
		/// Style pass-through properties raise PropertyChanged but do not re-measure; the change
		/// shows at the next Medir and Arrange.
		/// </summary>
		public System.Windows.Media.Color ioClr {
			get {
				return mioEjeStyle.ioClr;
			}
			set {
				mioEjeStyle.ioClr = value;
				this.OnPropertyChanged("ioClr");
			}
		}


		/// <summary>
		/// cadena de texto con el fontFamily del texto en el eje
		/// </summary>
		public string ivstrFontFamily {
			get {
				return mioEjeStyle.ivstrFontFamily;
			}
			set {
				mioEjeStyle.ivstrFontFamily = value;
				this.OnPropertyChanged("ivstrFontFamily");
			}
		}

		/// <summary>
		/// Tamaño en px del font del label del eje
		/// </summary>
		public double ivvalFontSizeLabel {
			get {
				return mioEjeStyle.ivvalFontSizeLabel;
			}
			set {
				mioEjeStyle.ivvalFontSizeLabel = value;
				this.OnPropertyChanged("ivvalFontSizeLabel");
			}
		}

		/// <summary>
		/// Tamaño en px del font del título del eje
		/// </summary>
		public double ivvalFontSizeTitulo {
			get {
				return mioEjeStyle.ivvalFontSizeTitulo;
			}
			set {
				mioEjeStyle.ivvalFontSizeTitulo = value;
				this.OnPropertyChanged("ivvalFontSizeTitulo");
			}
		}

		/// <summary>
		/// Passes the schema to the style without raising a notification.
		/// </summary>
		public void AsignarSchema(ColorSchema vioColorSchema) {
			mioEjeStyle.AsignarSchema(vioColorSchema);
		}

		public string ivcodSchema {
			get {
				return mioEjeStyle.ivcodSchema;
			}
		}

		public System.Windows.Media.Pen ioPenGridLines {
			get {
				return mioEjeStyle.ioPenGridLines;
			}
		}

		public System.Windows.Media.Pen ioPenLines {
			get {
				return mioEjeStyle.ioPenLines;
			}
		}

		/// <summary>
		/// A count of 0 is replaced by the tick total, so every tick shows. The slice ends at the
		/// array end. Example: 10 ticks, start 8, count 4 gives ticks 8 and 9. maoTicks must not be
		/// null here.
		/// </summary>
		private void AsignarTicksVisibles() {
			if(mioEjeDiscretoPref.ivnumTicksVisibles == 0) mioEjeDiscretoPref.ivnumTicksVisibles = maoTicks.Length;
			List<IEjeDiscretoTick> coQuieticks = new List<IEjeDiscretoTick>();
			for(int inum = this.mioEjeDiscretoPref.ivnumTickDesde; inum < this.mioEjeDiscretoPref.ivnumTickDesde + this.mioEjeDiscretoPref.ivnumTicksVisibles; inum++) {
				if(inum == maoTicks.Length) { // fin 
					break;
				} else {
					coQuieticks.Add(maoTicks[inum]);
				}

			}
			maoTicksVisibles = coQuieticks.ToArray();
			maoDataGrupVisibles = null;
		}

		public IEjeDiscretoTick[] aoTickVisibles {
			get {
				return maoTicksVisibles;
			}
		}

		/// <summary>
		/// Maps the global window onto the groups. Example: groups of 5, 3 and 4 ticks, start 6,
		/// count 5. The first loop skips group 0 and finds local index 1 in group 1. The second
		/// loop adds group 1 from 1 with 2 ticks, then group 2 from 0 with min(4, 3) = 3 ticks,
		/// covering global ticks 6 to 10. It returns null when the count is not positive or the
		/// start lies past every group.
		/// </summary>
		public EjeDiscretoDataGrupVisible[] aoDataGrupVisibles {
			get {

				if(maoDataGrupVisibles == null) {
					if(!(mioEjeDiscretoPref.ivnumTicksVisibles > 0)) {
						return null;
					}
					if(maoDataGrupDiscretos == null) {
						if(!(mioEjeDiscretoPref.ivnumTickDesde >= 0 && mioEjeDiscretoPref.ivnumTickDesde < maoTicks.Length)) {
							return null;
						}
						// Without groups, the axis itself is the only group, and the count is
						// limited to the ticks left after the start.
						maoDataGrupVisibles = new EjeDiscretoDataGrupVisible[] { new EjeDiscretoDataGrupVisible(this, ivnumTickDesde, Math.Min(ivnumTicksVisibles, maoTicks.Length - ivnumTickDesde)) };
					} else {
						List<EjeDiscretoDataGrupVisible> coEven = new List<EjeDiscretoDataGrupVisible>();

						int inumTicks = 0;
						int inumIdx = 0;
						int inumTickAProcesar = this.mioEjeDiscretoPref.ivnumTickDesde;
						IDataGrupDiscreto ioDataGrup = null;
						while(true) {
							inumTicks = maoDataGrupDiscretos[inumIdx].aoTicks.Length;
							if(inumTickAProcesar < inumTicks) {
								ioDataGrup = maoDataGrupDiscretos[inumIdx];
								break;
							} else {
								inumTickAProcesar -= inumTicks;
								inumIdx++;
							}
							if(inumIdx >= maoDataGrupDiscretos.Length) {
								break;
							}
						}
						if(ioDataGrup == null) {
							return null;
						}
						int inumTicksVisibles = this.mioEjeDiscretoPref.ivnumTicksVisibles;
						while(true) {
							ioDataGrup = maoDataGrupDiscretos[inumIdx];
							int inumTicksVisiblesEnDataGrupActual = ioDataGrup.aoTicks.Length - inumTickAProcesar;

							coEven.Add(new EjeDiscretoDataGrupVisible(ioDataGrup, inumTickAProcesar, Math.Min(inumTicksVisiblesEnDataGrupActual, inumTicksVisibles)));
							inumTicksVisibles -= inumTicksVisiblesEnDataGrupActual;
							if(inumTicksVisibles <= 0) {
								break;
							} else {
								inumTickAProcesar = 0;
								inumIdx++;
							}
							if(inumIdx >= maoDataGrupDiscretos.Length) {
								break;
							}
						}
						maoDataGrupVisibles = coEven.ToArray();
					}

				}//maoDataGrupVisibles
				return maoDataGrupVisibles;
			} // get
		}//prop

		/// <summary>
		/// Setting the orientation overwrites the label angle, to 90 for horizontal axes and 0 for
		/// vertical ones. An angle set earlier is therefore lost.
		/// </summary>
		public eEjeOrientacion ieEjeOrientacion {
			get {
				return mioEjePref.ieEjeOrientacion;
			}
			set {
				mioEjePref.ieEjeOrientacion = value;
				switch(value) {
					case eEjeOrientacion.HorizontalInferior:
					case eEjeOrientacion.HorizontalSuperior:
						this.mioEjePref.ivvalAnguloFontRespectoAHorizontal = 90;
						break;
					case eEjeOrientacion.VerticalDerecho:
					case eEjeOrientacion.VerticalIzquierdo:
						mioEjePref.ivvalAnguloFontRespectoAHorizontal = 0;
						break;
				}
				this.OnPropertyChanged("ieEjeOrientacion");
			}
		}

		public Boolean ivblnVerLinea {
			get {
				return mioEjePref.ivblnVerLinea;
			}
			set {
				mioEjePref.ivblnVerLinea = value;
				this.OnPropertyChanged("ivblnVerLinea");
			}
		}

		public Boolean ivblnVerFlechaFinDeLinea {
			get {
				return mioEjePref.ivblnVerFlechaFinDeLinea;
			}
			set {
				mioEjePref.ivblnVerFlechaFinDeLinea = value;
				this.OnPropertyChanged("ivblnVerFlechaFinDeLinea");
			}
		}

		public Boolean ivblnVerTicks {
			get {
				return mioEjePref.ivblnVerTicks;
			}
			set {
				mioEjePref.ivblnVerTicks = value;
				this.OnPropertyChanged("ivblnVerTicks");
			}
		}

		public Boolean ivblnGridLineas {
			get {
				return mioEjePref.ivblnGridLineas;
			}
			set {
				mioEjePref.ivblnGridLineas = value;
				this.OnPropertyChanged("ivblnGridLineas");
			}
		}

		public double ivvalAnguloFontRespectoAHorizontal {
			get {
				return mioEjePref.ivvalAnguloFontRespectoAHorizontal;
			}
			set {
				mioEjePref.ivvalAnguloFontRespectoAHorizontal = value;
				this.OnPropertyChanged("ivvalAnguloFontRespectoAHorizontal");
			}
		}
		public HorizontalAlignment ieAlignTitulo {
			get {
				return mioEjePref.ieAlignTitulo;
			}
			set {
				mioEjePref.ieAlignTitulo = value;
				this.OnPropertyChanged("ieAlignTitulo");
			}
		}

		public String ivstrTitulo {
			get {
				return mioEjePref.ivstrTitulo;
			}
			set {
				mioEjePref.ivstrTitulo = value;
				this.OnPropertyChanged("ivstrTitulo");
			}
		}
		#endregion

		#region INotifyPropertyChanged Members
		public event PropertyChangedEventHandler PropertyChanged;

		private void OnPropertyChanged(String propertyName) {
			if(PropertyChanged != null) {
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion

		/// <summary>
		/// Supone, pero no usa, que tanto coTicks como aoTickVisibles están ordenados de menos a más
		/// </summary>
		/// <param name="vivvalPxDesde"></param>
		/// <param name="vivvalPxHasta"></param>
		/// <returns></returns>
		public List<IEjeDiscretoTick> coTicksEnSegmentoVisual(double vivvalPxDesde, double vivvalPxHasta) {

			List<IEjeDiscretoTick> coQuieOutticks = new List<IEjeDiscretoTick>();
			foreach(IEjeDiscretoTick p in this.aoTickVisibles) {
				if(p.ivvalPx >= vivvalPxDesde && p.ivvalPx <= vivvalPxHasta) {
					coQuieOutticks.Add(p);
				}
			}
			return coQuieOutticks;
		}

		/// <summary>
		/// The count is at least 1. A change re-anchors the window to the end; for example, 10
		/// ticks and a count of 4 give a start of 6. With no ticks only the count is stored, and no
		/// notification is raised.
		/// </summary>
		public int ivnumTicksVisibles {
			get {
				return mioEjeDiscretoPref.ivnumTicksVisibles;
			}
			set {
				if(value < 1) value = 1;
				if(mioEjeDiscretoPref.ivnumTicksVisibles == value) return;
				mioEjeDiscretoPref.ivnumTicksVisibles = value;
				if(maoTicks == null) return;
				mioEjeDiscretoPref.ivnumTickDesde = maoTicks.Length - mioEjeDiscretoPref.ivnumTicksVisibles;
				if(mioEjeDiscretoPref.ivnumTickDesde < 0) mioEjeDiscretoPref.ivnumTickDesde = 0;
				AsignarTicksVisibles();
				OnPropertyChanged("ivnumTicksVisibles");
				OnPropertyChanged("ivblnHayTicksInvisiblesADerecha");
				OnPropertyChanged("ivblnHayTicksInvisiblesAIzquierda");
				if(this.Parent != null) {
					(this.Parent as System.Windows.FrameworkElement).InvalidateMeasure();
					(this.Parent as System.Windows.FrameworkElement).InvalidateVisual();
				}

			}
		}
		/// <summary>
		/// The start is clamped to between 0 and the last index; for example, 12 with 10 ticks
		/// becomes 9. The count is not reduced, so AsignarTicksVisibles cuts the window short, here
		/// to tick 9 alone. maoTicks must not be null.
		/// </summary>
		public int ivnumTickDesde {
			get {
				return mioEjeDiscretoPref.ivnumTickDesde;
			}
			set {
				if(value < 0) value = 0;
				if(!(value < maoTicks.Length)) value = maoTicks.Length - 1;
				if(mioEjeDiscretoPref.ivnumTickDesde == value) return;
				mioEjeDiscretoPref.ivnumTickDesde = value;
				AsignarTicksVisibles();
				OnPropertyChanged("ivnumTickDesde");
				OnPropertyChanged("ivblnHayTicksInvisiblesAIzquierda");
				OnPropertyChanged("ivblnHayTicksInvisiblesADerecha");
				if(this.Parent != null) {
					(this.Parent as System.Windows.FrameworkElement).InvalidateMeasure();
					(this.Parent as System.Windows.FrameworkElement).InvalidateVisual();
				}
			}
		}
	}


}
