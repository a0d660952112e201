/*
 * Draws one continuous value axis of a chart as a list of shapes inside a WPF DrawingVisual; the
 * values can be numeric, percent, integer or OLE Automation dates. Medir takes the data range and
 * an optional transform, normalises the range, and builds the transform, unit and title texts. It
 * then grows the caller's size and overhang figures so they fit. Arrange lays the axis into a
 * rectangle through CrearShape, which picks the ticks, computes the scale pixel = A + B·value, and
 * rebuilds the shape list and the grid line positions. The Render overloads replay that list, so
 * the call order is Medir, then Arrange, then Render.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

using Selriro.ZalsaVik.Graphics.Shapes;
using Selriro.ZalsaVik.Wpf;
using Selriro.MileVex.UiBrDc.Math;
using Selriro.MileVex.UiBrDc.Stat;

namespace Selriro.ZalsaVik.Graphics.Charting
{
	public class EjeContinuo : DrawingVisual, IEje, IEjeStyle, IEjePref, ICyladorDV, IEjeContinuoPref, IEjeContinuoStyle, INotifyPropertyChanged
	{
		/// <summary>
		/// Shapes built by the last CrearShape call, in drawing order. The list is cleared at the
		/// start of each Arrange and gets nothing added when that Arrange ran with visibility off,
		/// so every Render overload then draws nothing.
		/// </summary>
		private List<CyladorShape> mcoDrShapes = new List<CyladorShape>();
		private EjeStyle mioEjeStyle = null;
		private EjePref mioEjePref = null;
		private EjeContinuoStyle mioEjeContinuoStyle = null;
		private EjeContinuoPref mioEjeContinuoPref = null;

		/// <summary>
		/// Extreme sentinel values mark that no range has been given yet. While either bound still
		/// holds one, Medir stops after building the texts and leaves the caller's size figures
		/// untouched.
		/// </summary>
		private double mivvalDtIni = double.MinValue;
		private Point mioPtInicioEje = default(Point); //Siempre es el comienzo de la escala, contando los ticks.
		private double mivvalDtFin = double.MaxValue;
		/// <summary>
		/// Scale factors filled by CyladorChartUtils.CalcularFactoresEscala and used throughout
		/// CrearShape as pixel = mivvalEscA + mivvalEscB × value. With a transform active, the
		/// value is the transformed one.
		/// </summary>
		private double mivvalEscA = 0.0;
		private double mivvalEscB = 0.0;
		/// <summary>
		/// Decimal places for tick labels. Medir makes a first estimate, the tick helpers in
		/// CrearShape overwrite it through ref, and it is forced to 0 for the integer tick kinds.
		/// </summary>
		private short mivnroDecimales = 0;
		/// <summary>
		/// Written through ref only when CrearShape takes the automatic DateTime tick path; other
		/// paths keep the previous value.
		/// </summary>
		private string mivstrFormatoDtm = null; //Para tipo DateTime
		/// <summary>
		/// Tick values in scale space: raw values when there is no transform, transformed values
		/// when one is active.
		/// </summary>
		private double[] mavvalTicks = null;
		/// <summary>
		/// Pixel positions along the axis of the ticks that passed the range checks in the last
		/// Arrange, published through avvalPxGridLines.
		/// </summary>
		private double[] mavvalPxGridLines = null;

		/// <summary>
		/// Pixel ends of the axis line along its own direction. On vertical axes the start is the
		/// lower end, which has the larger Y.
		/// </summary>
		private double mivvalPxInicioLineaEje = 0.0;
		private double mivvalPxFinLineaEje = 0.0;

		/// <summary>
		/// Created in Medir and consumed by CrearShape. Each stays null when its feature is off,
		/// and the null checks in CrearShape decide whether that item is drawn.
		/// </summary>
		private FormattedText mioTxtTrf = null;
		private FormattedText mioTxtUnid = null;
		private FormattedText mioTxtTitulo = null;
		/// <summary>
		/// Transform from the last Medir call. Null or SinTransformacion means values map straight
		/// onto the scale.
		/// </summary>
		private TrfDatos mioTrf = null;
		/// <summary>
		/// The continuous style and pref are created only together with the defaults. When a style
		/// or pref is passed in, the matching continuous object stays null until
		/// ioCyladorChartConfig is assigned, and Measure and CrearShape read both.
		/// </summary>
		public EjeContinuo(EjeStyle vioEjeStyle, EjePref vioEjePref)
		{
			mioEjeStyle = vioEjeStyle;
			mioEjePref = vioEjePref;
			if (mioEjeStyle == null)
			{
				mioEjeStyle = new EjeStyle(true);
				mioEjeContinuoStyle = new EjeContinuoStyle(true);
			}
			if (mioEjePref == null)
			{
				mioEjePref = new EjePref(true);
				// Default look for a new axis: axis line with an end arrow and tick marks, no grid
				// lines, labels turned to 90 degrees and a centred title. The 90 degree angle is
				// also what the ieEjeOrientacion setter picks for horizontal axes.
				mioEjePref.ivblnGridLineas = false;
				mioEjePref.ivblnVerLinea = true;
				mioEjePref.ivblnVerFlechaFinDeLinea = true;
				mioEjePref.ivblnVerTicks = true;
				mioEjePref.ivvalAnguloFontRespectoAHorizontal = 90;
                mioEjePref.ieAlignTitulo = HorizontalAlignment.Center;
				mioEjeContinuoPref = new EjeContinuoPref(true);
			}
            
		}
		/// <summary>
		/// Medir overwrites both range bounds on every call, and CrearShape reads them. A value set
		/// here therefore lasts only until the next measure.
		/// </summary>
		public double ivvalDtIni
		{
			get { return mivvalDtIni; }
			set { mivvalDtIni = value; }
		}

		public double ivvalDtFin
		{
			get { return mivvalDtFin; }
			set { mivvalDtFin = value; }
		}

		/// <summary>
		/// Meaningful after Arrange: with these two factors a data value v maps to pixel ivvalEscA
		/// + ivvalEscB·v along the axis. Values set by hand are replaced by the next Arrange.
		/// </summary>
		public double ivvalEscB
		{
			get { return mivvalEscB; }
			set { mivvalEscB = value; }
		}

		public double ivvalEscA
		{
			get { return mivvalEscA; }
			set { mivvalEscA = value; }
		}

		public short ivnroDecimales
		{
			get { return mivnroDecimales;}
		}

		public string ivstrFormatoDtm
		{
			get { return mivstrFormatoDtm; }
		}

		/// <summary>
		/// Where the scale begins: the line start along the axis, and the data-side edge of the
		/// rectangle across it. It is set during Arrange.
		/// </summary>
		public Point ioPtInicioEje
		{
			get { return mioPtInicioEje; }
		}

		/// <summary>
		/// Measures the axis for a data range. The three ref figures are only ever raised, never
		/// lowered, so a caller seeds them and may pass the same variables through several axes to
		/// collect the largest need. rivvalPxTransversalNecesario is the thickness needed across
		/// the line; the other two are how far texts reach past the line's upper/right and
		/// lower/left ends. With vivblnVisible false the figures are left alone, but the range,
		/// transform and texts are still stored for CrearShape.
		/// </summary>
		public void Medir(bool vivblnVisible, double vivvalDtIni, double vivvalDtFin, TrfDatos vioTrf, ref double rivvalPxTransversalNecesario, ref double rivvalPxALaDerechaOSuperior, ref double rivvalPxALaIzquierdaOInferior)
		{
			double vlocvalDt;

			mivvalDtFin = vivvalDtFin;
			mivvalDtIni = vivvalDtIni;
			mioTrf = vioTrf;

			// Order the range so that the start holds the smaller bound.
			if (mivvalDtFin < mivvalDtIni)
			{
				vlocvalDt = mivvalDtIni; mivvalDtIni = mivvalDtFin; mivvalDtFin = vlocvalDt;
			}

			// A zero-width range is widened by one on each side, so the Log10 below and the scale
			// see a non-zero span; 5..5 becomes 4..6.
			if (mivvalDtFin == mivvalDtIni)
			{
				mivvalDtFin = mivvalDtIni + 1;
				mivvalDtIni = mivvalDtIni - 1;
			}

			// Drop texts from an earlier call, so a feature turned off since then is no longer
			// drawn.
			mioTxtTrf = null; mioTxtUnid = null; mioTxtTitulo = null;

			#region setear mioTxtTrf, mioTxtUnid, mioTxtTitulo, y ajustar la escala

			// The transform text is built only when a real transform is present and its line is
			// enabled. It sizes the overhang below, and its null check in CrearShape switches the
			// transform labels on or off.
			if (mioTrf != null && mioEjeContinuoPref.ivblnVerLineaTrf)
			{

				if (vioTrf.ieTipoTrf != eTipoTrf.SinTransformacion && mioEjeContinuoPref.ivblnVerLineaTrf)
				{
					mioTxtTrf = mioTrf.iostrAplicadaAY(mioEjeContinuoPref.ivcodUnid, mioEjeStyle.ioTypeFace, mioEjeContinuoStyle.ivvalFontSizeTrf, mioEjeStyle.ioBrush);
					mioTxtTrf.TextAlignment = TextAlignment.Left;
				}

			}


			// The separate unit text exists only when the axis line is shown, a unit code is set,
			// and the unit is not already appended to each value label.
			if (mioEjePref.ivblnVerLinea && !string.IsNullOrEmpty(mioEjeContinuoPref.ivcodUnid)
				 && !ivblnMostrarUnidadAlLadoDelValor)
			{
				mioTxtUnid = new FormattedText(mioEjeContinuoPref.ivcodUnid,
					System.Globalization.CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
					mioEjeStyle.ioTypeFace, mioEjeStyle.ivvalFontSizeLabel, mioEjeStyle.ioBrush);
				vlocvalDt = mioTxtUnid.Width;
				
				// Map the requested unit position to a text alignment. On horizontal axes Left
				// becomes right-aligned text and Right becomes left-aligned text, so the text
				// extends outward from the line end it belongs to. On vertical axes only the side
				// counts: right-aligned on the left axis and left-aligned on the right axis, so
				// the text reaches away from the plot.
				switch(mioEjeContinuoPref.ieAlignUnid){
					case HorizontalAlignment.Center:
					case HorizontalAlignment.Stretch:
                        mioTxtUnid.TextAlignment = TextAlignment.Center;
						break;
					case HorizontalAlignment.Left:
						if ( mioEjePref.ieEjeOrientacion== eEjeOrientacion.HorizontalInferior ||
							 mioEjePref.ieEjeOrientacion == eEjeOrientacion.HorizontalSuperior)
						{
							mioTxtUnid.TextAlignment = TextAlignment.Right;
						} 
						else 
						{
							if (mioEjePref.ieEjeOrientacion == eEjeOrientacion.VerticalIzquierdo)
							{
								mioTxtUnid.TextAlignment = TextAlignment.Right;
							} 
							else
							{
								mioTxtUnid.TextAlignment = TextAlignment.Left;
							}
						}

						break;
					case HorizontalAlignment.Right:
						if ( mioEjePref.ieEjeOrientacion== eEjeOrientacion.HorizontalInferior ||
							mioEjePref.ieEjeOrientacion == eEjeOrientacion.HorizontalSuperior)
						{
							mioTxtUnid.TextAlignment = TextAlignment.Left;

						} 
						else 
						{
							if (mioEjePref.ieEjeOrientacion == eEjeOrientacion.VerticalIzquierdo)
							{
								mioTxtUnid.TextAlignment = TextAlignment.Right;
							} 
							else
							{
								mioTxtUnid.TextAlignment = TextAlignment.Left;
							}
						}
						
						break;
				}
			}

			// The title follows the same alignment mapping as the unit, keyed on ieAlignTitulo.
			if (!string.IsNullOrEmpty(mioEjePref.ivstrTitulo)) 
			{
				mioTxtTitulo = new FormattedText(mioEjePref.ivstrTitulo,
					System.Globalization.CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
					mioEjeStyle.ioTypeFace, mioEjeStyle.ivvalFontSizeLabel, mioEjeStyle.ioBrush);
				vlocvalDt = mioTxtTitulo.Width;

				switch(mioEjePref.ieAlignTitulo){
					case HorizontalAlignment.Center:
					case HorizontalAlignment.Stretch:
                        mioTxtTitulo.TextAlignment = TextAlignment.Center;
						break;
					case HorizontalAlignment.Left:
						if ( mioEjePref.ieEjeOrientacion== eEjeOrientacion.HorizontalInferior ||
							mioEjePref.ieEjeOrientacion == eEjeOrientacion.HorizontalSuperior)
						{
							mioTxtTitulo.TextAlignment = TextAlignment.Right;
						} 
						else 
						{
							if (mioEjePref.ieEjeOrientacion == eEjeOrientacion.VerticalIzquierdo)
							{
								mioTxtTitulo.TextAlignment = TextAlignment.Right;
							} 
							else
							{
								mioTxtTitulo.TextAlignment = TextAlignment.Left;
							}
						}
						
						break;
					case HorizontalAlignment.Right:
						if ( mioEjePref.ieEjeOrientacion== eEjeOrientacion.HorizontalInferior ||
							mioEjePref.ieEjeOrientacion == eEjeOrientacion.HorizontalSuperior)
						{
							mioTxtTitulo.TextAlignment = TextAlignment.Left;

						} 
						else 
						{
							if (mioEjePref.ieEjeOrientacion == eEjeOrientacion.VerticalIzquierdo)
							{
								mioTxtTitulo.TextAlignment = TextAlignment.Right;
							} 
							else
							{
								mioTxtTitulo.TextAlignment = TextAlignment.Left;
							}
						}
						
						break;
				}

			}


			#endregion

			FormattedText vlocFtxMayorValor;
			double vlocvalWidthMayorValor = 0;
			double vlocvalHeightMayorValor = 0;
			// Without a real range there is nothing to size the value labels against, so the ref
			// figures stay as the caller passed them.
			if (mivvalDtFin == double.MaxValue || mivvalDtIni == double.MinValue)
				return;

			string vlocFmt;
			double vlocValD;

			if (!(mioEjeContinuoPref.ieTipoDatoTick == eTipoDatoTick.DateTime))
			{
				// Numeric kinds estimate the tick step as the power of ten at or below a twentieth
				// of the range. Label decimals then come from the step's fractional part, since
				// Convert.ToInt32 rounds to the nearest integer. Range 0..5: 5/20 = 0.25,
				// floor(log10 0.25) = -1, so the step is 0.1. Its fraction is 0.1, giving
				// ceil(-log10 0.1) = 1 decimal. Range 0..1000 gives a step of 10, a fraction of 0,
				// and 0 decimals.
				double vlocvalBd = Math.Pow(10,Math.Floor(Math.Log10((mivvalDtFin - mivvalDtIni)/20)));
				switch (mioEjeContinuoPref.ieTipoDatoTick)
				{
					case eTipoDatoTick.PuntoFlotante:
						vlocvalBd = vlocvalBd - Convert.ToInt32(vlocvalBd);
                        
						if (vlocvalBd > 0)
							mivnroDecimales = Convert.ToInt16(Math.Ceiling(-Math.Log10(vlocvalBd)));
                        else
                            mivnroDecimales = 0;
						break;
					case eTipoDatoTick.Entero:
						mivnroDecimales = 0;
						break;
					// Percent axes clamp a negative start to 0, use the same decimal rule, and
					// then rewrite the shared pref as the existing note explains.
					case eTipoDatoTick.Porciento:
						if (mivvalDtIni < 0)
							mivvalDtIni = 0;
						vlocvalBd = vlocvalBd - Convert.ToInt32(vlocvalBd);
						if (vlocvalBd > 0)
							mivnroDecimales = Convert.ToInt16(Math.Ceiling(-Math.Log10(vlocvalBd)));
						else
							mivnroDecimales = 0;
						// These write into the shared pref object, so the change persists after
						// this call and is seen by later calls and by ioCyladorChartConfig. The
						// unit text above was decided before this point, so within this call it
						// still follows the earlier settings.
						mioEjeContinuoPref.ivcodUnid = "%";
						mioEjeContinuoPref.ivblnMostrarUnidadAlLadoDelValor = true;
						mioEjeContinuoPref.ivblnMostrarExtremoInferiorExacto = true;

						break;
					case eTipoDatoTick.EnteroPositivo:
						// Positive integer axes clamp a negative start to 0 and show no decimals.
						if (mivvalDtIni < 0) mivvalDtIni = 0;
						mivnroDecimales = 0;
						break;
				}

				// The labels of both range bounds are measured, and the larger width and height
				// are kept, each padded by half the label font size. The unit is appended the same
				// way CrearShape appends it when it is shown beside the value.
				if(!ivblnMostrarUnidadAlLadoDelValor)
					vlocFmt = MathAux.ivstrFormatDeciAbs(mivvalDtFin, mivnroDecimales);
				else
					vlocFmt = MathAux.ivstrFormatDeciAbs(mivvalDtFin, mivnroDecimales) + " " + ivcodUnid;
				
				vlocFtxMayorValor = new FormattedText( vlocFmt, 
						System.Globalization.CultureInfo.InvariantCulture,
						FlowDirection.LeftToRight, mioEjeStyle.ioTypeFace, 
						mioEjeStyle.ivvalFontSizeLabel, null);

				vlocvalWidthMayorValor = vlocFtxMayorValor.Width + mioEjeStyle.ivvalFontSizeLabel / 2;
				vlocvalHeightMayorValor = vlocFtxMayorValor.Height + mioEjeStyle.ivvalFontSizeLabel / 2;
				
				if(!ivblnMostrarUnidadAlLadoDelValor)
					vlocFmt = MathAux.ivstrFormatDeciAbs(mivvalDtIni, mivnroDecimales);
				else
					vlocFmt = MathAux.ivstrFormatDeciAbs(mivvalDtIni, mivnroDecimales) + " " + ivcodUnid;
				vlocFtxMayorValor = new FormattedText( vlocFmt, 
						System.Globalization.CultureInfo.InvariantCulture,
						FlowDirection.LeftToRight, mioEjeStyle.ioTypeFace, 
						mioEjeStyle.ivvalFontSizeLabel, null);
				vlocvalWidthMayorValor = Math.Max(vlocvalWidthMayorValor, vlocFtxMayorValor.Width + mioEjeStyle.ivvalFontSizeLabel / 2);
				vlocvalHeightMayorValor = Math.Max(vlocvalHeightMayorValor, vlocFtxMayorValor.Height + mioEjeStyle.ivvalFontSizeLabel / 2);

			} 
			else 
			{
				// Date axes ask the date tick helper, with a zero pixel length, for the tick
				// values and the display format by ref. Every tick is formatted as an OLE
				// Automation date, and the largest label width and height are kept with the same
				// half-font padding.
				string vlocStrFmt = null;
                
				double[] vlocvalDts = CyladorChartUtils.avdtmTicksEscala(
						mivvalDtIni,  mivvalDtFin, 
						0, mioEjeStyle.ivvalFontSizeLabel, 
						ref vlocStrFmt);
				
				foreach(double vlocVal in vlocvalDts)
				{
					vlocFtxMayorValor = new FormattedText(DateTime.FromOADate(vlocVal).ToString(vlocStrFmt), 
						System.Globalization.CultureInfo.InvariantCulture,
						FlowDirection.LeftToRight, mioEjeStyle.ioTypeFace, 
						mioEjeStyle.ivvalFontSizeLabel, null);
					vlocvalWidthMayorValor = Math.Max(vlocvalWidthMayorValor,
						vlocFtxMayorValor.Width + mioEjeStyle.ivvalFontSizeLabel / 2);

					vlocvalHeightMayorValor = Math.Max(vlocvalHeightMayorValor,
						vlocFtxMayorValor.Height + mioEjeStyle.ivvalFontSizeLabel / 2);
				}
			}

            // Sum the thickness across the axis band by band, in the order CrearShape stacks them:
            // transform line and its labels (2+2, plus the transform font size and 2), axis line
            // with ticks (3+4), a 4 pixel gap, the value labels at their angle, 2 more, then a
            // centred title and a centred unit with 2 each.
            vlocValD = 0;

            if(mioTrf!= null && mioEjeContinuoPref.ivblnVerLineaTrf)
            {
				if (vioTrf.ieTipoTrf != eTipoTrf.SinTransformacion)
				{
					vlocValD += 2 + 2;
					if (mioEjeContinuoStyle.ivvalFontSizeTrf > 0)
					{
						vlocValD += mioEjeContinuoStyle.ivvalFontSizeTrf + 2;
					}
				}
			}

			if (mioEjePref.ivblnVerLinea || mioEjePref.ivblnVerTicks)
			{
				vlocValD += 3 + 4;
			}
			vlocValD += 4;
			// At 0 degrees a horizontal axis needs the label height and a vertical axis the label
			// width; at 90 degrees the two swap.
			if (mioEjePref.ivvalAnguloFontRespectoAHorizontal == 0)
			{
				switch (mioEjePref.ieEjeOrientacion)
				{
					case eEjeOrientacion.HorizontalInferior:
					case eEjeOrientacion.HorizontalSuperior:
						vlocValD += vlocvalHeightMayorValor;
						break;
					case eEjeOrientacion.VerticalDerecho:
					case eEjeOrientacion.VerticalIzquierdo:
						vlocValD += vlocvalWidthMayorValor;
						break;
				}

			} else if (mioEjePref.ivvalAnguloFontRespectoAHorizontal == 90)
			{
				switch (mioEjePref.ieEjeOrientacion)
				{
					case eEjeOrientacion.HorizontalInferior:
					case eEjeOrientacion.HorizontalSuperior:
						vlocValD += vlocvalWidthMayorValor;
						break;
					case eEjeOrientacion.VerticalDerecho:
					case eEjeOrientacion.VerticalIzquierdo:
						vlocValD += vlocvalHeightMayorValor;
						break;
				}
			} else 
			{
				// Other angles use the rotated label's projection across the axis. Example: at 45
				// degrees, a label 40 wide and 14 high on a horizontal axis needs 0.707·14 +
				// 0.707·40 ≈ 38.2 pixels.
				vlocvalDt = Math.PI * Math.Abs(mioEjePref.ivvalAnguloFontRespectoAHorizontal) / 180.0;

				switch (mioEjePref.ieEjeOrientacion)
				{
					case eEjeOrientacion.HorizontalInferior:
					case eEjeOrientacion.HorizontalSuperior:
						vlocValD += Math.Cos(vlocvalDt) * vlocvalHeightMayorValor +
							Math.Sin(vlocvalDt) * vlocvalWidthMayorValor;
						break;
					case eEjeOrientacion.VerticalDerecho:
					case eEjeOrientacion.VerticalIzquierdo:
						vlocValD += Math.Sin(vlocvalDt) * vlocvalHeightMayorValor +
							Math.Cos(vlocvalDt) * vlocvalWidthMayorValor;
						break;
				}
			}

            vlocValD += 2;


            if (!string.IsNullOrEmpty(mioEjePref.ivstrTitulo) && 
				(mioEjePref.ieAlignTitulo == HorizontalAlignment.Center))
            {
                vlocValD += mioEjeStyle.ivvalFontSizeTitulo;
                vlocValD += 2;
            }
            if (!string.IsNullOrEmpty(mioEjeContinuoPref.ivcodUnid)
					 && (mioEjeContinuoPref.ieAlignUnid == HorizontalAlignment.Center))
            {
                vlocValD += mioEjeStyle.ivvalFontSizeLabel;
                vlocValD += 2;
            }
			

			
			// Overhang past the upper/right end of the line. On horizontal axes a Left- or
			// Right-aligned unit or title reaches sideways by its width plus 5, and the transform
			// text by its width. On vertical axes the overhang is the text height, and the text
			// width plus 10 also sets a minimum thickness across the axis.
			if (vivblnVisible)
			{
				if (mioEjePref.ieEjeOrientacion == eEjeOrientacion.HorizontalInferior ||
					mioEjePref.ieEjeOrientacion == eEjeOrientacion.HorizontalSuperior)
				{
                    if (mioTxtTrf != null)
                    {
                    vlocvalDt = mioTxtTrf.Width;
                        if (vlocvalDt > rivvalPxALaDerechaOSuperior)
                            rivvalPxALaDerechaOSuperior = vlocvalDt;
                    }

					if (mioTxtUnid != null && 
						(mioEjeContinuoPref.ieAlignUnid == HorizontalAlignment.Right ||
							mioEjeContinuoPref.ieAlignUnid == HorizontalAlignment.Left))
					{
						vlocvalDt = mioTxtUnid.Width;
						// MinWidth is read inside a try, so an exception there keeps the plain
						// Width in use.
						try{
							vlocvalDt = Math.Max(vlocvalDt, mioTxtUnid.MinWidth);
						}	catch(Exception){}

						if (vlocvalDt + 5 > rivvalPxALaDerechaOSuperior)
							rivvalPxALaDerechaOSuperior = vlocvalDt + 5;
					}

                    if (mioTxtTitulo != null &&
						(mioEjePref.ieAlignTitulo == HorizontalAlignment.Right ||
							mioEjePref.ieAlignTitulo == HorizontalAlignment.Left))
					{
						vlocvalDt = mioTxtTitulo.Width;
						try{
							vlocvalDt = Math.Max(vlocvalDt, mioTxtTitulo.MinWidth);
						}	catch(Exception){}

						if (vlocvalDt + 5 > rivvalPxALaDerechaOSuperior)
							rivvalPxALaDerechaOSuperior = vlocvalDt + 5;
					}
				} else
				{
                   
                    if (mioTxtTrf != null)
                    {
                    if (mioTxtTrf.Height > rivvalPxALaDerechaOSuperior)
                        rivvalPxALaDerechaOSuperior = mioTxtTrf.Height;
                    }

					if (mioTxtUnid != null 
						&&	(mioEjeContinuoPref.ieAlignUnid == HorizontalAlignment.Right ||
						mioEjeContinuoPref.ieAlignUnid == HorizontalAlignment.Left) 
						)
					{
						vlocvalDt = mioTxtUnid.Width;
						try{
							vlocvalDt = Math.Max(vlocvalDt, mioTxtUnid.MinWidth);
						}	catch(Exception){}
						if ((mioTxtUnid.Height + 5) > rivvalPxALaDerechaOSuperior)
							rivvalPxALaDerechaOSuperior = mioTxtUnid.Height + 2;
						if (vlocvalDt + 10 > rivvalPxTransversalNecesario)
							rivvalPxTransversalNecesario = vlocvalDt + 10;
					}

                    if (mioTxtTitulo != null 
						&& (mioEjePref.ieAlignTitulo == HorizontalAlignment.Right ||
						mioEjePref.ieAlignTitulo == HorizontalAlignment.Left) 
						)
					{
						vlocvalDt = mioTxtTitulo.Width;
						try{
							vlocvalDt = Math.Max(vlocvalDt, mioTxtTitulo.MinWidth);
						}	catch(Exception){}
						if ((mioTxtTitulo.Height + 5) > rivvalPxALaDerechaOSuperior)
							rivvalPxALaDerechaOSuperior = mioTxtTitulo.Height + 5;
						if (vlocvalDt + 10 > rivvalPxTransversalNecesario)
							rivvalPxTransversalNecesario = vlocvalDt + 10;

					}

				}
			}


			// Overhang past the lower/left end counts only texts aligned Left. The transform text
			// follows the unit's alignment setting here.
			if (vivblnVisible)
			{
				if (mioEjePref.ieEjeOrientacion == eEjeOrientacion.HorizontalInferior ||
					mioEjePref.ieEjeOrientacion == eEjeOrientacion.HorizontalSuperior)
				{
                    if (mioTxtTrf != null && mioEjeContinuoPref.ieAlignUnid == HorizontalAlignment.Left)
                    {
                        if (mioTxtTrf.Width > rivvalPxALaIzquierdaOInferior)
                        {
                            rivvalPxALaIzquierdaOInferior = mioTxtTrf.Width;
                        }
                    }
                    if (mioTxtUnid != null && mioEjeContinuoPref.ieAlignUnid == HorizontalAlignment.Left)
                    {
                        if (mioTxtUnid.Width > rivvalPxALaIzquierdaOInferior)
                        {
                            rivvalPxALaIzquierdaOInferior = mioTxtUnid.Width;
                        }
                    }
                    if (mioTxtTitulo != null && mioEjePref.ieAlignTitulo == HorizontalAlignment.Left)
                    {
                        if (mioTxtTitulo.Width > rivvalPxALaIzquierdaOInferior)
                        {
                            rivvalPxALaIzquierdaOInferior = mioTxtTitulo.Width;
                        }
                    }

				} else
				{
                    if (mioTxtTrf != null && mioEjeContinuoPref.ieAlignUnid == HorizontalAlignment.Left)
                    {
                        if (mioTxtTrf.Height > rivvalPxALaIzquierdaOInferior)
                        {
                            rivvalPxALaIzquierdaOInferior = mioTxtTrf.Height;
                        }
                    }
                    if (mioTxtUnid != null && mioEjeContinuoPref.ieAlignUnid == HorizontalAlignment.Left)
                    {
                        if ((mioTxtUnid.Height + 5) > rivvalPxALaIzquierdaOInferior)
                        {
                            rivvalPxALaIzquierdaOInferior = mioTxtUnid.Height + 5;
                        }
                        if (mioTxtUnid.Width + 10 > rivvalPxTransversalNecesario)
                        {
                            rivvalPxTransversalNecesario = mioTxtUnid.Width + 10;
                        }
                    }
                    if (mioTxtTitulo != null && mioEjePref.ieAlignTitulo == HorizontalAlignment.Left)
                    {
                        if (mioTxtTitulo.Height > rivvalPxALaIzquierdaOInferior)
                        {
                            rivvalPxALaIzquierdaOInferior = mioTxtTitulo.Height;
                        }
                        if (mioTxtTitulo.Width + 10 > rivvalPxTransversalNecesario)
                        {
                            rivvalPxTransversalNecesario = mioTxtTitulo.Width + 10;
                        }
                    }
				}
			}

            // Example: horizontal axis, labels at 90 degrees, label font 10, widest label 30 plus
            // 5 padding, no transform, line shown, centred title with font 12. The sum is 7 + 4 +
            // 35 + 2 + 14 = 62, which replaces the caller's figure if larger.
            if (vivblnVisible)
            {
				if (vlocValD > rivvalPxTransversalNecesario)
					rivvalPxTransversalNecesario = vlocValD;
            
            }


        }

		/// <summary>
		/// Lays the measured axis into vioRect. The two frontier values inset the line from the
		/// rectangle's left/bottom and right/top ends. With vivblnVisible false the scale, ticks
		/// and grid line positions are still computed, but no shapes are kept.
		/// </summary>
		public void Arrange(bool vivblnVisible, Rect vioRect, double vivvalPxFronteraDatosIzquierda, double vivvalPxFronteraDatosDerecha)
		{
			CrearShape(vivblnVisible, vioRect, vivvalPxFronteraDatosIzquierda, vivvalPxFronteraDatosDerecha);
		}

		/// <summary>
		/// Each Render overload replays the shapes from the last Arrange, in order, on its own
		/// target: a GDI+ Graphics, a report canvas, an XML writer or a WPF DrawingContext.
		/// </summary>
		public void Render(System.Drawing.Graphics vioG)
		{
			foreach (CyladorShape vlocShape in mcoDrShapes)
				vlocShape.Render(vioG);
		}

        public void Render(Siberix.Report.ICanvas vioCanvas)
        {
            foreach (CyladorShape vlocShape in mcoDrShapes)
                vlocShape.Render(vioCanvas);
        }

		public void Render(System.Xml.XmlWriter vioXml)
		{
			foreach (CyladorShape vlocShape in mcoDrShapes)
				vlocShape.Render(vioXml);
		}
        
        public void Render(DrawingContext drawingContext)
        {
            foreach (CyladorShape vlocShape in mcoDrShapes)
                vlocShape.Render(drawingContext);
            
        }


		/// <summary>
		/// Builds the shape list for the axis, working outward from the rectangle edge that faces
		/// the data. A running coordinate, vlocvalBordePrincipal, stacks the bands: optional
		/// transform line with its ticks, labels and text; then the axis line and ticks; then the
		/// value labels; then the title and unit. Each band moves that coordinate, increasing it on
		/// bottom and right axes and decreasing it on top and left axes.
		/// </summary>
		private void CrearShape(bool vivblnVisible, Rect vioRect, 
				double vivvalPxFronteraDatosIzquierdaOInferior,
				double vivvalPxFronteraDatosDerechaOSuperior)
			
		{

            DrLine vlocDrLine = null; 
			DrText vlocDrText = null;

			Point vlocPt;
			Point vlocPt2;

			string vlocTxt;
			double [] vlocDts;
			int vlocInd;
			double vlocvalD;
            double vlocvalDt = 0;
            double vlocvalWidth = 0;
            FormattedText vlocFt = null;
            double vlocValY = 0;
            bool vlocblnDibujar = false;
            double vlocvalAnguloRespectoAHorizontal=0;
            List<double> vlocValsPxGridLines = null;
            short vlocvalNroDecimales = 0;
            eEjeOrientacion vlocEjeOrientacion = mioEjePref.ieEjeOrientacion;


            // Vertical axes run bottom to top, so their pixel coordinates shrink as values grow
            // (vlocblnInverso). vlocblnVertical is its negation and is true for horizontal axes.
            // vlocblnBordePrincipal is true where moving away from the data means increasing
            // coordinates, that is on bottom and right axes.
            bool vlocblnInverso = ((vlocEjeOrientacion == eEjeOrientacion.VerticalIzquierdo) || (vlocEjeOrientacion == eEjeOrientacion.VerticalDerecho));
            bool vlocblnBordePrincipal = ((vlocEjeOrientacion == eEjeOrientacion.VerticalDerecho) || (vlocEjeOrientacion == eEjeOrientacion.HorizontalInferior));
            bool vlocblnVertical = (!vlocblnInverso);
            bool vlocblnParaTransformar = false;
            if (mioTrf != null)
               vlocblnParaTransformar = (mioTrf.ieTipoTrf != eTipoTrf.SinTransformacion);

			// Start from an empty list so each Arrange replaces the previous drawing instead of
			// adding to it.
			mcoDrShapes.Clear();
			vlocValsPxGridLines = new List<double>();

			
            Pen vlocPenLine = mioEjeStyle.ioPenLines;
			
			//Encontrar el inicio y fin de las lineas del eje
			if (vlocblnInverso)
			{
				// Vertical axis example: Bottom 300, Top 20 and frontiers 10 and 5 give a line
				// from 290 up to 25.
				mivvalPxInicioLineaEje = vioRect.Bottom ;
				mivvalPxInicioLineaEje = mivvalPxInicioLineaEje - vivvalPxFronteraDatosIzquierdaOInferior;
				mivvalPxFinLineaEje = vioRect.Top ;
				mivvalPxFinLineaEje = mivvalPxFinLineaEje + vivvalPxFronteraDatosDerechaOSuperior;
			}
			else
			{
				// Horizontal axis example: Left 50, Right 450 and frontiers 10 and 20 give a line
				// from 60 to 430.
				mivvalPxInicioLineaEje = vioRect.Left ;
				mivvalPxInicioLineaEje = mivvalPxInicioLineaEje + vivvalPxFronteraDatosIzquierdaOInferior;
				mivvalPxFinLineaEje = vioRect.Right ;
				mivvalPxFinLineaEje = mivvalPxFinLineaEje - vivvalPxFronteraDatosDerechaOSuperior;
			}
            // The band stack starts at the rectangle edge facing the data: the top edge for a
            // bottom axis, the bottom for a top axis, the left for a right axis, and the right for
            // a left axis.
            double vlocvalBordePrincipal = 0;
            switch (vlocEjeOrientacion)
			{
				case eEjeOrientacion.HorizontalInferior:
                    vlocvalBordePrincipal = vioRect.Top;
					break;
				case eEjeOrientacion.HorizontalSuperior:
                    vlocvalBordePrincipal = vioRect.Bottom;
					break;
				case eEjeOrientacion.VerticalDerecho:
                    vlocvalBordePrincipal = vioRect.Left;
					break;
				case eEjeOrientacion.VerticalIzquierdo:
                    vlocvalBordePrincipal = vioRect.Right;
					break;
			}

			if (vlocblnInverso)
			{
				mioPtInicioEje.Y = mivvalPxInicioLineaEje;
                mioPtInicioEje.X = vlocvalBordePrincipal;
			} else
			{
				mioPtInicioEje.X = mivvalPxInicioLineaEje;
                mioPtInicioEje.Y = vlocvalBordePrincipal;
			}
        
			// Length of the line in pixels, handed to the tick helpers together with the label
			// font size.
			double vlocPxAnchoLinea = Math.Abs(mivvalPxFinLineaEje - mivvalPxInicioLineaEje);

            double vlocPosAdicional = 0;
            double vlocPosAdicionalMayor = 0;

            if (!vlocblnParaTransformar)
            {
				// A manual scale takes its start, end and step from the pref and ignores the data
				// range. Otherwise ticks come from the data range: numeric kinds pass the
				// exact-end flags, and dates get their format back by ref.
				if (mioEjeContinuoPref.ivblnEscalaManual)
				{
					mavvalTicks = CyladorChartUtils.avvalTicksEscalaManual(
							mioEjeContinuoPref.ivvalEscalaManualIni,  
							mioEjeContinuoPref.ivvalEscalaManualFin, 
							mioEjeContinuoPref.ivvalEscalaManualPaso, 
							ref mivnroDecimales);
				} else
				{
					if (!(mioEjeContinuoPref.ieTipoDatoTick == eTipoDatoTick.DateTime))
					{ // Si es PuntoFlotante, Entero, Porciento, EnteroPositivo
						mavvalTicks = CyladorChartUtils.avvalTicksEscala(
								mivvalDtIni, mivvalDtFin, 
								vlocPxAnchoLinea, mioEjeStyle.ivvalFontSizeLabel, 
								mioEjeContinuoPref.ivblnMostrarExtremoInferiorExacto, 
								mioEjeContinuoPref.ivblnMostrarExtremoSuperiorExacto,
								ref mivnroDecimales);
					} else
					{
						mavvalTicks = CyladorChartUtils.avdtmTicksEscala(
								mivvalDtIni, mivvalDtFin, 
								vlocPxAnchoLinea, mioEjeStyle.ivvalFontSizeLabel, 
								ref mivstrFormatoDtm);

					}
				}

                // Integer kinds show no decimals, whatever the tick helper returned through ref.
                if (mioEjeContinuoPref.ieTipoDatoTick == eTipoDatoTick.Entero ||
						mioEjeContinuoPref.ieTipoDatoTick == eTipoDatoTick.EnteroPositivo)
                {
                    mivnroDecimales = 0;
                }
        
                //Estimar vlocPosAdicional y vlocPosAdicionalMayor

                if (vlocblnInverso)
                {
                    if (mioEjePref.ivvalAnguloFontRespectoAHorizontal == 0)
                    {
                        vlocPosAdicional = 2 + mioEjeStyle.ivvalFontSizeLabel;
                        vlocPosAdicionalMayor = 2 + mioEjeStyle.ivvalFontSizeLabel;
                    }
                    else if (mioEjePref.ivvalAnguloFontRespectoAHorizontal == 90 || mioEjePref.ivvalAnguloFontRespectoAHorizontal == -90)
                    {
                        if (!(mioEjeContinuoPref.ieTipoDatoTick == eTipoDatoTick.DateTime))
                        {
                            vlocvalD = mavvalTicks[0];
                            if (mioEjeContinuoPref.ieTipoDatoTick == eTipoDatoTick.Porciento)
                                vlocvalD *= 100;
                            if (ivblnMostrarUnidadAlLadoDelValor)
                                vlocTxt = MathAux.ivstrFormatDeciAbs(vlocvalD, mivnroDecimales) + " " + ivcodUnid;
                            else
                                vlocTxt = MathAux.ivstrFormatDeciAbs(mavvalTicks[0], mivnroDecimales);
                        }
                        else
                        {
                            vlocTxt = DateTime.FromOADate(mavvalTicks[0]).ToString(mivstrFormatoDtm);
                        }
                        vlocFt = new FormattedText(vlocTxt,
                            System.Globalization.CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
                            mioEjeStyle.ioTypeFace, mioEjeStyle.ivvalFontSizeLabel, mioEjeStyle.ioBrush);

                        vlocPosAdicional = 2 + vlocFt.Width / 2;



                        if (!(mioEjeContinuoPref.ieTipoDatoTick == eTipoDatoTick.DateTime))
                        {
                            vlocvalD = mavvalTicks[mavvalTicks.Length - 1];
                            if (mioEjeContinuoPref.ieTipoDatoTick == eTipoDatoTick.Porciento)
                                vlocvalD *= 100;
                            if (ivblnMostrarUnidadAlLadoDelValor)
                                vlocTxt = MathAux.ivstrFormatDeciAbs(vlocvalD, mivnroDecimales) + " " + ivcodUnid;
                            else
                                vlocTxt = MathAux.ivstrFormatDeciAbs(vlocvalD, mivnroDecimales);
                        }
                        else
                        {
                            vlocTxt = DateTime.FromOADate(mavvalTicks[mavvalTicks.Length - 1]).ToString(mivstrFormatoDtm);
                        }
                        vlocFt = new FormattedText(vlocTxt,
                            System.Globalization.CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
                            mioEjeStyle.ioTypeFace, mioEjeStyle.ivvalFontSizeLabel, mioEjeStyle.ioBrush);

                        vlocPosAdicionalMayor = 2 + vlocFt.Width / 2;

                    }
                    else
                    {
                        if (!(mioEjeContinuoPref.ieTipoDatoTick == eTipoDatoTick.DateTime))
                        {
                            vlocvalD = mavvalTicks[0];
                            if (mioEjeContinuoPref.ieTipoDatoTick == eTipoDatoTick.Porciento)
                                vlocvalD *= 100;
                            if (ivblnMostrarUnidadAlLadoDelValor)
                                vlocTxt = MathAux.ivstrFormatDeciAbs(vlocvalD, mivnroDecimales) + " " + ivcodUnid;
                            else
                                vlocTxt = MathAux.ivstrFormatDeciAbs(vlocvalD, mivnroDecimales);
                        }
                        else
                        {
                            vlocTxt = DateTime.FromOADate(mavvalTicks[0]).ToString(mivstrFormatoDtm);
                        }
                        vlocFt = new FormattedText(vlocTxt,
                            System.Globalization.CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
                            mioEjeStyle.ioTypeFace, mioEjeStyle.ivvalFontSizeLabel, mioEjeStyle.ioBrush);

                        vlocPosAdicionalMayor = 2 + vlocFt.Width * Math.Cos(mioEjePref.ivvalAnguloFontRespectoAHorizontal * Math.PI / 180);

                        vlocPosAdicional = 2 + mioEjeStyle.ivvalFontSizeLabel;
                    }
                }
                else
                {
                    if (mioEjePref.ivvalAnguloFontRespectoAHorizontal == 90 || mioEjePref.ivvalAnguloFontRespectoAHorizontal == -90)
                    {
                        vlocPosAdicional = 2 + mioEjeStyle.ivvalFontSizeLabel;
                        vlocPosAdicionalMayor = 2 + mioEjeStyle.ivvalFontSizeLabel;
                    }
                    else if (mioEjePref.ivvalAnguloFontRespectoAHorizontal == 0)
                    {
                        if (!(mioEjeContinuoPref.ieTipoDatoTick == eTipoDatoTick.DateTime))
                        {
                            vlocvalD = mavvalTicks[0];
                            if (mioEjeContinuoPref.ieTipoDatoTick == eTipoDatoTick.Porciento)
                                vlocvalD *= 100;
                            if (ivblnMostrarUnidadAlLadoDelValor)
                                vlocTxt = MathAux.ivstrFormatDeciAbs(vlocvalD, mivnroDecimales) + " " + ivcodUnid;
                            else
                                vlocTxt = MathAux.ivstrFormatDeciAbs(vlocvalD, mivnroDecimales);
                        }
                        else
                        {
                            vlocTxt = DateTime.FromOADate(mavvalTicks[0]).ToString(mivstrFormatoDtm);
                        }
                        vlocFt = new FormattedText(vlocTxt,
                            System.Globalization.CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
                            mioEjeStyle.ioTypeFace, mioEjeStyle.ivvalFontSizeLabel, mioEjeStyle.ioBrush);

                        vlocPosAdicional = 2 + vlocFt.Width / 2;




                        if (!(mioEjeContinuoPref.ieTipoDatoTick == eTipoDatoTick.DateTime))
                        {
                            vlocvalD = mavvalTicks[mavvalTicks.Length - 1];
                            if (mioEjeContinuoPref.ieTipoDatoTick == eTipoDatoTick.Porciento)
                                vlocvalD *= 100;
                            if (ivblnMostrarUnidadAlLadoDelValor)
                                vlocTxt = MathAux.ivstrFormatDeciAbs(vlocvalD, mivnroDecimales) + " " + ivcodUnid;
                            else
                                vlocTxt = MathAux.ivstrFormatDeciAbs(vlocvalD, mivnroDecimales);
                        }
                        else
                        {
                            vlocTxt = DateTime.FromOADate(mavvalTicks[mavvalTicks.Length - 1]).ToString(mivstrFormatoDtm);
                        }
                        vlocFt = new FormattedText(vlocTxt,
                            System.Globalization.CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
                            mioEjeStyle.ioTypeFace, mioEjeStyle.ivvalFontSizeLabel, mioEjeStyle.ioBrush);

                        vlocPosAdicionalMayor = 2 + vlocFt.Width / 2;
                    }
                    else
                    {
                        if (!(mioEjeContinuoPref.ieTipoDatoTick == eTipoDatoTick.DateTime))
                        {
                            vlocvalD = mavvalTicks[0];
                            if (mioEjeContinuoPref.ieTipoDatoTick == eTipoDatoTick.Porciento)
                                vlocvalD *= 100;
                            if (ivblnMostrarUnidadAlLadoDelValor)
                                vlocTxt = MathAux.ivstrFormatDeciAbs(vlocvalD, mivnroDecimales) + " " + ivcodUnid;
                            else
                                vlocTxt = MathAux.ivstrFormatDeciAbs(vlocvalD, mivnroDecimales);
                        }
                        else
                        {
                            vlocTxt = DateTime.FromOADate(mavvalTicks[mavvalTicks.Length - 1]).ToString(mivstrFormatoDtm);
                        }
                        vlocFt = new FormattedText(vlocTxt,
                            System.Globalization.CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
                            mioEjeStyle.ioTypeFace, mioEjeStyle.ivvalFontSizeLabel, mioEjeStyle.ioBrush);

                        vlocPosAdicionalMayor = 2 + vlocFt.Width * Math.Cos(mioEjePref.ivvalAnguloFontRespectoAHorizontal * Math.PI / 180);

                        vlocPosAdicional = 2 + mioEjeStyle.ivvalFontSizeLabel;

                    }
                }

                if (!vlocblnVertical)
                {
                    vlocPosAdicional = -vlocPosAdicional;
                    vlocPosAdicionalMayor = -vlocPosAdicionalMayor;
                }

                // Pair the first and last tick with the line ends, each moved inward by one label
                // font size. Inward means +size on horizontal axes and -size on vertical ones,
                // whose pixels decrease. Afterwards every value v sits at pixel mivvalEscA +
                // mivvalEscB·v, with that margin between the end ticks and the line ends.
                CyladorChartUtils.CalcularFactoresEscala(mavvalTicks[0], 
                    mivvalPxInicioLineaEje + (vlocblnVertical? mioEjeStyle.ivvalFontSizeLabel:-mioEjeStyle.ivvalFontSizeLabel), 
                    mavvalTicks[mavvalTicks.Length - 1], 
                    mivvalPxFinLineaEje - (vlocblnVertical? mioEjeStyle.ivvalFontSizeLabel:-mioEjeStyle.ivvalFontSizeLabel), 
					out mivvalEscA, out mivvalEscB);

                // Without a transform the label ticks are the scale ticks themselves, with their
                // decimals.
                vlocDts = mavvalTicks;
                vlocvalNroDecimales = mivnroDecimales;

            }
			else // Hay un  trf y los ticks tiene que ir sobre la trf, por eso se ponen todos antes y se saltean los muy chicos
			{
                // With a transform, the scale is built on ticks of the transformed range, using
                // the transform font size and an 8 pixel inset. The value labels use ticks of the
                // range mapped back through AntiTransformar, with their own decimals in
                // vlocvalNroDecimales. Each one is transformed again when placed, so the axis
                // shows original values at transformed positions.
                mavvalTicks = CyladorChartUtils.avvalTicksEscala(
                    mivvalDtIni, mivvalDtFin,
                    vlocPxAnchoLinea, mioEjeContinuoStyle.ivvalFontSizeTrf, false, false,
                    ref mivnroDecimales);

                if (vlocblnVertical) 
                    vlocPosAdicional = 8;
                else
                    vlocPosAdicional = -8;

                CyladorChartUtils.CalcularFactoresEscala(mavvalTicks[0],
                    mivvalPxInicioLineaEje + vlocPosAdicional, 
                    mavvalTicks[mavvalTicks.Length - 1],
			      		mivvalPxFinLineaEje - vlocPosAdicional,
					out mivvalEscA, out mivvalEscB);
                vlocDts = CyladorChartUtils.avvalTicksEscala(
                    mioTrf.AntiTransformar(mivvalDtIni), mioTrf.AntiTransformar(mivvalDtFin),
                    vlocPxAnchoLinea, mioEjeStyle.ivvalFontSizeLabel, false, false,
                    ref vlocvalNroDecimales);
            }

            vlocvalAnguloRespectoAHorizontal = 0;
            
            if (mioTrf != null && mioEjeContinuoPref.ivblnVerLineaTrf)
            {

				if (mioTrf.ieTipoTrf != eTipoTrf.SinTransformacion)
				{
					// Transform band: 2 pixels out from the edge, a line along the whole axis,
					// then 6 pixel ticks at the scale ticks, reaching outward.
					if (vlocblnBordePrincipal)
						vlocvalBordePrincipal += 2;   
					else
						vlocvalBordePrincipal -= 2;   

					if (vlocblnInverso) 
					{
                    
						vlocPt = new Point(vlocvalBordePrincipal, mivvalPxInicioLineaEje);
						vlocPt2 = new Point(vlocvalBordePrincipal, mivvalPxFinLineaEje);
					} else
					{
						vlocPt = new Point(mivvalPxInicioLineaEje, vlocvalBordePrincipal);
						vlocPt2 = new Point(mivvalPxFinLineaEje, vlocvalBordePrincipal);
					}

					vlocDrLine = new DrLine(vlocPt, vlocPt2, vlocPenLine);
					if(vivblnVisible)
						mcoDrShapes.Add(vlocDrLine);
					if (mioTxtTrf != null)
					{
						vlocPosAdicional = 0;
						if (vlocblnBordePrincipal)
							vlocPosAdicional = vlocvalBordePrincipal - 3;   
						else
							vlocPosAdicional = vlocvalBordePrincipal + 3;   
				
						for (vlocInd=0; vlocInd < mavvalTicks.Length; vlocInd++)
						{
							vlocValY = mivvalEscA + mivvalEscB * mavvalTicks[vlocInd];

							if (vlocblnInverso)
							{
								vlocPt = new Point(vlocPosAdicional, vlocValY);
								vlocPt2 = new Point(vlocPosAdicional + (vlocblnBordePrincipal ?+ 6 : -6), vlocValY);
							} else
							{
								vlocPt = new Point(vlocValY, vlocPosAdicional);
								vlocPt2 = new Point(vlocValY, vlocPosAdicional + (vlocblnBordePrincipal ?+ 6 : -6));
							}
							vlocDrLine = new DrLine(vlocPt, vlocPt2, vlocPenLine);
							if(vivblnVisible)
								mcoDrShapes.Add(vlocDrLine);
						} 
                    
						if(vlocblnBordePrincipal)
							vlocvalBordePrincipal += 1;
						else
							vlocvalBordePrincipal -= 1;
                    
                    
						if (vlocblnBordePrincipal)
						{ 
							vlocPosAdicional = vlocvalBordePrincipal + 2 ; 
						} else
						{
							vlocPosAdicional = vlocvalBordePrincipal - 2 - mioEjeContinuoStyle.ivvalFontSizeTrf; 
						}
                    

						vlocvalDt = mivvalPxInicioLineaEje;
						// Transform labels lie along horizontal axes and are turned 90 degrees on
						// vertical ones.
						double vlocvalAnguloTrf = vlocblnInverso? 90 : 0; 

						// A transform label is drawn only when its tick lies strictly between the
						// line ends and its centred text starts more than 10 pixels past the
						// previous drawn label, whose far edge is kept in vlocvalDt. On vertical
						// axes pixels fall as values rise, so the test is mirrored.
						for (vlocInd = 0; vlocInd < mavvalTicks.Length;vlocInd++)
						{
							vlocValY = mivvalEscA + mivvalEscB * mavvalTicks[vlocInd];
							if (vlocblnVertical)
								vlocblnDibujar = ((vlocValY > mivvalPxInicioLineaEje) && (vlocValY < mivvalPxFinLineaEje));
							else
								vlocblnDibujar = ((vlocValY < mivvalPxInicioLineaEje) && (vlocValY > mivvalPxFinLineaEje));
							if (!vlocblnDibujar)
								continue;

							vlocTxt = MathAux.ivstrFormatDeciAbs(mavvalTicks[vlocInd], mivnroDecimales);
							vlocFt = new FormattedText(vlocTxt, 
								System.Globalization.CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
								mioEjeStyle.ioTypeFace, mioEjeContinuoStyle.ivvalFontSizeTrf, mioEjeStyle.ioBrush);
							
							if (!vlocblnVertical)
							{
								// Example on a vertical axis: the previous label left vlocvalDt at
								// 200. A tick at 185 with a text 30 wide gives 185 + 15 = 200,
								// which is not below 190, so it is skipped.
								if (vlocValY + vlocFt.Width / 2 < vlocvalDt - 10)
								{
									vlocblnDibujar = true;
									vlocPt = new Point(vlocPosAdicional, vlocValY);
									vlocvalDt = vlocValY - vlocFt.Width / 2;
									vlocFt.TextAlignment = TextAlignment.Center;
								} else
								{
									vlocblnDibujar = false;
								}
							}	else
							{
							
								if (vlocValY - vlocFt.Width / 2 > vlocvalDt + 10)
								{
									vlocblnDibujar = true;
									vlocPt = new Point(vlocValY, vlocPosAdicional);
									vlocvalDt = vlocValY + vlocFt.Width / 2;
									vlocFt.TextAlignment = TextAlignment.Center;
								} else
								{
									vlocblnDibujar = false;
								} 
							}//else
									
							if (vlocblnDibujar)
							{
								vlocDrText = new DrText(vlocFt, vlocPt, 
									mioEjeStyle.ioTypeFace, 
									mioEjeContinuoStyle.ivvalFontSizeTrf,
									mioEjeStyle.ioBrush, vlocvalAnguloTrf);
								if (vivblnVisible)
									mcoDrShapes.Add(vlocDrText);
							}
						}
					
						// The transform description goes at the far end of the line, turned 90
						// degrees on vertical axes. The band then grows by the transform font size
						// plus 4.
						if (vlocblnInverso)
						{
							vlocPt = new Point(vlocPosAdicional, mivvalPxFinLineaEje);
							vlocvalAnguloRespectoAHorizontal = 90;
						}else
						{
							vlocPt = new Point(mivvalPxFinLineaEje, vlocPosAdicional);
							vlocvalAnguloRespectoAHorizontal = 0;
						}

						vlocDrText = new DrText(mioTrf.ivstrAplicadaAY(mioEjeContinuoPref.ivcodUnid)
							, vlocPt, 
							mioEjeStyle.ioTypeFace, 
							mioEjeContinuoStyle.ivvalFontSizeTrf,
							mioEjeStyle.ioBrush, TextAlignment.Left, vlocvalAnguloRespectoAHorizontal);
					
						if (vivblnVisible)
							mcoDrShapes.Add(vlocDrText);

						if (vlocblnBordePrincipal) 
							vlocvalBordePrincipal +=  mioEjeContinuoStyle.ivvalFontSizeTrf + 4; 
						else
							vlocvalBordePrincipal -=  mioEjeContinuoStyle.ivvalFontSizeTrf + 4; 
					}
				}
            }

            double vlocPosAdicionalBase=0;
            // Axis line band, 3 pixels further out. The line, with an end arrow when enabled, is
            // added only when ivblnVerLinea is set, while the tick loop below runs when either the
            // line or ticks are enabled.
            if (mioEjePref.ivblnVerLinea || mioEjePref.ivblnVerTicks)
            {
				if (vlocblnBordePrincipal)
					vlocvalBordePrincipal += 3;   
				else
					vlocvalBordePrincipal -= 3;   
				        
				if (vlocblnInverso) 
				{
					vlocPt = new Point(vlocvalBordePrincipal, mivvalPxInicioLineaEje);
					vlocPt2 = new Point(vlocvalBordePrincipal, mivvalPxFinLineaEje);
				} else
				{
					vlocPt = new Point(mivvalPxInicioLineaEje, vlocvalBordePrincipal);
					vlocPt2 = new Point(mivvalPxFinLineaEje, vlocvalBordePrincipal);
				}


				if (mioEjePref.ivblnVerLinea)
                {
					if (mioEjePref.ivblnVerFlechaFinDeLinea)
						vlocDrLine = new DrLine(vlocPt, vlocPt2, vlocPenLine, 6);
					else
						vlocDrLine = new DrLine(vlocPt, vlocPt2, vlocPenLine);
					if (vivblnVisible)
						mcoDrShapes.Add(vlocDrLine);
				}

				// Tick marks are 6 pixels long, running from 3 pixels on the data side of the line
				// to 3 pixels past it.
				vlocPosAdicionalBase = 0;
				if (vlocblnBordePrincipal)
					vlocPosAdicionalBase = vlocvalBordePrincipal - 3;   
				else
					vlocPosAdicionalBase = vlocvalBordePrincipal + 3;   

				for (vlocInd = 0; vlocInd < vlocDts.Length;vlocInd++)
				{
					// With a transform, a tick is kept only when the transform accepts it and its
					// transformed pixel falls strictly inside the line; without one, every tick is
					// kept. Kept ticks feed the grid line list even when the marks are not drawn
					// because ivblnVerLinea is off.
					if (vlocblnParaTransformar)
					{
						if (mioTrf.ivblnOkParaTransformar(vlocDts[vlocInd]))
						{

							vlocValY = mivvalEscA + mivvalEscB * mioTrf.Transformar(vlocDts[vlocInd]);

							if (vlocblnVertical)
								vlocblnDibujar = ((vlocValY > mivvalPxInicioLineaEje) && (vlocValY < mivvalPxFinLineaEje));
							else
								vlocblnDibujar = ((vlocValY < mivvalPxInicioLineaEje) && (vlocValY > mivvalPxFinLineaEje));

						}  else
						{
							vlocblnDibujar = false;
						}
					} else
					{
						vlocValY = mivvalEscA + mivvalEscB * vlocDts[vlocInd];

						vlocblnDibujar = true;
						
					}
					
					if (vlocblnDibujar)
					{
						if (vlocblnInverso)
						{
							vlocPt = new Point(vlocPosAdicionalBase, vlocValY);
							vlocPt2 = new Point(vlocPosAdicionalBase + (vlocblnBordePrincipal? + 6 : -6), vlocValY);
						}	else
						{
							vlocPt = new Point(vlocValY, vlocPosAdicionalBase);
							vlocPt2 = new Point(vlocValY, vlocPosAdicionalBase + (vlocblnBordePrincipal? +6 : -6));
						}						

						if (mioEjePref.ivblnVerLinea)
						{
							vlocDrLine = new DrLine(vlocPt, vlocPt2, vlocPenLine);
							if (vivblnVisible)
								mcoDrShapes.Add(vlocDrLine);
						}

						vlocValsPxGridLines.Add(vlocValY);
					}
                
				} 
            
                if (vlocblnBordePrincipal)
                    vlocvalBordePrincipal += 3;
                else
                    vlocvalBordePrincipal -= 3;

                vlocPosAdicionalBase += 4;

				// Offset across the axis where value labels are anchored. On a top axis at angle 0
				// this is border - 3 - sin(90°)·font = border - 3 - font, leaving room for one
				// text line; at 90 degrees sin(0) = 0, so just border - 3. A right axis with ±90
				// degree labels moves one more font size out.
				if (vlocblnBordePrincipal)
				{
					if (vlocEjeOrientacion == eEjeOrientacion.VerticalDerecho && Math.Abs(mioEjePref.ivvalAnguloFontRespectoAHorizontal) == 90)
					{
						vlocPosAdicional = vlocvalBordePrincipal + 3 + mioEjeStyle.ivvalFontSizeLabel;
					} else
					{
						vlocPosAdicional = vlocvalBordePrincipal + 3; 
					}
                
				} else
				{
					if (vlocEjeOrientacion == eEjeOrientacion.VerticalIzquierdo)
						vlocPosAdicional = vlocvalBordePrincipal - 3;
					else
						vlocPosAdicional = vlocvalBordePrincipal - 3 - (double) Math.Sin(Math.PI/2 - mioEjePref.ivvalAnguloFontRespectoAHorizontal*Math.PI/180) * 
							mioEjeStyle.ivvalFontSizeLabel;

				}

                // vlocvalDt holds the far edge of the last label drawn, starting at the line
                // start. vlocvalWidth collects the largest label extent across the axis, so the
                // band can grow by it afterward.
                vlocvalDt = mivvalPxInicioLineaEje;
                vlocvalWidth = 0;
                string vlocStr = null;
                    
					
                for (vlocInd = 0; vlocInd < vlocDts.Length; vlocInd++) 
				{
                    if (vlocblnParaTransformar) 
					{
						if (mioTrf.ivblnOkParaTransformar(vlocDts[vlocInd]))
						{

							vlocValY = mivvalEscA + mivvalEscB * mioTrf.Transformar(vlocDts[vlocInd]);

							if (vlocblnVertical)
								vlocblnDibujar = ((vlocValY > mivvalPxInicioLineaEje) && (vlocValY < mivvalPxFinLineaEje));
							else
								vlocblnDibujar = ((vlocValY < mivvalPxInicioLineaEje) && (vlocValY > mivvalPxFinLineaEje));

						}  else
						{
							vlocblnDibujar = false;
						}
					} else
					{
						vlocValY = mivvalEscA + mivvalEscB * vlocDts[vlocInd];

						vlocblnDibujar = true;
						
					}


				if (!vlocblnDibujar)
                    continue;

                // Label text per kind: percent values are multiplied by 100, integer kinds are
                // floored and shown without decimals, and dates are formatted as OLE Automation
                // dates. The unit is appended when it is shown beside the values.
                vlocTxt = null;
                switch (mioEjeContinuoPref.ieTipoDatoTick) 
				{
                    case eTipoDatoTick.PuntoFlotante:
                        if (ivblnMostrarUnidadAlLadoDelValor)
                            vlocTxt = MathAux.ivstrFormatDeciAbs(vlocDts[vlocInd], vlocvalNroDecimales) + " " + ivcodUnid;
                        else
                            vlocTxt = MathAux.ivstrFormatDeciAbs(vlocDts[vlocInd], vlocvalNroDecimales);
                        break;
                    case eTipoDatoTick.Porciento:
                        if (ivblnMostrarUnidadAlLadoDelValor)
                            vlocTxt = MathAux.ivstrFormatDeciAbs(100 * vlocDts[vlocInd], vlocvalNroDecimales) + " " + ivcodUnid;
                        else
                            vlocTxt = MathAux.ivstrFormatDeciAbs(100 * vlocDts[vlocInd], vlocvalNroDecimales);
                        break;
                    case eTipoDatoTick.Entero:
                    case eTipoDatoTick.EnteroPositivo:
                        if (ivblnMostrarUnidadAlLadoDelValor)
                            vlocTxt = Math.Floor(vlocDts[vlocInd]).ToString("0") + " " + ivcodUnid;
                        else
                            vlocTxt = Math.Floor(vlocDts[vlocInd]).ToString("0");
                        break;
                    case eTipoDatoTick.DateTime:
                        vlocTxt = DateTime.FromOADate(vlocDts[vlocInd]).ToString(mivstrFormatoDtm);
                        break;
                }

				// A tick whose text equals that of the preceding kept tick is skipped. For
				// example, floored integer ticks 2.2 and 2.7 both read "2", so only the first is
				// drawn.
				if (vlocStr != vlocTxt)
				{
					vlocStr = vlocTxt;
					vlocFt = new FormattedText(vlocTxt, 
						System.Globalization.CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
						mioEjeStyle.ioTypeFace, mioEjeStyle.ivvalFontSizeLabel, mioEjeStyle.ioBrush);

					// Vertical axes. At angle 0 a label is centred on its tick, aligned toward the
					// plot side, and needs 1 pixel of clearance. At ±90 degrees it is centred
					// along the axis with 10 pixels of clearance. Other angles need 15.
					if (!vlocblnVertical)
					{
						if (mioEjePref.ivvalAnguloFontRespectoAHorizontal == 0)
						{
							if (vlocValY + vlocFt.Height / 2 < vlocvalDt - 1)
							{
								vlocblnDibujar = true;
								vlocPt = new Point(vlocPosAdicional, vlocValY - vlocFt.Height / 2);
								vlocvalDt = vlocValY - vlocFt.Height / 2;
								if (vlocFt.Width > vlocvalWidth)
									vlocvalWidth = vlocFt.Width;
								if (!vlocblnBordePrincipal)
									vlocFt.TextAlignment = TextAlignment.Right;
								else
									vlocFt.TextAlignment = TextAlignment.Left;
							} else
							{
								vlocblnDibujar = false;
							}
						} else if (Math.Abs(mioEjePref.ivvalAnguloFontRespectoAHorizontal) == 90)
						{
							if (vlocValY + vlocFt.Width / 2 < vlocvalDt - 10)
							{
								vlocblnDibujar = true;
								if (mioEjePref.ivvalAnguloFontRespectoAHorizontal == 90)
                                    vlocPt = new Point(vlocPosAdicional - mioEjeStyle.ivvalFontSizeLabel, vlocValY);
								else
									vlocPt = new Point(vlocPosAdicional, vlocValY);
								vlocvalDt = vlocValY - vlocFt.Width / 2;
								if (vlocFt.Height > vlocvalWidth)
									vlocvalWidth = vlocFt.Height;
								vlocFt.TextAlignment = TextAlignment.Center;
							} else
							{
								vlocblnDibujar = false;
							}
						} else 
						{
							if (vlocValY + vlocFt.Height / 2 < vlocvalDt - 15)
							{
								vlocblnDibujar = true;
								vlocPt = new Point(vlocPosAdicional - Math.Sin(mioEjePref.ivvalAnguloFontRespectoAHorizontal * Math.PI / 180) * vlocFt.Height, vlocValY - vlocFt.Height / 2);
								vlocvalDt = vlocValY - vlocFt.Height / 2;
								if (vlocFt.Width > vlocvalWidth)
									vlocvalWidth = vlocFt.Width;
				
								if (!vlocblnBordePrincipal)
									vlocFt.TextAlignment = TextAlignment.Right;
								else
									vlocFt.TextAlignment = TextAlignment.Left;

							} else
							{
								vlocblnDibujar = false;
							}
						}
					}	else
					{
						// Horizontal axes. At angle 0 labels are centred on their tick with 10
						// pixels of clearance; at 90 degrees they need 1, and other angles need
						// 15. Example at angle 0: a label 40 wide at pixel 100 moves vlocvalDt to
						// 120. The next tick at 125, same width, starts at 105, which is not past
						// 130, so it is skipped.
						if (mioEjePref.ivvalAnguloFontRespectoAHorizontal == 0)
						{
							if (vlocValY - vlocFt.Width / 2 > vlocvalDt + 10)
							{
								vlocblnDibujar = true;
								vlocPt = new Point(vlocValY, vlocPosAdicional);
								vlocvalDt = vlocValY + vlocFt.Width / 2;
								if (vlocFt.Height > vlocvalWidth)
									vlocvalWidth = vlocFt.Height;
				
								vlocFt.TextAlignment = TextAlignment.Center;
							} else
							{
								vlocblnDibujar = false;
							}
						} else if (mioEjePref.ivvalAnguloFontRespectoAHorizontal == 90)
						{
							if (vlocValY - vlocFt.Height / 2 > vlocvalDt + 1)
							{
								vlocblnDibujar = true;
								vlocPt = new Point(vlocValY - vlocFt.Height / 2, vlocPosAdicional);
								vlocvalDt = vlocValY + vlocFt.Height / 2;
								if (vlocFt.Width > vlocvalWidth)
									vlocvalWidth = vlocFt.Width;
								if (vlocblnBordePrincipal)
									vlocFt.TextAlignment = TextAlignment.Right;
								else
									vlocFt.TextAlignment = TextAlignment.Left;
							} else
							{
								vlocblnDibujar = false;
							}
						} else 
						{
							if (vlocValY - vlocFt.Height / 2 > vlocvalDt + 15)
							{
								vlocblnDibujar = true;
								vlocvalD = Math.PI * Math.Abs(mioEjePref.ivvalAnguloFontRespectoAHorizontal) / 180.0;

								if (mioEjePref.ivvalAnguloFontRespectoAHorizontal > 0)
									vlocPt = new Point(vlocValY - vlocFt.Height / 2, vlocPosAdicional);
								else
									vlocPt = new Point(vlocValY + vlocFt.Height / 2 * Math.Cos(vlocvalD - Math.PI/2), vlocPosAdicional);
								vlocvalDt = vlocValY + vlocFt.Height / 2;
							
								// Extent of the rotated label across the axis: a 40 × 14 text at
								// 45 degrees gives 40·0.707 + 14·0.707 ≈ 38.2.
								double vlocvalAnc = vlocFt.Width * Math.Sin(vlocvalD) + vlocFt.Height * Math.Cos(vlocvalD);
								if (vlocvalAnc > vlocvalWidth)
									vlocvalWidth = vlocvalAnc;
				
								if (mioEjePref.ivvalAnguloFontRespectoAHorizontal > 0)
								{
									if (vlocblnBordePrincipal)
										vlocFt.TextAlignment = TextAlignment.Right;
									else
										vlocFt.TextAlignment = TextAlignment.Left;
								} else
								{
									if (vlocblnBordePrincipal)
										vlocFt.TextAlignment = TextAlignment.Left;
									else
										vlocFt.TextAlignment = TextAlignment.Right;
								}
							} else
							{
								vlocblnDibujar = false;
							}
						}
					} //else

					if (vlocblnDibujar)
					{
						vlocDrText = new DrText(vlocFt, vlocPt, 
							mioEjeStyle.ioTypeFace, mioEjeStyle.ivvalFontSizeLabel,
							mioEjeStyle.ioBrush, mioEjePref.ivvalAnguloFontRespectoAHorizontal);
						if (vivblnVisible)
							mcoDrShapes.Add(vlocDrText);
					}

				} //if vlocStr != locTxt
                }

				// A unit aligned Left or Right goes at the line start or end. On horizontal axes
				// it sits on the current band edge and extends outward past that end. On vertical
				// axes it is set 5 or 2 pixels beside the band and raised by the transform font
				// size.
				if (mioTxtUnid != null && 
					!(mioEjeContinuoPref.ieAlignUnid == HorizontalAlignment.Center))
				{
					TextAlignment vlocTextAlignment = TextAlignment.Left;
					vlocvalAnguloRespectoAHorizontal = 0;
					if (mioEjeContinuoPref.ieAlignUnid == HorizontalAlignment.Right)
					{
						if (vlocblnInverso)
						{	
							if (vlocEjeOrientacion == eEjeOrientacion.VerticalDerecho)
							{
								vlocPt = new Point(vlocvalBordePrincipal + 5, mivvalPxFinLineaEje - mioEjeContinuoStyle.ivvalFontSizeTrf);
								vlocTextAlignment = TextAlignment.Left;
							} else
							{
								vlocTextAlignment = TextAlignment.Right;
								vlocPt = new Point(vlocvalBordePrincipal - 2 , mivvalPxFinLineaEje - mioEjeContinuoStyle.ivvalFontSizeTrf);
							}
						} else
						{
							vlocPt = new Point(mivvalPxFinLineaEje, vlocvalBordePrincipal);
							vlocTextAlignment = TextAlignment.Left;
						}
					} else
					{
						if (vlocblnInverso)
						{	
							if (vlocEjeOrientacion == eEjeOrientacion.VerticalDerecho)
							{
								vlocPt = new Point(vlocvalBordePrincipal + 5, mivvalPxInicioLineaEje - mioEjeContinuoStyle.ivvalFontSizeTrf);
								vlocTextAlignment = TextAlignment.Left;
							} else
							{
								vlocTextAlignment = TextAlignment.Right;
								vlocPt = new Point(vlocvalBordePrincipal - 2 , mivvalPxInicioLineaEje - mioEjeContinuoStyle.ivvalFontSizeTrf);
							}
						} else
						{
							vlocPt = new Point(mivvalPxInicioLineaEje, vlocvalBordePrincipal);
							vlocTextAlignment = TextAlignment.Right;
						}
					}
					vlocDrText = new DrText(mioEjeContinuoPref.ivcodUnid, vlocPt, 
						mioEjeStyle.ioTypeFace, mioEjeStyle.ivvalFontSizeLabel,
						mioEjeStyle.ioBrush, vlocTextAlignment, vlocvalAnguloRespectoAHorizontal);
					if (vivblnVisible)
						mcoDrShapes.Add(vlocDrText);
				} //if mioTxtUnid != null

				// A title aligned Left or Right is placed like the unit above, but drawn from the
				// FormattedText measured in Medir, so it keeps the alignment chosen there.
				if (mioTxtTitulo != null && 
					!(mioEjePref.ieAlignTitulo == HorizontalAlignment.Center))
				{
					TextAlignment vlocTextAlignment = TextAlignment.Left;
					vlocvalAnguloRespectoAHorizontal = 0;
					if (mioEjePref.ieAlignTitulo == HorizontalAlignment.Right)
					{
						if (vlocblnInverso)
						{	
							if (vlocEjeOrientacion == eEjeOrientacion.VerticalDerecho)
							{
								vlocPt = new Point(vlocvalBordePrincipal + 5, mivvalPxFinLineaEje - mioEjeContinuoStyle.ivvalFontSizeTrf);
								vlocTextAlignment = TextAlignment.Left;
							} else
							{
								vlocTextAlignment = TextAlignment.Right;
								vlocPt = new Point(vlocvalBordePrincipal - 2 , mivvalPxFinLineaEje - mioEjeContinuoStyle.ivvalFontSizeTrf);	
							}
						} else
						{
							vlocPt = new Point(mivvalPxFinLineaEje, vlocvalBordePrincipal);
							vlocTextAlignment = TextAlignment.Left;
						}
					} else
					{
						if (vlocblnInverso)
						{	
							if (vlocEjeOrientacion == eEjeOrientacion.VerticalDerecho)
							{
								vlocPt = new Point(vlocvalBordePrincipal + 5, mivvalPxInicioLineaEje - mioEjeContinuoStyle.ivvalFontSizeTrf);
								vlocTextAlignment = TextAlignment.Left;
							} else
							{
								vlocTextAlignment = TextAlignment.Right;
								vlocPt = new Point(vlocvalBordePrincipal - 2 , mivvalPxInicioLineaEje - mioEjeContinuoStyle.ivvalFontSizeTrf);	
							}
						} else
						{
							vlocPt = new Point(mivvalPxInicioLineaEje, vlocvalBordePrincipal);
							vlocTextAlignment = TextAlignment.Right;

						}
					}
					vlocDrText = new DrText(mioTxtTitulo, vlocPt, 
						mioEjeStyle.ioTypeFace, mioEjeStyle.ivvalFontSizeLabel,
						mioEjeStyle.ioBrush,  vlocvalAnguloRespectoAHorizontal);
					if (vivblnVisible)
						mcoDrShapes.Add(vlocDrText);
				} //if mioTxtTitulo != null


				// Move past the value labels by their widest extent plus 3.
				if (vlocblnBordePrincipal) 
					vlocvalBordePrincipal += vlocvalWidth + 3;
				else
					vlocvalBordePrincipal -= vlocvalWidth + 3;
            }
			
            if (vlocblnBordePrincipal) 
                vlocvalBordePrincipal += 2;
            else
                vlocvalBordePrincipal -=  2;

            // Centre of the line along the axis, where the centred title and unit are anchored.
            vlocvalD = (mivvalPxInicioLineaEje + mivvalPxFinLineaEje)/2;

            vlocPt = new Point(vlocvalD, vlocvalBordePrincipal );

			// Centred title. On a top axis it moves outward by the title font size, and also by
			// the label font size when a centred unit shares the band. On a left axis the same
			// shifts apply, with the text turned 90 degrees. On a right axis it is turned 90
			// degrees at the band edge; on a bottom axis it sits at the band edge.
			if (mioTxtTitulo != null && 
				(mioEjePref.ieAlignTitulo == HorizontalAlignment.Center))
            {
                if (!vlocblnBordePrincipal)
                {
                    if (vlocblnInverso)
                    {
                        if (vlocEjeOrientacion == eEjeOrientacion.VerticalIzquierdo)
                        {
                            vlocvalAnguloRespectoAHorizontal = 90;
                            if (mioTxtUnid != null && mioEjeContinuoPref.ieAlignUnid == HorizontalAlignment.Center)
                            {
                                vlocPt = new Point(vlocvalBordePrincipal - mioEjeStyle.ivvalFontSizeTitulo - mioEjeStyle.ivvalFontSizeLabel, vlocvalD);
                            }
                            else
                            {
                                vlocPt = new Point(vlocvalBordePrincipal - mioEjeStyle.ivvalFontSizeTitulo, vlocvalD);
                            }
                        }
                        else
                        {
                            vlocPt = new Point(vlocvalD, vlocvalBordePrincipal);
                            vlocvalAnguloRespectoAHorizontal = -90;
                        }
                    }
                    else
                    {
                        if (mioTxtUnid != null && mioEjeContinuoPref.ieAlignUnid == HorizontalAlignment.Center)
                        {
                            vlocPt = new Point(vlocvalD, vlocvalBordePrincipal - mioEjeStyle.ivvalFontSizeTitulo- mioEjeStyle.ivvalFontSizeLabel);
                        }
                        else
                        {
                            vlocPt = new Point(vlocvalD, vlocvalBordePrincipal - mioEjeStyle.ivvalFontSizeTitulo);
                        }
                    }
                    
                }else
                {
                    if (vlocblnInverso)
                    {
                        vlocPt = new Point(vlocvalBordePrincipal, vlocvalD);
                        vlocvalAnguloRespectoAHorizontal = 90;
                    }
                    else
					vlocPt = new Point(vlocvalD, vlocvalBordePrincipal + 0);
                }
				vlocDrText = new DrText(mioTxtTitulo, vlocPt, 
					mioEjeStyle.ioTypeFace, mioEjeStyle.ivvalFontSizeTitulo,
					mioEjeStyle.ioBrush,  vlocvalAnguloRespectoAHorizontal);

				if (vivblnVisible)
					mcoDrShapes.Add(vlocDrText);
			}

            // Step past the title band by the title font size.
            if (vlocblnBordePrincipal) 
                vlocvalBordePrincipal += mioEjeStyle.ivvalFontSizeTitulo;
            else
                vlocvalBordePrincipal -= mioEjeStyle.ivvalFontSizeTitulo;

			// Centred unit. On top and left axes it sits one label font size further out; when a
			// centred title is present, the title step just taken is added back. On bottom and
			// right axes it sits at the band edge, turned 90 degrees on the right axis.
			if (mioTxtUnid != null && mioEjeContinuoPref.ieAlignUnid == HorizontalAlignment.Center)
			{
				if (!vlocblnBordePrincipal)
                {
					if (vlocblnInverso)
                    {
                        if (vlocEjeOrientacion == eEjeOrientacion.VerticalIzquierdo)
                        {
                            if (mioTxtTitulo!=null && mioEjePref.ieAlignTitulo == HorizontalAlignment.Center)
                            {
                                vlocPt = new Point(vlocvalBordePrincipal - mioEjeStyle.ivvalFontSizeLabel + mioEjeStyle.ivvalFontSizeTitulo, vlocvalD);
                            }else
                            {
                                vlocPt = new Point(vlocvalBordePrincipal - mioEjeStyle.ivvalFontSizeLabel, vlocvalD);
                            }
                            vlocvalAnguloRespectoAHorizontal = 90;
                        }
                        else
                        {
                            vlocPt = new Point(vlocvalD, vlocvalBordePrincipal);
                            vlocvalAnguloRespectoAHorizontal = -90;
                        }

					}
					else
                    {
						if (mioTxtTitulo!=null && mioEjePref.ieAlignTitulo == HorizontalAlignment.Center)
						{
							vlocPt = new Point(vlocvalD, vlocvalBordePrincipal - mioEjeStyle.ivvalFontSizeLabel + mioEjeStyle.ivvalFontSizeTitulo);
						 }else
						{
							vlocPt = new Point(vlocvalD, vlocvalBordePrincipal - mioEjeStyle.ivvalFontSizeLabel);
						}
					}
                }
                else
                {
					if (vlocblnInverso)
						vlocPt = new Point(vlocvalBordePrincipal, vlocvalD);
					else
						vlocPt = new Point(vlocvalD,  vlocvalBordePrincipal);

                }
				vlocDrText = new DrText(mioTxtUnid, vlocPt, 
					mioEjeStyle.ioTypeFace, mioEjeStyle.ivvalFontSizeLabel,
					mioEjeStyle.ioBrush, vlocvalAnguloRespectoAHorizontal);

				if (vivblnVisible)
					mcoDrShapes.Add(vlocDrText);
			
			}

            // Publish the kept tick pixels for grid lines. When neither the line nor ticks are
            // enabled, the loop above never ran and the array is empty.
            mavvalPxGridLines = vlocValsPxGridLines.ToArray();
        
        }

		/// <summary>
		/// The properties from here on forward to the style and pref objects held by this axis and
		/// raise PropertyChanged with their own name. They do not re-measure or redraw, so Medir
		/// and Arrange must run again for a change to show.
		/// </summary>
		public Color ioClr
		{
			get { return mioEjeStyle.ioClr; }
			set { mioEjeStyle.ioClr = value; OnPropertyChanged("ioClr"); }
		}

		public string ivstrFontFamily
		{
			get { return mioEjeStyle.ivstrFontFamily; }
			set { mioEjeStyle.ivstrFontFamily = value; OnPropertyChanged("ivstrFontFamily"); }
		}

		/// <summary>
		/// Font sizes below 1 are ignored without any event, and the previous size stays; the same
		/// rule holds for the title and transform font sizes.
		/// </summary>
		public double ivvalFontSizeLabel
		{
			get { return mioEjeStyle.ivvalFontSizeLabel; }
			set
			{
				if (value < 1)
					return;
				mioEjeStyle.ivvalFontSizeLabel = value;
				OnPropertyChanged("ivvalFontSizeLabel");
			}
		}

		public double ivvalFontSizeTitulo
		{
			get { return mioEjeStyle.ivvalFontSizeTitulo; }
			set
			{
				if (value < 1)
					return;
				mioEjeStyle.ivvalFontSizeTitulo = value;
				OnPropertyChanged("ivvalFontSizeTitulo");
			}
		}

		/// <summary>
		/// Hands the colour schema to the base style; no PropertyChanged is raised.
		/// </summary>
		public void AsignarSchema(ColorSchema vioColorSchema)
		{
			mioEjeStyle.AsignarSchema(vioColorSchema);
		}

		public string ivcodSchema
		{
			get{ return mioEjeStyle.ivcodSchema; }
		}

		public Pen ioPenGridLines
		{
			get{ return mioEjeStyle.ioPenGridLines; }
		}

		public Pen ioPenLines
		{
			get{ return mioEjeStyle.ioPenLines; }
		}

		/// <summary>
		/// Grid line pixels from the last Arrange; null before the first Arrange.
		/// </summary>
		public double[] avvalPxGridLines
		{
			get{ return mavvalPxGridLines; }
		}

		/// <summary>
		/// Settable, but the next Arrange recomputes both ends from its rectangle and frontiers.
		/// </summary>
		public double ivvalPxInicioLineaEje
		{
			get { return mivvalPxInicioLineaEje; }
			set { mivvalPxInicioLineaEje = value; }
		}

		public double ivvalPxFinLineaEje
		{
			get { return mivvalPxFinLineaEje; }
			set { mivvalPxFinLineaEje = value; }
		}
		


		/// <summary>
		/// Changing the side also resets the label angle, to 90 for horizontal axes and 0 for
		/// vertical ones. A custom angle must therefore be set after the orientation.
		/// </summary>
		public eEjeOrientacion ieEjeOrientacion
		{
			get { return mioEjePref.ieEjeOrientacion; }
			set
			{ 
				mioEjePref.ieEjeOrientacion = value;
				switch(value)
				{
					case eEjeOrientacion.HorizontalInferior:
					case eEjeOrientacion.HorizontalSuperior:
						mioEjePref.ivvalAnguloFontRespectoAHorizontal = 90;
						break;
					case eEjeOrientacion.VerticalDerecho:
					case eEjeOrientacion.VerticalIzquierdo:
						mioEjePref.ivvalAnguloFontRespectoAHorizontal = 0;
						break;

				}

				OnPropertyChanged("ieEjeOrientacion");
			}
		}
		
		public bool ivblnVerLinea
		{
			get { return mioEjePref.ivblnVerLinea; }
			set { mioEjePref.ivblnVerLinea = value; OnPropertyChanged("ivblnVerLinea"); }
		}
		
		public bool ivblnVerFlechaFinDeLinea
		{
			get { return mioEjePref.ivblnVerFlechaFinDeLinea; }
			set { mioEjePref.ivblnVerFlechaFinDeLinea = value; OnPropertyChanged("ivblnVerFlechaFinDeLinea"); }
		}
		
		public bool ivblnVerTicks
		{
			get { return mioEjePref.ivblnVerTicks; }
			set { mioEjePref.ivblnVerTicks = value; OnPropertyChanged("ivblnVerTicks"); }
		}
		
		public bool ivblnGridLineas
		{
			get { return mioEjePref.ivblnGridLineas; }
			set { mioEjePref.ivblnGridLineas = value; OnPropertyChanged("ivblnGridLineas"); }
		}
		
		public double ivvalAnguloFontRespectoAHorizontal
		{
			get { return mioEjePref.ivvalAnguloFontRespectoAHorizontal; }
			set { mioEjePref.ivvalAnguloFontRespectoAHorizontal = value; OnPropertyChanged("ivvalAnguloFontRespectoAHorizontal"); }
		}

		public HorizontalAlignment ieAlignTitulo
		{
			get { return mioEjePref.ieAlignTitulo; }
			set { mioEjePref.ieAlignTitulo = value; OnPropertyChanged("ieAlignTitulo"); }
		}

		public string ivstrTitulo
		{
			get { return mioEjePref.ivstrTitulo; }
			set { mioEjePref.ivstrTitulo = value; OnPropertyChanged("ivstrTitulo"); }
		}
		public HorizontalAlignment ieAlignUnid
		{
			get { return mioEjeContinuoPref.ieAlignUnid; }
			set { mioEjeContinuoPref.ieAlignUnid = value; OnPropertyChanged("ieAlignUnid"); }
		}
		
		public bool ivblnVerLineaTrf
		{
			get { return mioEjeContinuoPref.ivblnVerLineaTrf; }
			set { mioEjeContinuoPref.ivblnVerLineaTrf = value; OnPropertyChanged("ivblnVerLineaTrf"); }
		}
		
		/// <summary>
		/// On percent axes Medir replaces this with "%", so a unit set here does not survive the
		/// next measure there.
		/// </summary>
		public string ivcodUnid
		{
			get { return mioEjeContinuoPref.ivcodUnid; }
			set { mioEjeContinuoPref.ivcodUnid = value; OnPropertyChanged("ivcodUnid"); }
		}

		public eTipoDatoTick ieTipoDatoTick
		{
			get { return mioEjeContinuoPref.ieTipoDatoTick; }
			set { mioEjeContinuoPref.ieTipoDatoTick = value; OnPropertyChanged("ieTipoDatoTick"); }
		}
		
		public bool ivblnMostrarExtremoInferiorExacto
		{
			get { return mioEjeContinuoPref.ivblnMostrarExtremoInferiorExacto; }
			set { mioEjeContinuoPref.ivblnMostrarExtremoInferiorExacto = value; OnPropertyChanged("ivblnMostrarExtremoInferiorExacto"); }
		}
		
		public bool ivblnMostrarExtremoSuperiorExacto
		{
			get { return mioEjeContinuoPref.ivblnMostrarExtremoSuperiorExacto; }
			set { mioEjeContinuoPref.ivblnMostrarExtremoSuperiorExacto = value; OnPropertyChanged("ivblnMostrarExtremoSuperiorExacto"); }
		}
		
		/// <summary>
		/// Percent axes set this to true during Medir, overriding a value set here.
		/// </summary>
		public bool ivblnMostrarUnidadAlLadoDelValor
		{
			get { return mioEjeContinuoPref.ivblnMostrarUnidadAlLadoDelValor; }
			set { mioEjeContinuoPref.ivblnMostrarUnidadAlLadoDelValor = value; OnPropertyChanged("ivblnMostrarUnidadAlLadoDelValor"); }
		}
        
		/// <summary>
		/// The manual scale settings are read only by CrearShape; Medir still sizes labels from the
		/// data range.
		/// </summary>
		public bool ivblnEscalaManual
		{
			get { return mioEjeContinuoPref.ivblnEscalaManual; }
			set { mioEjeContinuoPref.ivblnEscalaManual = value; OnPropertyChanged("ivblnEscalaManual"); }
		}

		public double ivvalEscalaManualIni
		{
			get { return mioEjeContinuoPref.ivvalEscalaManualIni; }
			set { mioEjeContinuoPref.ivvalEscalaManualIni = value; OnPropertyChanged("ivvalEscalaManualIni"); }
		}
        
		public double ivvalEscalaManualFin
		{
			get { return mioEjeContinuoPref.ivvalEscalaManualFin; }
			set { mioEjeContinuoPref.ivvalEscalaManualFin = value; OnPropertyChanged("ivvalEscalaManualFin"); }
		}
        
		public double ivvalEscalaManualPaso
		{
			get { return mioEjeContinuoPref.ivvalEscalaManualPaso; }
			set { mioEjeContinuoPref.ivvalEscalaManualPaso = value; OnPropertyChanged("ivvalEscalaManualPaso"); }
		}
        
		/// <summary>
		/// Delegates the check of the manual start, end and step to the continuous pref; the
		/// message comes back through rivstrMsg.
		/// </summary>
		public bool VerificarEscalaManual(out string rivstrMsg)
		{
			return mioEjeContinuoPref.VerificarEscalaManual(out rivstrMsg); 
		}

		public double ivvalFontSizeTrf
		{
			get { return mioEjeContinuoStyle.ivvalFontSizeTrf; }
			set
			{
				if (value < 1)
					return;
				mioEjeContinuoStyle.ivvalFontSizeTrf = value;
				OnPropertyChanged("ivvalFontSizeTrf");
			}
		}


		#region INotifyPropertyChanged
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises the event only when a handler is attached, so a null delegate is never invoked.
		/// </summary>
		private void OnPropertyChanged(string propertyName)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion

		#region Me aseguro que export y preview representen el estado del control
		public CyladorChartConfig ioCyladorChartConfig
		{
			// Packs the state into a config: the continuous pref and style at the top, and the
			// base pref and style in a child under the key "Eje". A new wrapper is built on each
			// read, but it holds the same object references, so changes made through it reach this
			// axis.
			get { 
				CyladorChartConfig vlocEje = new CyladorChartConfig(); 
				vlocEje.ioPref = mioEjeContinuoPref;
				vlocEje.ioStyle = mioEjeContinuoStyle;
				CyladorChartConfig dc = new CyladorChartConfig();
	    	           dc.ioStyle = mioEjeStyle;
	    	           dc.ioPref = mioEjePref;
				vlocEje.coCyladorChartConfigs.Add("Eje", dc);
				return vlocEje;
			}
			// The setter expects the layout the getter produces. A pref or style of another type
			// becomes null through the as casts, and the assigned objects are the ones Medir and
			// CrearShape read next.
			set { 
				mioEjeContinuoPref = value.ioPref as EjeContinuoPref;
				mioEjeContinuoStyle = value.ioStyle as EjeContinuoStyle;
				mioEjePref = value.coCyladorChartConfigs["Eje"].ioPref as EjePref;
				mioEjeStyle = value.coCyladorChartConfigs["Eje"].ioStyle as EjeStyle;
		
			}
		}
		#endregion
    }
}
