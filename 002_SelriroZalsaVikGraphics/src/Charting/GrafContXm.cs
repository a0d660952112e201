using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Selriro.MileVex.UiBrDc.Stat;
using Selriro.MileVex.UiBrDc.Stat.UniV;
using Selriro.ZalsaVik.Graphics.Shapes;
using Selriro.MileVex.UiBrDc.Stat.Spc;
using System.ComponentModel;
using Selriro.MileVex.UiBrDc.Math;

namespace Selriro.ZalsaVik.Graphics.Charting
{
	/// <summary>
	/// The preference and style interface members forward to mioGrafContXmPref and
	/// mioGrafContXmStyle and raise PropertyChanged after each change. Only ivblnMostrarEspe and
	/// ivblnMostrarLabelsEspe also invalidate layout.
	/// </summary>
	public class GrafContXm : GrafCont, IGrafContXmPref, IGrafContXmStyle, INotifyPropertyChanged, ICyladorChart
	{
		/// <summary>
		/// Public entry point that derives vivblnDibujarLineaEjeX from vioEjeX != null. A chart
		/// given a shared X axis draws its own bottom axis line, and a chart that builds its own
		/// axis does not.
		/// </summary>
		public GrafContXm (GrafContDataDSDimN vioDSDim
						 , GrafContDataGrup[] vaoGrafContDataGrups
						 , EjeDiscreto vioEjeX
						 , IGrafContCalculadorDeDispersion vioGrafContCalculadorDeDispersion) : this (vioDSDim, vaoGrafContDataGrups, vioEjeX, vioGrafContCalculadorDeDispersion, (vioEjeX != null))
		{

		}
		/// <summary>
		/// Chart-specific preferences: which run rules DetectarFdC evaluates, the manual limits,
		/// and whether specification limits are drawn.
		/// </summary>
		private GrafContXmPref mioGrafContXmPref = null;
		private GrafContXmStyle mioGrafContXmStyle = null;
		/// <summary>
		/// Phase-I center line per data group, filled by ReCalcular. Null means it has not been
		/// computed yet. Medir recomputes on null, and that is why the ivblnMostrarLabelsEspe
		/// setter clears it.
		/// </summary>
		private Dictionary<GrafContDataGrup, double> mcvvalXmms = null;
		/// <summary>
		/// Mean of the subgroup means counted by ReCalcular. It is reset to null on every
		/// ReCalcular and stays null when no subgroup was counted, or in phase II without Xm or a
		/// positive Sigma.
		/// </summary>
		private double? mivvalXmmGeneral = null;
		private GrafContDataDSDimN mioDSDim = null;
		/// <summary>
		/// Optional external source of sigma, subgroup size and the per-group switch. When it is
		/// null, ReCalcular estimates mivvalDesvioStdCP itself.
		/// </summary>
		private IGrafContCalculadorDeDispersion mioGrafContCalculadorDeDispersion = null;
		private double mivvalDesvioStdCP = 0.0;
		/// <summary>
		/// Common subgroup size. 0 means sizes differ, so limits are recomputed per subgroup. 1
		/// switches the Y title to StatResources.Valores and the chart type name to XInd.
		/// </summary>
		private int mivnumObsPorSG = 0;
		/// <summary>
		/// Run-rule findings per subgroup, rebuilt by DetectarFdC on every ReCalcular. AddShape
		/// reads it without a null check to style points, so ReCalcular must have run before any
		/// drawing.
		/// </summary>
		private Dictionary<SG, List<eTipoFdC>> mcoSGFdCs = null;
		/// <summary>
		/// When true, AddShape appends a line along the bottom of the plot rectangle after all
		/// limits and series lines.
		/// </summary>
		private bool mivblnDibujarLineaEjeX = false;
		public GrafContXm (GrafContDataDSDimN vioDSDim
						 , GrafContDataGrup[] vaoGrafContDataGrups
						 , EjeDiscreto vioEjeX
						 , IGrafContCalculadorDeDispersion vioGrafContCalculadorDeDispersion
						 , bool vivblnDibujarLineaEjeX)
		{
			// The base and chart-specific preference and style objects are created first, because
			// the calculator check below writes into mioGrafContPref.
			mioGrafContPref = new GrafContPref (true);

			mioGrafContStyle = new GrafContStyle (true);

			mioGrafContXmPref = new GrafContXmPref (true);

			mioGrafContXmStyle = new GrafContXmStyle (true);

			mioGrafContCalculadorDeDispersion = vioGrafContCalculadorDeDispersion;

			// When a calculator is supplied, its per-group parameter switch, read through its
			// GrafCont side, is copied into the preferences. Limits are then computed per data
			// group as the calculator's are.
			if (mioGrafContCalculadorDeDispersion != null)
			{
				if ((mioGrafContCalculadorDeDispersion as GrafCont).ivblnParamPorDataGrup)
				{
					mioGrafContPref.ivblnParamPorDataGrup = true;
				}
			}

			mivblnDibujarLineaEjeX = vivblnDibujarLineaEjeX;

			mioDSDim = vioDSDim;
			// Without a shared axis the chart builds its X axis from the groups, turns off its
			// grid lines, marks it shown and adds it as a visual child. A supplied axis is used
			// for tick positions only and is not drawn by this chart.
			if (vioEjeX is null)
			{
				mioEjeX = new EjeDiscreto (vaoGrafContDataGrups);
				mioEjeX.ivblnGridLineas = false;

				mioGrafContPref.ivblnMostrarEjeX = true;
				AddVisualChild (mioEjeX);
			}
			else
			{
				mioEjeX = vioEjeX;
				mioGrafContPref.ivblnMostrarEjeX = false;
			}

			// The Y axis always belongs to this chart and takes its unit from the dimension. The
			// title set below is overwritten by ReCalcular, depending on subgroup size.
			mioEjeY = new EjeContinuo (null, null);
			mioEjeY.ivcodUnid = mioDSDim.ivcodUnid;

			mioGrafContPref.ivblnMostrarEjeY = true;
			mioEjeY.ivstrTitulo = FenteTro.GrafCont_Promedios;
			// Proportion dimensions get percent ticks, matching AddShape and ReCalcularSet, which
			// divide proportion specification limits by 100 so that they share the 0..1 scale of
			// the data.
			if (((IDSDimN)mioDSDim).ieFormatoDatoDSDimN == eFormatoDatoDSDimN.ProporcionP)
				mioEjeY.ieTipoDatoTick = eTipoDatoTick.Porciento;
			else
				(mioEjeY as IEjeContinuoPref).ieTipoDatoTick = eTipoDatoTick.PuntoFlotante;
			(mioEjeY as IEjePref).ieEjeOrientacion = eEjeOrientacion.VerticalIzquierdo;
			mioEjeY.ivblnGridLineas = false;
			AddVisualChild (mioEjeY);

			// The phase comes from the dimension. AsignarLimitesManual later forces it off.
			ivblnFaseI = vioDSDim.ivblnFI;
		}
		/// <summary>
		/// Passes a null axis, so the chart builds and shows its own X axis. Through the
		/// four-argument constructor it never draws the bottom axis line.
		/// </summary>
		internal GrafContXm (GrafContDataDSDimN vioDSDim
						 , GrafContDataGrup[] vaoGrafContDataGrups
						 , IGrafContCalculadorDeDispersion vioGrafContCalculadorDeDispersion) : this (vioDSDim, vaoGrafContDataGrups, null, vioGrafContCalculadorDeDispersion)
		{

		}
		/// <summary>
		/// Runs ReCalcular on first use, or after mcvvalXmms was cleared, so the Y range and
		/// run-rule flags exist before base measuring and before AddShape reads them.
		/// </summary>
		public override void Medir (ref double rivvalPxALaDerecha, ref double rivvalPxALaIzquierda)
		{
			if (mcvvalXmms is null) ReCalcular ();

			// When specification limits will be drawn and the dimension has them, a right margin
			// below 20 px is raised to 20. A caller value of 35 passes through unchanged.
			if (mioGrafContXmPref.ivblnMostrarEspe && mioDSDim.coEspeCVs != null)
			{
				if (rivvalPxALaDerecha < 20) rivvalPxALaDerecha = 20;
			}

			base.Medir (ref rivvalPxALaDerecha, ref rivvalPxALaIzquierda);
		}
		/// <summary>
		/// AddShape runs after base.Arrange and reads the Y scale (ivvalEscA, ivvalEscB) and the
		/// tick pixel positions as they stand at that point, so this order must be kept.
		/// </summary>
		public override void Arrange (Rect vioRect
		                              , double vivvalEspacioEjeYIzquierda
		                              , double vivvalEspacioEjeYDerecha
		                              , double vivvalEspacioEjeXInferior
		                              , double vivvalEspacioEjeXSuperior)
		{
			
			base.Arrange (vioRect
			              , vivvalEspacioEjeYIzquierda
			              , vivvalEspacioEjeYDerecha
			              , vivvalEspacioEjeXInferior
			              , vivvalEspacioEjeXSuperior);

			AddShape (vioRect
			          , vivvalEspacioEjeYIzquierda
			          , vivvalEspacioEjeYDerecha
			          , vivvalEspacioEjeXInferior
			          , vivvalEspacioEjeXSuperior);
			          
		}
		/// <summary>
		/// Appends every shape for one layout pass in a fixed order. First come the center and
		/// control limits, then the specification limits and the series line per subgroup, then the
		/// optional bottom line. Points follow, and text boxes come last. It returns with nothing
		/// added when the X axis reports no visible groups.
		/// </summary>
		private void AddShape (Rect vioRect
		                      , double vivvalEspacioEjeYIzquierda
		                      , double vivvalEspacioEjeYDerecha
		                      , double vivvalEspacioEjeXInferior
		                      , double vivvalEspacioEjeXSuperior)
		{
			DrLine l_DrLine;
			double Xm;
			// Values map to pixels as y0 + m * value. For example, with y0 = 400 and m = -20, a
			// mean of 10 is drawn at y = 200.
			double y0 = mioEjeY.ivvalEscA;
			double m = mioEjeY.ivvalEscB;
			double yLabel = 0;
			string strLabel = null;


			EjeDiscretoDataGrupVisible[] l_aoDataGrupVisibles;

			l_aoDataGrupVisibles = mioEjeX.aoDataGrupVisibles;

			if (l_aoDataGrupVisibles == null)
			{
				return;
			}

			eFormatoDatoDSDimN l_eFormatoDatoDSDim;
			l_eFormatoDatoDSDim = ((IDSDimN)mioDSDim).ieFormatoDatoDSDimN;

			// Label rectangles and text shapes collected across the whole pass. Every
			// GraficarCuadroTexto call gets the same two collections, and the texts are appended
			// to mcoDrShapes only at the end.
			List<Rect> lista_labelRects;
			double xLabel;
			List<CyladorShape> listDrShape_Texts;

			lista_labelRects = new List<Rect> ();
			listDrShape_Texts = new List<CyladorShape> ();

			#region Limites Control
			// State carried from one segment to the next: the previous segment end, the previous
			// center value and the previous limit values, used to draw joining connectors. blnShow
			// records whether anything has been drawn yet in the current region.
			double X0 = 0;
			double X1 = 0;
			double X0Anterior = 0;
			double LS, LI;

			bool blnShow = false;
			double LCanterior = 0;
			double LSCanteriorPx = 0;
			double LIanteriorPx = 0;

			Pen l_penLinCont;
			Pen l_penLinMedia;

			if (mioGrafContPref.ivblnFaseI)
			{
				l_penLinCont = mioGrafContStyle.ioPenLineasControlFaseI;
				l_penLinMedia = mioGrafContStyle.ioPenLineaMediaFaseI;
			}
			else
			{
				l_penLinCont = mioGrafContStyle.ioPenLineasControlFaseII;
				l_penLinMedia = mioGrafContStyle.ioPenLineaMediaFaseII;
			}

			// Manual limits replace every computed line. The center, upper and lower lines are
			// drawn horizontally across the full plot width, each with an optional label.
			if (mioGrafContXmPref.ivblnLimitesManual)
			{
				// The plot starts to the right of whichever Y axis space is wider: the one passed
				// in, or the transversal one.
				X0 = vioRect.Left + Math.Max (vivvalEspacioEjeYIzquierda, mivvalPxEspacioEjeYTransversal);
				X1 = vioRect.Right - vivvalEspacioEjeYDerecha;

				//Linea Promedio Manual
				l_DrLine = new DrLine (new Point (X0, y0 + m * mioGrafContXmPref.ivvalLCManual), new Point (X1, y0 + m * mioGrafContXmPref.ivvalLCManual), l_penLinMedia);
				mcoDrShapes.Add (l_DrLine);
				if (mioGrafContPref.ivblnMostrarLabelsLimites)
				{
					// Label text starts 5 px right of the line start, with the box placed the font
					// size plus 2 px above the line. With axis decimals set it shows one more
					// decimal than the axis; otherwise it uses ivstrFormatDeciRel with 5.
					xLabel = 5 + X0;
					yLabel = y0 + m * mioGrafContXmPref.ivvalLCManual - mioGrafContStyle.ivvalFontSizeLim - 2;
					if (mioEjeY.ivnroDecimales > 0)
						strLabel = string.Format ("{0} {1}"
						                          , MathAux.ivstrFormatDeciAbs (mioGrafContXmPref.ivvalLCManual, mioEjeY.ivnroDecimales + 1)
						                          , mioEjeY.ivcodUnid);
					else
						strLabel = string.Format ("{0} {1}"
						                          , MathAux.ivstrFormatDeciRel (mioGrafContXmPref.ivvalLCManual, 5)
						                          , mioEjeY.ivcodUnid);
					CyladorChartUtils.GraficarCuadroTexto (strLabel
					                                      , xLabel
					                                      , TextAlignment.Left
					                                      , mioGrafContStyle.ioTypeFace
					                                      , mioGrafContStyle.ivvalFontSizeLim
					                                      , mioGrafContStyle.ioBrushTxt
					                                      , null
					                                      , mioGrafContStyle.ioBrushBgTxt
					                                      , ref yLabel, ref lista_labelRects, listDrShape_Texts);
				}

				//Linea Límite de Control Superior Manual
				l_DrLine = new DrLine (new Point (X0, y0 + m * mioGrafContXmPref.ivvalLSCManual), new Point (X1, y0 + m * mioGrafContXmPref.ivvalLSCManual), l_penLinCont);
				mcoDrShapes.Add (l_DrLine);
				if (mioGrafContPref.ivblnMostrarLabelsLimites)
				{
					xLabel = 5 + X0;
					yLabel = y0 + m * mioGrafContXmPref.ivvalLSCManual - mioGrafContStyle.ivvalFontSizeLim - 2;
					if (mioEjeY.ivnroDecimales > 0)
						strLabel = string.Format ("{0} {1}"
						                          , MathAux.ivstrFormatDeciAbs (mioGrafContXmPref.ivvalLSCManual, mioEjeY.ivnroDecimales + 1)
						                          , mioEjeY.ivcodUnid);
					else
						strLabel = string.Format ("{0} {1}"
						                          , MathAux.ivstrFormatDeciRel (mioGrafContXmPref.ivvalLSCManual, 5)
						                          , mioEjeY.ivcodUnid);
					CyladorChartUtils.GraficarCuadroTexto (strLabel
					                                      , xLabel
					                                      , TextAlignment.Left
					                                      , mioGrafContStyle.ioTypeFace
					                                      , mioGrafContStyle.ivvalFontSizeLim
					                                      , mioGrafContStyle.ioBrushTxt
					                                      , null
					                                      , mioGrafContStyle.ioBrushBgTxt
					                                      , ref yLabel, ref lista_labelRects, listDrShape_Texts);
				}

				//Linea Límite de Control Inferior Manual
				l_DrLine = new DrLine (new Point (X0, y0 + m * mioGrafContXmPref.ivvalLICManual), new Point (X1, y0 + m * mioGrafContXmPref.ivvalLICManual), l_penLinCont);
				mcoDrShapes.Add (l_DrLine);
				if (mioGrafContPref.ivblnMostrarLabelsLimites)
				{
					xLabel = 5 + X0;
					yLabel = y0 + m * mioGrafContXmPref.ivvalLICManual - mioGrafContStyle.ivvalFontSizeLim - 2;
					if (mioEjeY.ivnroDecimales > 0)
						strLabel = string.Format ("{0} {1}"
						                          , MathAux.ivstrFormatDeciAbs (mioGrafContXmPref.ivvalLICManual, mioEjeY.ivnroDecimales + 1)
						                          , mioEjeY.ivcodUnid);
					else
						strLabel = string.Format ("{0} {1}"
						                          , MathAux.ivstrFormatDeciRel (mioGrafContXmPref.ivvalLICManual, 5)
						                          , mioEjeY.ivcodUnid);
					CyladorChartUtils.GraficarCuadroTexto (strLabel
					                                      , xLabel
					                                      , TextAlignment.Left
					                                      , mioGrafContStyle.ioTypeFace
					                                      , mioGrafContStyle.ivvalFontSizeLim
					                                      , mioGrafContStyle.ioBrushTxt
					                                      , null
					                                      , mioGrafContStyle.ioBrushBgTxt
					                                      , ref yLabel, ref lista_labelRects, listDrShape_Texts);
				}
			}
			else
			{
				#region Promedios por DataGrup
				// Draws one horizontal center-line segment per visible group, joined to the
				// previous group's segment by a sloped connector from that segment's end to this
				// segment's start.
				blnShow = false;
				double S1;
				for (int f = 0; f < l_aoDataGrupVisibles.Length; f++)
				{
					EjeDiscretoDataGrupVisible VisSet = l_aoDataGrupVisibles[f];
					// Groups without ticks are skipped. Because the plot-left start below tests
					// the index, a skipped first group makes the next group start at its own first
					// visible tick.
					if (VisSet.ioDataGrup.aoTicks.Length == 0) continue;
					if (f == 0)
						X0 = vioRect.Left + Math.Max (vivvalEspacioEjeYIzquierda, mivvalPxEspacioEjeYTransversal);
					else
						X0 = VisSet.ioDataGrup.aoTicks[VisSet.ivnumTickDesde].ivvalPx;
					// A segment ends at the group's last visible tick. The last group is extended
					// by half a tick spacing; with ticks 20 px apart that adds 10 px.
					X1 = VisSet.ioDataGrup.aoTicks[VisSet.ivnumTickDesde + VisSet.ivnumTicksVisibles - 1].ivvalPx;
					if (f == l_aoDataGrupVisibles.Length - 1)
					{
						X1 = X1 + mioEjeX.ivvalPxEntreTicks / 2;
					}
					//Promedio
					bool blnPromediosCalculados = false;
					if (mioGrafContPref.ivblnFaseI)
					{
						if (mcvvalXmms.TryGetValue (VisSet.ioDataGrup as GrafContDataGrup, out Xm))
							blnPromediosCalculados = true;
					}
					else
					{
						if (mioDSDim.cvvalParams.TryGetValue ("Xm", out Xm))
						{
							blnPromediosCalculados = true;
						}
						else
						{
							if (mioDSDim.cvvalParams.TryGetValue (VisSet.ioDataGrup.ivnumIdDataGrup + "_Xm", out Xm))
							{
								blnPromediosCalculados = true;
							}
						}
					}

					if (blnPromediosCalculados)
					{
						// The connector is drawn only after a previous group drew a segment, so
						// the first drawn group has no incoming connector.
						if (blnShow)
						{
							l_DrLine = new DrLine (new Point (X0Anterior, y0 + m * LCanterior), new Point (X0, y0 + m * Xm), l_penLinMedia);
							mcoDrShapes.Add (l_DrLine);
						}

						l_DrLine = new DrLine (new Point (X0, y0 + m * Xm), new Point (X1, y0 + m * Xm), l_penLinMedia);
						mcoDrShapes.Add (l_DrLine);
						if (mioGrafContPref.ivblnMostrarLabelsLimites)
						{
							xLabel = 5 + X0;
							yLabel = y0 + m * Xm - mioGrafContStyle.ivvalFontSizeLim - 2;
							if (mioEjeY.ivnroDecimales > 0)
								strLabel = string.Format ("{0} {1}"
								                          , MathAux.ivstrFormatDeciAbs (Xm, mioEjeY.ivnroDecimales + 1)
								                          , mioEjeY.ivcodUnid);
							else
								strLabel = string.Format ("{0} {1}"
								                          , MathAux.ivstrFormatDeciRel (Xm, 5)
								                          , mioEjeY.ivcodUnid);
							CyladorChartUtils.GraficarCuadroTexto (strLabel
							                                      , xLabel
							                                      , TextAlignment.Left
							                                      , mioGrafContStyle.ioTypeFace
							                                      , mioGrafContStyle.ivvalFontSizeLim
							                                      , mioGrafContStyle.ioBrushTxt
							                                      , null
							                                      , mioGrafContStyle.ioBrushBgTxt
							                                      , ref yLabel, ref lista_labelRects, listDrShape_Texts);
						}

						LCanterior = Xm;
						X0Anterior = X1;

						blnShow = true;
					}

					X0 = X1;
				}
				#endregion

				#region Limites de Control por DataGrup
				// Control limits are Xm ± 3·S/√n. With Xm = 10, S = 2 and n = 4 they are 13 and 7.
				blnShow = false;
				S1 = 0;

				// Subgroup sizes differ, so limits are recomputed at every active subgroup with
				// its own n. They are drawn as a polyline through the tick positions that
				// continues across groups.
				if (mivnumObsPorSG == 0)
				{
					for (int f = 0; f < l_aoDataGrupVisibles.Length; f++)
					{
						EjeDiscretoDataGrupVisible l_DataGrupVisible = l_aoDataGrupVisibles[f];

						bool blnCalcular = false;
						S1 = 0;
						// Phase-I sigma comes from the calculator for this group, or from the
						// pooled estimate when there is no calculator. A null answer from the
						// calculator becomes 0.
						if (mioGrafContPref.ivblnFaseI)
						{
							if (mcvvalXmms.TryGetValue (l_DataGrupVisible.ioDataGrup as GrafContDataGrup, out Xm))
								blnCalcular = true;
							if (mioGrafContCalculadorDeDispersion == null)
								S1 = mivvalDesvioStdCP;
							else
								S1 = mioGrafContCalculadorDeDispersion.ivvalDesvioStdCP (l_DataGrupVisible.ioDataGrup as GrafContDataGrup) ?? 0.0;
						}
						else
						{
							if (mioDSDim.cvvalParams.TryGetValue ("Xm", out Xm))
							{
								blnCalcular = true;
							}
							else
							{
								if (mioDSDim.cvvalParams.TryGetValue (l_DataGrupVisible.ioDataGrup.ivnumIdDataGrup + "_Xm", out Xm))
								{
									blnCalcular = true;
								}
							}

							// Phase II reads a global Sigma first and then the group key. When
							// both are missing, TryGetValue leaves S1 at 0 and the S1 > 0 test
							// below skips the group.
							if (!mioDSDim.cvvalParams.TryGetValue ("Sigma", out S1))
							{
								mioDSDim.cvvalParams.TryGetValue (l_DataGrupVisible.ioDataGrup.ivnumIdDataGrup + "_Sigma", out S1);
							}
						}


						// A group without a center line, or with non-positive sigma, draws no
						// limits. blnShow is not reset, so the polyline resumes from the previous
						// drawn point at the next drawable group.
						if (blnCalcular && S1 > 0)
						{
							for (int t = 0; t < l_DataGrupVisible.ivnumTicksVisibles; t++)
							{
								SG tgSET = l_DataGrupVisible.ioDataGrup.aoTicks[l_DataGrupVisible.ivnumTickDesde + t] as SG;
								// Inactive subgroups get no limit point, so the line runs straight
								// from the previous active one.
								if (tgSET.ivblnActivo)
								{
									X1 = tgSET.ivvalPx;
									if (f == l_aoDataGrupVisibles.Length - 1)
									{
										if (t == l_DataGrupVisible.ivnumTicksVisibles - 1)
											X1 = X1 + mioEjeX.ivvalPxEntreTicks / 2;
									}


									// Each subgroup uses its own observation count. With Xm = 10
									// and S = 3, a subgroup of 4 gives an upper limit of 14.5 and
									// the next one, of 9, gives 13, so the segment slopes between
									// the two ticks.
									int nobs = tgSET.GetSGDim (mioDSDim).ivnumObs;
									if (nobs == 1)
									{
										LS = Xm + 3 * S1;
										LI = Xm - 3 * S1;
									}
									else
									{
										LS = Xm + 3 * S1 / Math.Sqrt (nobs);
										LI = Xm - 3 * S1 / Math.Sqrt (nobs);
									}

									// The first drawable point starts flat at the plot left edge
									// at its own limit values, because the previous values are set
									// equal to the current ones.
									if (!blnShow)
									{
										X0 = vioRect.Left + Math.Max (vivvalEspacioEjeYIzquierda, mivvalPxEspacioEjeYTransversal);
										LSCanteriorPx = LS;
										LIanteriorPx = LI;
									}

									l_DrLine = new DrLine (new Point (X0, y0 + m * LSCanteriorPx), new Point (X1, y0 + m * LS), l_penLinCont);
									mcoDrShapes.Add (l_DrLine);

									l_DrLine = new DrLine (new Point (X0, y0 + m * LIanteriorPx), new Point (X1, y0 + m * LI), l_penLinCont);

									// For proportions the lower line is dropped when it falls
									// below 0. The same test suppresses its label further down.
									if (eFormatoDatoDSDimN.ProporcionP == l_eFormatoDatoDSDim)
									{
										if (LI >= 0)
											mcoDrShapes.Add (l_DrLine);
									}
									else
										mcoDrShapes.Add (l_DrLine);

									// Labels are written at the first point and then only where
									// either limit changes value, so a run of equal subgroup sizes
									// is labelled once.
									if (mioGrafContPref.ivblnMostrarLabelsLimites && ((LI != LIanteriorPx || LS != LSCanteriorPx) || blnShow == false))
									{
										xLabel = 5 + X0;
										yLabel = y0 + m * LS - mioGrafContStyle.ivvalFontSizeLim - 2;
										if (mioEjeY.ivnroDecimales > 0)
											strLabel = string.Format ("{0} {1}"
											                          , MathAux.ivstrFormatDeciAbs (LS, mioEjeY.ivnroDecimales + 1)
											                          , mioEjeY.ivcodUnid);
										else
											strLabel = string.Format ("{0} {1}"
											                          , MathAux.ivstrFormatDeciRel (LS, 5)
											                          , mioEjeY.ivcodUnid);
										CyladorChartUtils.GraficarCuadroTexto (strLabel
										                                      , xLabel
										                                      , TextAlignment.Left
										                                      , mioGrafContStyle.ioTypeFace
										                                      , mioGrafContStyle.ivvalFontSizeLim
										                                      , mioGrafContStyle.ioBrushTxt
										                                      , null
										                                      , mioGrafContStyle.ioBrushBgTxt
										                                      , ref yLabel, ref lista_labelRects, listDrShape_Texts);

										yLabel = y0 + m * LI - mioGrafContStyle.ivvalFontSizeLim - 2;
										if (mioEjeY.ivnroDecimales > 0)
											strLabel = string.Format ("{0} {1}"
											                          , MathAux.ivstrFormatDeciAbs (LI, mioEjeY.ivnroDecimales + 1)
											                          , mioEjeY.ivcodUnid);
										else
											strLabel = string.Format ("{0} {1}"
											                          , MathAux.ivstrFormatDeciRel (LI, 5)
											                          , mioEjeY.ivcodUnid);
										bool blnOKEscribirLI = true;
										if (eFormatoDatoDSDimN.ProporcionP == l_eFormatoDatoDSDim)
											if (LI < 0)
												blnOKEscribirLI = false;
										if (blnOKEscribirLI)
										{
											CyladorChartUtils.GraficarCuadroTexto (strLabel
											                                      , xLabel
											                                      , TextAlignment.Left
											                                      , mioGrafContStyle.ioTypeFace
											                                      , mioGrafContStyle.ivvalFontSizeLim
											                                      , mioGrafContStyle.ioBrushTxt
											                                      , null
											                                      , mioGrafContStyle.ioBrushBgTxt
											                                      , ref yLabel, ref lista_labelRects, listDrShape_Texts);
										}
									}

									LSCanteriorPx = LS;
									LIanteriorPx = LI;

									X0 = X1;

									blnShow = true;
								}
							}
						}
					}
				}
				else
				{
					#region Por tamaño de SG igual para todos

					// All subgroups share one size, so each group gets horizontal upper and lower
					// lines at one value. These are joined to the previous drawn group's lines by
					// connectors from its end to this group's start.
					for (int f = 0; f < l_aoDataGrupVisibles.Length; f++)
					{
						EjeDiscretoDataGrupVisible l_DataGrupVisible = l_aoDataGrupVisibles[f];

						// Empty groups are skipped. Their missing limits leave X0Anterior at the
						// last drawn group, so the next connector spans the gap.
						if (l_DataGrupVisible.ioDataGrup.aoTicks.Length == 0) continue;

						bool blnCalcular = false;
						S1 = 0;
						if (mioGrafContPref.ivblnFaseI)
						{
							if (mcvvalXmms.TryGetValue (l_DataGrupVisible.ioDataGrup as GrafContDataGrup, out Xm))
								blnCalcular = true;
							if (mioGrafContCalculadorDeDispersion == null)
								S1 = mivvalDesvioStdCP;
							else
								S1 = mioGrafContCalculadorDeDispersion.ivvalDesvioStdCP (l_DataGrupVisible.ioDataGrup as GrafContDataGrup) ?? 0.0;
						}
						else
						{
							if (mioDSDim.cvvalParams.TryGetValue ("Xm", out Xm))
							{
								blnCalcular = true;
							}
							else
							{
								if (mioDSDim.cvvalParams.TryGetValue (l_DataGrupVisible.ioDataGrup.ivnumIdDataGrup + "_Xm", out Xm))
								{
									blnCalcular = true;
								}
							}

							if (!mioDSDim.cvvalParams.TryGetValue ("Sigma", out S1))
							{
								mioDSDim.cvvalParams.TryGetValue (l_DataGrupVisible.ioDataGrup.ivnumIdDataGrup + "_Sigma", out S1);
							}
						}

						if (f == 0)
							X0 = vioRect.Left + Math.Max (vivvalEspacioEjeYIzquierda, mivvalPxEspacioEjeYTransversal);
						else
							X0 = l_DataGrupVisible.ioDataGrup.aoTicks[l_DataGrupVisible.ivnumTickDesde].ivvalPx;
						X1 = l_DataGrupVisible.ioDataGrup.aoTicks[l_DataGrupVisible.ivnumTickDesde + l_DataGrupVisible.ivnumTicksVisibles - 1].ivvalPx;
						if (f == l_aoDataGrupVisibles.Length - 1)
						{
							X1 = X1 + mioEjeX.ivvalPxEntreTicks / 2;
						}

						if (blnCalcular && S1 > 0)
						{
							// The n = 1 case gives the same numbers as the general form, since √1
							// = 1. Xm = 10 and S = 2 give 16 and 4.
							if (mivnumObsPorSG == 1)
							{
								LS = Xm + 3 * S1;
								LI = Xm - 3 * S1;
							}
							else
							{
								LS = Xm + 3 * S1 / Math.Sqrt (mivnumObsPorSG);
								LI = Xm - 3 * S1 / Math.Sqrt (mivnumObsPorSG);
							}

							// Connectors appear only once a previous group has drawn limits. For
							// proportions the lower connector follows the same below-zero rule as
							// the lower line.
							if (blnShow)
							{
								l_DrLine = new DrLine (new Point (X0Anterior, y0 + m * LSCanteriorPx), new Point (X0, y0 + m * LS), l_penLinCont);
								mcoDrShapes.Add (l_DrLine);

								l_DrLine = new DrLine (new Point (X0Anterior, y0 + m * LIanteriorPx), new Point (X0, y0 + m * LI), l_penLinCont);
								if (eFormatoDatoDSDimN.ProporcionP == l_eFormatoDatoDSDim)
								{
									if (LI >= 0)
										mcoDrShapes.Add (l_DrLine);
								}
								else
									mcoDrShapes.Add (l_DrLine);
							}

							l_DrLine = new DrLine (new Point (X0, y0 + m * LS), new Point (X1, y0 + m * LS), l_penLinCont);
							mcoDrShapes.Add (l_DrLine);

							l_DrLine = new DrLine (new Point (X0, y0 + m * LI), new Point (X1, y0 + m * LI), l_penLinCont);
							if (eFormatoDatoDSDimN.ProporcionP == l_eFormatoDatoDSDim)
							{
								if (LI >= 0)
									mcoDrShapes.Add (l_DrLine);
							}
							else
								mcoDrShapes.Add (l_DrLine);

							// Unlike the variable-size branch, each drawn group labels its limits,
							// even when they equal the previous group's.
							if (mioGrafContPref.ivblnMostrarLabelsLimites)
							{
								xLabel = 5 + X0;
								yLabel = y0 + m * LS - mioGrafContStyle.ivvalFontSizeLim - 2;
								if (mioEjeY.ivnroDecimales > 0)
									strLabel = string.Format ("{0} {1}"
									                          , MathAux.ivstrFormatDeciAbs (LS, mioEjeY.ivnroDecimales + 1)
									                          , mioEjeY.ivcodUnid);
								else
									strLabel = string.Format ("{0} {1}"
									                          , MathAux.ivstrFormatDeciRel (LS, 5)
									                          , mioEjeY.ivcodUnid);
								CyladorChartUtils.GraficarCuadroTexto (strLabel
								                                      , xLabel
								                                      , TextAlignment.Left
								                                      , mioGrafContStyle.ioTypeFace
								                                      , mioGrafContStyle.ivvalFontSizeLim
								                                      , mioGrafContStyle.ioBrushTxt
								                                      , null
								                                      , mioGrafContStyle.ioBrushBgTxt
								                                      , ref yLabel, ref lista_labelRects, listDrShape_Texts);
								yLabel = y0 + m * LI - mioGrafContStyle.ivvalFontSizeLim - 2;
								if (mioEjeY.ivnroDecimales > 0)
									strLabel = string.Format ("{0} {1}"
									                          , MathAux.ivstrFormatDeciAbs (LI, mioEjeY.ivnroDecimales + 1)
									                          , mioEjeY.ivcodUnid);
								else
									strLabel = string.Format ("{0} {1}"
									                          , MathAux.ivstrFormatDeciRel (LI, 5)
									                          , mioEjeY.ivcodUnid);
								bool blnOKEscribirLI = true;
								if (eFormatoDatoDSDimN.ProporcionP == l_eFormatoDatoDSDim)
									if (LI < 0)
										blnOKEscribirLI = false;
								if (blnOKEscribirLI)
								{
									CyladorChartUtils.GraficarCuadroTexto (strLabel
									                                      , xLabel
									                                      , TextAlignment.Left
									                                      , mioGrafContStyle.ioTypeFace
									                                      , mioGrafContStyle.ivvalFontSizeLim
									                                      , mioGrafContStyle.ioBrushTxt
									                                      , null
									                                      , mioGrafContStyle.ioBrushBgTxt
									                                      , ref yLabel, ref lista_labelRects, listDrShape_Texts);
								}
							}

							LSCanteriorPx = LS;
							LIanteriorPx = LI;

							X0Anterior = X1;

							blnShow = true;
						}

						X0 = X1;
					}
					#endregion
				}
				#endregion
			}
			#endregion

			#region Espe
			// Walks every visible subgroup once to draw the specification limits, the series line
			// through the means, the points and the data labels.
			List<DrPoint> aoPuntoXm;
			Point ptScat;
			Point X0Labels;
			Point X1Labels;
			Point X0LSE;
			Point X0VN;
			Point X0LIE;
			Point X1LSE;
			Point X1VN;
			Point X1LIE;
			// These flags live outside the group loop. The first subgroup carrying a given
			// specification limit gets its label instead of a segment, and later ones draw from
			// the previous point, so each specification polyline also crosses group boundaries.
			bool l_blnDibujarLSEs = false;
			bool l_blnDibujarVNs = false;
			bool l_blnDibujarLIEs = false;
			bool l_blnMostrarEspe = false;
			double espe_LSE_VN_LIE;

			l_blnMostrarEspe = mioGrafContXmPref.ivblnMostrarEspe;

			X0LSE = new Point ();
			X0VN = new Point ();
			X0LIE = new Point ();
			aoPuntoXm = new List<DrPoint> ();

			// Specification limits need the dimension's list. Without it the preference is treated
			// as off for this pass, as ReCalcularSet also does.
			if (l_blnMostrarEspe)
			{
				if (mioDSDim.coEspeCVs == null)
				{
					l_blnMostrarEspe = false;
				}
			}

			foreach (var l_aoSGDataGrupVisible in l_aoDataGrupVisibles)
			{
				SG[] l_aoSG = l_aoSGDataGrupVisible.ioDataGrup.aoTicks as SG[];
				X0Labels = new Point ();
				X1Labels = new Point ();
				bool blnPrimeraIter = false;
				bool blnActivoAnterior = false;
				bool setAnteriorPlotteado = false;
				for (int t = 0; t < l_aoSGDataGrupVisible.ivnumTicksVisibles; t++)
				{
					SG set = l_aoSG[l_aoSGDataGrupVisible.ivnumTickDesde + t];

					// Holds the subgroup's mean; ptScat is its pixel position at the tick.
					espe_LSE_VN_LIE = set.GetSGDim (mioDSDim).ivvalXm;
					
					ptScat = new Point (set.ivvalPx, y0 + m * espe_LSE_VN_LIE);

					#region Limites espe
					if (l_blnMostrarEspe)
					{
						// Only subgroups with a non-negative index into coEspeCVs carry
						// specification limits.
						if (set.ivnumIdxEspeEnDSDim >= 0)
						{
							EspeCV lEspeCV = mioDSDim.coEspeCVs[set.ivnumIdxEspeEnDSDim];

							// For proportion data only the upper limit is drawn. It is stored in
							// percent and divided by 100 to match the 0..1 data scale, so 5 is
							// plotted at 0.05.
							if (eFormatoDatoDSDimN.ProporcionP == l_eFormatoDatoDSDim)
							{
								#region EspeP
								if (lEspeCV.ivvalLSE != null)
								{
									X1LSE = new Point (set.ivvalPx, y0 + m * lEspeCV.ivvalLSE.Value / 100);
									if (l_blnDibujarLSEs)
									{
										l_DrLine = new DrLine (X0LSE, X1LSE, mioGrafContXmStyle.ioPenLineasEspe);
										mcoDrShapes.Add (l_DrLine);
									}
									else
									{
										l_blnDibujarLSEs = true;
										yLabel = y0 + m * lEspeCV.ivvalLSE.Value / 100 - mioGrafContStyle.ivvalFontSizeLim - 5;
										// The label multiplies back by 100, so a stored 5 reads as
										// 5 with 2 decimals followed by a percent sign.
										strLabel = string.Format ("{0}={1} %", StatResources.LSE, MathAux.ivstrFormatDeciAbs (100 * lEspeCV.ivvalLSE.Value / 100, 2));
										CyladorChartUtils.GraficarCuadroTexto (strLabel, set.ivvalPx
										                                      , TextAlignment.Left
										                                      , mioGrafContStyle.ioTypeFace
										                                      , mioGrafContStyle.ivvalFontSizeLim
										                                      , mioGrafContStyle.ioBrushTxt
										                                      , null
										                                      , mioGrafContStyle.ioBrushBgTxt
										                                      , ref yLabel, ref lista_labelRects, listDrShape_Texts);
									}
									X0LSE = X1LSE;
								}
								#endregion
							}
							else
							{
								#region Espe default
								// Outside proportions, the upper, nominal and lower values are
								// three independent polylines. Each is labelled at its first
								// appearance using the specification's own decimal count and the Y
								// axis unit.
								if (lEspeCV.ivvalLSE != null)
								{
									X1LSE = new Point (set.ivvalPx, y0 + m * lEspeCV.ivvalLSE.Value);
									if (l_blnDibujarLSEs)
									{
										l_DrLine = new DrLine (X0LSE, X1LSE, mioGrafContXmStyle.ioPenLineasEspe);
										mcoDrShapes.Add (l_DrLine);
									}
									else
									{
										l_blnDibujarLSEs = true;
										yLabel = y0 + m * lEspeCV.ivvalLSE.Value - mioGrafContStyle.ivvalFontSizeLim - 5;
										strLabel = string.Format ("{0}={1} {2}", StatResources.LSE
										                          , MathAux.ivstrFormatDeciAbs (lEspeCV.ivvalLSE.Value
										                                                        , lEspeCV.ivnroDecimales)
										                          , mioEjeY.ivcodUnid);
										CyladorChartUtils.GraficarCuadroTexto (strLabel, set.ivvalPx
										                                      , TextAlignment.Left
										                                      , mioGrafContStyle.ioTypeFace
										                                      , mioGrafContStyle.ivvalFontSizeLim
										                                      , mioGrafContStyle.ioBrushTxt
										                                      , null
										                                      , mioGrafContStyle.ioBrushBgTxt
										                                      , ref yLabel, ref lista_labelRects, listDrShape_Texts);


									}
									X0LSE = X1LSE;
								}
								#endregion

								#region VN
								if (lEspeCV.ivvalVN != null)
								{
									X1VN = new Point (set.ivvalPx, y0 + m * lEspeCV.ivvalVN.Value);
									if (l_blnDibujarVNs)
									{
										l_DrLine = new DrLine (X0VN, X1VN, mioGrafContXmStyle.ioPenLineasEspe);
										mcoDrShapes.Add (l_DrLine);
									}
									else
									{
										l_blnDibujarVNs = true;
										yLabel = y0 + m * lEspeCV.ivvalVN.Value - mioGrafContStyle.ivvalFontSizeLim - 5;
										strLabel = string.Format ("{0}={1} {2}", StatResources.VN
										                          , MathAux.ivstrFormatDeciAbs (lEspeCV.ivvalVN.Value
										                                                        , lEspeCV.ivnroDecimales)
										                          , mioEjeY.ivcodUnid);
										CyladorChartUtils.GraficarCuadroTexto (strLabel, set.ivvalPx
										                                      , TextAlignment.Left
										                                      , mioGrafContStyle.ioTypeFace
										                                      , mioGrafContStyle.ivvalFontSizeLim
										                                      , mioGrafContStyle.ioBrushTxt
										                                      , null
										                                      , mioGrafContStyle.ioBrushBgTxt
										                                      , ref yLabel, ref lista_labelRects, listDrShape_Texts);
									}
									X0VN = X1VN;
								}
								#endregion

								#region LIE
								if (lEspeCV.ivvalLIE != null)
								{
									X1LIE = new Point (set.ivvalPx, y0 + m * lEspeCV.ivvalLIE.Value);
									if (l_blnDibujarLIEs)
									{
										l_DrLine = new DrLine (X0LIE, X1LIE, mioGrafContXmStyle.ioPenLineasEspe);
										mcoDrShapes.Add (l_DrLine);
									}
									else
									{
										l_blnDibujarLIEs = true;
										yLabel = y0 + m * lEspeCV.ivvalLIE.Value - mioGrafContStyle.ivvalFontSizeLim - 5;
										strLabel = string.Format ("{0}={1} {2}", StatResources.LIE
										                          , MathAux.ivstrFormatDeciAbs (lEspeCV.ivvalLIE.Value
										                                                        , lEspeCV.ivnroDecimales)
										                          , mioEjeY.ivcodUnid);
										CyladorChartUtils.GraficarCuadroTexto (strLabel, set.ivvalPx
										                                      , TextAlignment.Left
										                                      , mioGrafContStyle.ioTypeFace
										                                      , mioGrafContStyle.ivvalFontSizeLim
										                                      , mioGrafContStyle.ioBrushTxt
										                                      , null
										                                      , mioGrafContStyle.ioBrushBgTxt
										                                      , ref yLabel, ref lista_labelRects, listDrShape_Texts);


									}
									X0LIE = X1LIE;
								}
								#endregion
							}
						}
					}
					#endregion

					// Series line. Each inactive subgroup is joined to the previous point with the
					// inactive pen. An active subgroup that ends an inactive run is joined to the
					// last inactive point with that pen and, if the run was entered from a plotted
					// point, also straight to that earlier point with the active pen. For active
					// A, inactive B, active C this draws A–B and B–C inactive plus A–C active.
					if (!set.ivblnActivo)
					{
						// A group that begins with an inactive subgroup draws nothing for it and
						// leaves blnActivoAnterior false, so no bridge follows that first run.
						if (setAnteriorPlotteado)
						{
							if (!blnPrimeraIter)
							{
								X0Labels = X1Labels;
								blnActivoAnterior = true;
							}

							l_DrLine = new DrLine (X1Labels, ptScat, mioGrafContStyle.ioPenLineaEntreSGInactivos);
							mcoDrShapes.Add (l_DrLine);
						}
						blnPrimeraIter = true;
					}
					else
					{
						if (blnPrimeraIter)
						{
							if (setAnteriorPlotteado)
							{
								l_DrLine = new DrLine (X1Labels, ptScat, mioGrafContStyle.ioPenLineaEntreSGInactivos);
								mcoDrShapes.Add (l_DrLine);
							}
							blnPrimeraIter = false;

							if (blnActivoAnterior)
							{
								l_DrLine = new DrLine (X0Labels, ptScat, mioGrafContStyle.ioPenLineaEntreSGActivos);
								mcoDrShapes.Add (l_DrLine);
							}
						}
						else
						{
							if (setAnteriorPlotteado)
							{
								l_DrLine = new DrLine (X1Labels, ptScat, mioGrafContStyle.ioPenLineaEntreSGActivos);
								mcoDrShapes.Add (l_DrLine);
							}
						}
						blnActivoAnterior = false;
					}

					// Point style precedence: selected first, then any subgroup listed in
					// mcoSGFdCs, then the normal style.
					if (set.ivblnSeleccionado)
					{
						aoPuntoXm.Add (new DrPoint (ptScat
						                            , mioGrafContStyle.ieTipoDrPoint
						                            , mioGrafContStyle.ioPenBordePuntoSeleccionado
						                            , mioGrafContStyle.ioBrushInteriorPuntoSeleccionado
						                            , mioGrafContStyle.ivvalAnchoTotalPunto));
					}
					else
					{
						if (mcoSGFdCs.ContainsKey (set))
						{
							aoPuntoXm.Add (new DrPoint (ptScat
							                            , mioGrafContStyle.ieTipoDrPoint
							                            , mioGrafContStyle.ioPenBordePuntoFdC
							                            , mioGrafContStyle.ioBrushInteriorPuntoFdC
							                            , mioGrafContStyle.ivvalAnchoTotalPunto));
						}
						else
						{
							aoPuntoXm.Add (new DrPoint (ptScat
							                            , mioGrafContStyle.ieTipoDrPoint
							                            , mioGrafContStyle.ioPenBordePunto
							                            , mioGrafContStyle.ioBrushInteriorPunto
							                            , mioGrafContStyle.ivvalAnchoTotalPunto));
						}
					}


					// A subgroup whose SGDim ivobs string is non-empty gets an extra
					// transparent-filled marker 10 px wider around its point.
					if (!String.IsNullOrEmpty (set.GetSGDim (mioDSDim).ivobs))
					{
						aoPuntoXm.Add (new DrPoint (ptScat
						                            , mioGrafContStyle.ieTipoDrPoint
						                            , mioGrafContStyle.ioPenBordePunto
						                            , Brushes.Transparent
						                            , mioGrafContStyle.ivvalAnchoTotalPunto + 10));
					}

					// Data labels appear for every point when the preference is on, and for
					// selected points regardless. They use the dimension's decimals rather than
					// the axis's.
					if (mioGrafContPref.ivblnMostrarLabelsDatos || set.ivblnSeleccionado)
					{
						if (mioDSDim.ivnroDecimales > 0)
							strLabel = string.Format ("{0}", MathAux.ivstrFormatDeciAbs (espe_LSE_VN_LIE
							                                                             , mioDSDim.ivnroDecimales + 1));
						else
							strLabel = string.Format ("{0}", MathAux.ivstrFormatDeciRel (espe_LSE_VN_LIE, 5));

						CyladorChartUtils.GraficarCuadroTextoEnPuntosConsecutivos (strLabel
						                                                          , set.ivvalPx, y0 + m * espe_LSE_VN_LIE
						                                                          , mioGrafContStyle.ivvalAnchoTotalPunto / 2
						                                                          , TextAlignment.Center
						                                                          , mioGrafContStyle.ioTypeFace
						                                                          , mioGrafContStyle.ivvalFontSizeLim
						                                                          , mioGrafContStyle.ioBrushTxt
						                                                          , null
						                                                          , mioGrafContStyle.ioBrushBgTxt
						                                                          , ref lista_labelRects, listDrShape_Texts);

					}

					// The current point becomes the start of the next series segment. These
					// variables are reset per group, so the series line is broken between groups.
					X1Labels = ptScat;

					setAnteriorPlotteado = true;
				}
			}
			#endregion

			#region LineaEjeX
			// Drawn from the X at which the Y axis starts to the right edge, along the bottom of
			// the plot rectangle, with the X axis pen.
			if (mivblnDibujarLineaEjeX)
			{
				DrLine Linea = new DrLine (new Point (mioEjeY.ioPtInicioEje.X, vioRect.Bottom)
				                           , new Point (vioRect.Right, vioRect.Bottom)
				                           , mioEjeX.ioPenLines
				                           , 4);
				mcoDrShapes.Add (Linea);
			}
			#endregion

			// Points are appended after every line and text boxes after the points. Render and the
			// EMF export walk mcoDrShapes in list order, so labels are rendered last.
			foreach (DrPoint DrP in aoPuntoXm) mcoDrShapes.Add (DrP);

			if (listDrShape_Texts.Count > 0)
			{
				mcoDrShapes.AddRange (listDrShape_Texts);
			}
		}

		/// <summary>
		/// Recomputes everything AddShape needs. It resets the per-group means, widens the Y range
		/// with manual limits, means, specification limits and control bands, and estimates or
		/// fetches sigma and subgroup size. It then stores the center lines, runs DetectarFdC and
		/// sets the Y title. The Y range in mivvalDtYIni and mivvalDtYFin is only widened here,
		/// never narrowed.
		/// </summary>
		public override void ReCalcular ()
		{
			mcvvalXmms = new Dictionary<GrafContDataGrup, double> ();
			// The calculator's stored means are cleared before new ones are pushed to it through
			// AsignarValXmm below.
			if (mioGrafContCalculadorDeDispersion != null)
				mioGrafContCalculadorDeDispersion.ResetearValXmm ();
			int totN = 0;
			double Xm, S;
			double Xmm;
			double XmmN;
			IDataGrupDiscreto[] l_aoDataGrupDiscretos = mioEjeX.aoDataGrupDiscretos;

			#region Calcular Límites
			bool l_blnLimitesManual = mioGrafContXmPref.ivblnLimitesManual;
			// Manual upper and lower limits widen the Y range so that both lines stay visible.
			if (l_blnLimitesManual)
			{
				if (mioGrafContXmPref.ivvalLSCManual > mivvalDtYFin)
					mivvalDtYFin = mioGrafContXmPref.ivvalLSCManual;

				if (mioGrafContXmPref.ivvalLICManual < mivvalDtYIni)
					mivvalDtYIni = mioGrafContXmPref.ivvalLICManual;
			}
			#endregion
			#region ParamCalc
			if (mioGrafContCalculadorDeDispersion == null && ivblnFaseI)
			{
				#region Calcular Promedio S por medio de Km3
				bool blnKm3;
				blnKm3 = true;
				totN = 0;
				double k4 = 0;
				double xmkmk1 = 0;
				// Example with single observations and means 10, 12, 11: the first adds nothing,
				// then 2/1.128 and 1/1.128 give 2.66 over a weight of 2, so sigma is about 1.33.
				foreach (SG setp in mioEjeX.aoTicks)
				{
					SGDim spc = setp.GetSGDim (mioDSDim);
					if (setp.ivblnActivo)
					{
						// The common size is seeded only from the first tick, and only if that
						// tick is active. Any later active subgroup with a different count sets it
						// to 0, and once it is 0 it stays 0 for this pass.
						if (blnKm3)
						{
							mivnumObsPorSG = spc.ivnumObs;
						}
						else
						{
							if (mivnumObsPorSG > 0)
							{
								if (mivnumObsPorSG != spc.ivnumObs) mivnumObsPorSG = 0;
							}
						}

						if (spc.ivnumObs == 1)
						{
							if (!blnKm3)
							{
								k4 += Math.Abs (spc.ivvalXm - xmkmk1) / 1.128;
								totN++;
							}
						}
						else if (spc.ivnumObs != 0)
						{
							k4 += spc.ivvalS * (spc.ivnumObs - 1) / ConstantesSpc.ivvalc4 (spc.ivnumObs);
							totN += spc.ivnumObs - 1;
						}
					}
					// The previous mean advances on inactive subgroups too, so a moving difference
					// can be taken across an inactive one.
					xmkmk1 = spc.ivvalXm;
					blnKm3 = false;
				}
				// If no active subgroup contributed, the previous estimate is kept.
				if (totN > 0)
					mivvalDesvioStdCP = k4 / totN;
				#endregion
			}
			else if (mioGrafContCalculadorDeDispersion != null)
			{
				// With a calculator, the per-group switch and the common subgroup size both come
				// from it instead of from the data.
				if ((mioGrafContCalculadorDeDispersion as GrafCont).ivblnParamPorDataGrup)
				{
					ivblnParamPorDataGrup = true;
				}
				mivnumObsPorSG = mioGrafContCalculadorDeDispersion.ivnumObsPorSG;
			}
			#endregion

			#region CalcXmm
			mivvalXmmGeneral = null;
			XmmN = 0;
			S = 0;
			Xmm = 0;
			// Per-group mode: each data group gets its own center line in phase I, or its own
			// parameter lookup in phase II.
			if (mioGrafContPref.ivblnParamPorDataGrup)
			{
				foreach (IDataGrupDiscreto TSD in l_aoDataGrupDiscretos)
				{
					S = 0;
					if (mioGrafContPref.ivblnFaseI)
					{
						if (mioGrafContCalculadorDeDispersion == null)
							S = mivvalDesvioStdCP;
						else
							S = mioGrafContCalculadorDeDispersion.ivvalDesvioStdCP (TSD as GrafContDataGrup) ?? 0.0;
						// ReCalcularSet adds each group's active means into Xmm and XmmN by
						// reference, so afterwards mivvalXmmGeneral averages the active subgroups
						// of all groups. Single subgroups of 10, 12 and 14 in three groups give
						// 12.
						if (ReCalcularSet (TSD.aoTicks as SG[]
						                   , l_blnLimitesManual
						                   , S
						                   , out Xm
						                   , ref Xmm
						                   , ref XmmN))
						{
							mcvvalXmms.Add (TSD as GrafContDataGrup, Xm);
							if (mioGrafContCalculadorDeDispersion != null)
								mioGrafContCalculadorDeDispersion.AsignarValXmm (TSD as GrafContDataGrup, Xm);
						}

					}
					else
					{
						// Phase II uses the global Sigma and Xm parameters first and the
						// group-keyed ones second. A group missing either, or with non-positive
						// sigma, leaves the Y range untouched.
						if (!mioDSDim.cvvalParams.TryGetValue ("Sigma", out S))
						{
							mioDSDim.cvvalParams.TryGetValue (TSD.ivnumIdDataGrup + "_Sigma", out S);
						}

						bool blnCalcular = false;
						if (mioDSDim.cvvalParams.TryGetValue ("Xm", out Xm))
						{
							blnCalcular = true;
						}
						else
						{
							if (mioDSDim.cvvalParams.TryGetValue (TSD.ivnumIdDataGrup + "_Xm", out Xm))
							{
								blnCalcular = true;
							}
						}

						if (blnCalcular && S > 0)
						{
							// The range is widened with the band for the smallest subgroup size,
							// which is the widest. With sizes 4 and 9, Xm = 10 and S = 2, nmin is
							// 4 and the band is 7 to 13. In this phase II path every subgroup's
							// mean counts, active or not.
							int nmin = Int32.MaxValue;
							if (mivnumObsPorSG != 0)
								nmin = mivnumObsPorSG;
							foreach (SG setp in TSD.aoTicks as SG[])
							{
								if (mivnumObsPorSG == 0)
								{
									if (setp.GetSGDim (mioDSDim).ivnumObs < nmin)
										nmin = setp.GetSGDim (mioDSDim).ivnumObs;
								}

								double Val = setp.GetSGDim (mioDSDim).ivvalXm;
								if (Val > mivvalDtYFin) mivvalDtYFin = Val;
								if (Val < mivvalDtYIni) mivvalDtYIni = Val;
								Xmm += Val;
								XmmN++;
							}
							if (Xm + 3 * S / Math.Sqrt (nmin) > mivvalDtYFin) mivvalDtYFin = Xm + 3 * S / Math.Sqrt (nmin);
							if (Xm - 3 * S / Math.Sqrt (nmin) < mivvalDtYIni) mivvalDtYIni = Xm - 3 * S / Math.Sqrt (nmin);
						}
					}

				}
				if (XmmN > 0) mivvalXmmGeneral = Xmm / XmmN;
			}
			else
			{
				// Without per-group parameters, the subgroups of all groups are pooled into one
				// array and share a single center line.
				S = 0;
				SG[] l_aoSGs;
				if (l_aoDataGrupDiscretos.Length == 1)
				{
					l_aoSGs = l_aoDataGrupDiscretos[0].aoTicks as SG[];
				}
				else
				{
					List<SG> l_lista_SG = new List<SG> ();
					foreach (IDataGrupDiscreto lDataGrupD in l_aoDataGrupDiscretos)
					{
						l_lista_SG.AddRange (lDataGrupD.aoTicks as SG[]);
					}
					l_aoSGs = l_lista_SG.ToArray ();
				}

				// Phase-I sigma for the pooled case comes from the calculator for the first group
				// only.
				if (mioGrafContPref.ivblnFaseI)
				{
					if (mioGrafContCalculadorDeDispersion == null)
						S = mivvalDesvioStdCP;
					else
						S = mioGrafContCalculadorDeDispersion.ivvalDesvioStdCP (l_aoDataGrupDiscretos[0] as GrafContDataGrup) ?? 0.0;
					if (ReCalcularSet (l_aoSGs
					                   , l_blnLimitesManual
					                   , S
					                   , out Xm
					                   , ref Xmm
					                   , ref XmmN))
					{
						mivvalXmmGeneral = Xm;
						foreach (IDataGrupDiscreto TSD in l_aoDataGrupDiscretos)
						{
							// The one pooled mean is stored for every group, so AddShape and
							// DetectarFdC still find a center line per group.
							mcvvalXmms.Add (TSD as GrafContDataGrup, Xm);
							if (mioGrafContCalculadorDeDispersion != null)
								mioGrafContCalculadorDeDispersion.AsignarValXmm (TSD as GrafContDataGrup, Xm);
						}
					}
				}
				else
				{
					//Xm Fase II calculadas
					bool blnCalcular = false;
					if (mioDSDim.cvvalParams.TryGetValue ("Xm", out Xm))
					{
						blnCalcular = true;
					}
					
					mioDSDim.cvvalParams.TryGetValue ("Sigma", out S);

					if (blnCalcular && S > 0)
					{
						int nmin = Int32.MaxValue;
						if (mivnumObsPorSG != 0)
							nmin = mivnumObsPorSG;
						foreach (SG setp in l_aoSGs)
						{
							if (mivnumObsPorSG == 0)
							{
								if (setp.GetSGDim (mioDSDim).ivnumObs < nmin)
									nmin = setp.GetSGDim (mioDSDim).ivnumObs;
							}

							double Val = setp.GetSGDim (mioDSDim).ivvalXm;
							if (Val > mivvalDtYFin) mivvalDtYFin = Val;
							if (Val < mivvalDtYIni) mivvalDtYIni = Val;
							Xmm += Val;
							XmmN++;
						}
						if (Xm + 3 * S / Math.Sqrt (nmin) > mivvalDtYFin) mivvalDtYFin = Xm + 3 * S / Math.Sqrt (nmin);
						if (Xm - 3 * S / Math.Sqrt (nmin) < mivvalDtYIni) mivvalDtYIni = Xm - 3 * S / Math.Sqrt (nmin);
						if (XmmN > 0) mivvalXmmGeneral = Xmm / XmmN;
					}
				}
			}

			#endregion

			#region Detectar FdC
			// DetectarFdC runs last because it reads mcvvalXmms, mivvalDesvioStdCP and
			// mivnumObsPorSG as set above.
			DetectarFdC ();
			#endregion

			// A common size of 1 titles the axis with StatResources.Valores; any other value,
			// including the varying-size 0, uses StatResources.Promedios.
			if (mivnumObsPorSG == 1)
				mioEjeY.ivstrTitulo = StatResources.Valores;
			else
				mioEjeY.ivstrTitulo = StatResources.Promedios;
		}

		/// <summary>
		/// Averages the active subgroup means of vaoSGs into rivvalXmm and widens the Y range with
		/// each subgroup's mean, its specification limits and, unless limits are manual, its ±3σ
		/// band. Returns false, with rivvalXmm at 0, when no subgroup is active. rivvalS and
		/// rivvalN are a running sum and count shared with the caller across calls.
		/// </summary>
		private bool ReCalcularSet (SG[] vaoSGs
		                            , bool vivblnLimitesManual
		                            , double vivvalDesvStd
		                            , out double rivvalXmm
		                            , ref double rivvalS
		                            , ref double rivvalN)
		{
			bool blnXmmCalculado = false;
			rivvalXmm = 0;
			double Xm;
			double Xmm = 0;
			int n = 0;
			bool l_blnMostrarEspe = mioGrafContXmPref.ivblnMostrarEspe;
			eFormatoDatoDSDimN l_eFormatoDatoDSDim = ((IDSDimN)mioDSDim).ieFormatoDatoDSDimN;
			if (l_blnMostrarEspe)
			{
				if (mioDSDim.coEspeCVs == null)
				{
					l_blnMostrarEspe = false;
				}
			}

			foreach (SG setp in vaoSGs)
			{
				// Every subgroup widens the range with its mean, including inactive ones, so
				// hidden outliers still fit on the axis.
				Xm = setp.GetSGDim (mioDSDim).ivvalXm;
				if (Xm > mivvalDtYFin) mivvalDtYFin = Xm;
				if (Xm < mivvalDtYIni) mivvalDtYIni = Xm;
				if (l_blnMostrarEspe)
				{
					if (setp.ivnumIdxEspeEnDSDim >= 0)
					{
						EspeCV lEspeCV = mioDSDim.coEspeCVs[setp.ivnumIdxEspeEnDSDim];

						// For proportions only the upper specification limit, divided by 100,
						// affects the range, matching what AddShape draws. Other formats use the
						// nominal, upper and lower values.
						if (eFormatoDatoDSDimN.ProporcionP == l_eFormatoDatoDSDim)
						{
							#region EspeP
							if (lEspeCV.ivvalLSE != null)
							{
								if (lEspeCV.ivvalLSE.Value / 100 > mivvalDtYFin) mivvalDtYFin = lEspeCV.ivvalLSE.Value / 100;
								if (lEspeCV.ivvalLSE.Value / 100 < mivvalDtYIni) mivvalDtYIni = lEspeCV.ivvalLSE.Value / 100;
							}
							#endregion
						}
						else
						{
							#region Espe default
							if (lEspeCV.ivvalVN != null)
							{
								if (lEspeCV.ivvalVN.Value > mivvalDtYFin) mivvalDtYFin = lEspeCV.ivvalVN.Value;
								if (lEspeCV.ivvalVN.Value < mivvalDtYIni) mivvalDtYIni = lEspeCV.ivvalVN.Value;
							}

							if (lEspeCV.ivvalLSE != null)
							{
								if (lEspeCV.ivvalLSE.Value > mivvalDtYFin) mivvalDtYFin = lEspeCV.ivvalLSE.Value;
								if (lEspeCV.ivvalLSE.Value < mivvalDtYIni) mivvalDtYIni = lEspeCV.ivvalLSE.Value;
							}

							if (lEspeCV.ivvalLIE != null)
							{
								if (lEspeCV.ivvalLIE.Value > mivvalDtYFin) mivvalDtYFin = lEspeCV.ivvalLIE.Value;
								if (lEspeCV.ivvalLIE.Value < mivvalDtYIni) mivvalDtYIni = lEspeCV.ivvalLIE.Value;
							}

							#endregion
						}
					}
				}
				
				
				if (setp.ivblnActivo)
				{
					n++;
					Xmm += Xm;
					rivvalN += 1;
					rivvalS += Xm;
					if (!vivblnLimitesManual)
					{
						// With varying sizes each active subgroup adds its own band. A subgroup
						// with n = 0 adds none.
						if (mivnumObsPorSG == 0 && vivvalDesvStd > 0)
						{
							int nobs = setp.GetSGDim (mioDSDim).ivnumObs;
							if (nobs > 1)
							{
								if (Xm + 3 * vivvalDesvStd / Math.Sqrt (nobs) > mivvalDtYFin) mivvalDtYFin = Xm + 3 * vivvalDesvStd / Math.Sqrt (nobs);
								if (Xm - 3 * vivvalDesvStd / Math.Sqrt (nobs) < mivvalDtYIni) mivvalDtYIni = Xm - 3 * vivvalDesvStd / Math.Sqrt (nobs);
							}
							else if (setp.GetSGDim (mioDSDim).ivnumObs == 1)
							{
								if (Xm + 3 * vivvalDesvStd > mivvalDtYFin) mivvalDtYFin = Xm + 3 * vivvalDesvStd;
								if (Xm - 3 * vivvalDesvStd < mivvalDtYIni) mivvalDtYIni = Xm - 3 * vivvalDesvStd;
							}
						}
					}
				}
			}
			if (n > 0)
			{
				rivvalXmm = Xmm / n;
				blnXmmCalculado = true;

				if (!vivblnLimitesManual)
				{
					// With a fixed size a single band is placed around the average, after the
					// loop. A mean of 10 with σ = 2 and n = 4 widens the range to at least 7..13.
					if (mivnumObsPorSG > 0 && vivvalDesvStd > 0)
					{
						if (rivvalXmm + 3 * vivvalDesvStd / Math.Sqrt (mivnumObsPorSG) > mivvalDtYFin) mivvalDtYFin = rivvalXmm + 3 * vivvalDesvStd / Math.Sqrt (mivnumObsPorSG);
						if (rivvalXmm - 3 * vivvalDesvStd / Math.Sqrt (mivnumObsPorSG) < mivvalDtYIni) mivvalDtYIni = rivvalXmm - 3 * vivvalDesvStd / Math.Sqrt (mivnumObsPorSG);
					}
				}
			}

			return blnXmmCalculado;
		}
		/// <summary>
		/// Rebuilds mcoSGFdCs by testing each group's active subgroups against the group's center
		/// line and limits. Points beyond a limit are flagged directly. For the run rules, each
		/// active subgroup gets a compact index j (l_aoIdx maps it back to its tick), and per-rule
		/// flag arrays are then scanned for runs. A group is skipped when it has no center line or
		/// its sigma is not positive, even when limits are manual.
		/// </summary>
		private void DetectarFdC ()
		{
			double y1 = 0;
			double S = 0;
			double ySdt;
			double Limsup = 0, Liminf = 0;
			double Xm;
			List<eTipoFdC> lColFdC = null;
			SG l_setp;
			int nObs = 0;
			int numObsPorSG = 0;
			// The calculator's subgroup size wins over this chart's value. With 0, each subgroup's
			// own observation count is used.
			if (mioGrafContCalculadorDeDispersion != null)
				numObsPorSG = mioGrafContCalculadorDeDispersion.ivnumObsPorSG;
			else
				numObsPorSG = mivnumObsPorSG;
			mcoSGFdCs = new Dictionary<SG, List<eTipoFdC>> ();
			IDataGrupDiscreto[] l_aoDataGrupDiscretos = mioEjeX.aoDataGrupDiscretos;
			int[] l_aoIdx = null;
			bool[] limite_2s = null;
			bool[] limite_1s = null;
			bool[] limite_0s = null;
			bool[] limite_tend5 = null;
			bool[] limite_2sn = null;
			bool[] limite_1sn = null;
			bool[] limite_1s1n = null;
			bool[] limite_tend5n = null;

			bool isRuleSobreLimites = mioGrafContXmPref.ivblnEvaluarRuleSobreLimites;
			bool is2de3sobre2s = mioGrafContXmPref.ivblnEvaluarRule2de3sobre2s;
			bool is4de5sobre1s = mioGrafContXmPref.ivblnEvaluarRule4de5sobre1s;
			bool is8deUnLado = mioGrafContXmPref.ivblnEvaluarRule8deUnLado;
			bool isTendencia6 = mioGrafContXmPref.ivblnEvaluarRuleTendencia6;
			bool isSubSetsRelevantes = is2de3sobre2s | is4de5sobre1s | is8deUnLado | isTendencia6;

			bool blnLimitesManual = mioGrafContXmPref.ivblnLimitesManual;

			// Manual limits are used unchanged for every subgroup. Because the zones below are
			// derived from the upper limit, they then measure distance from the group's center
			// line to the manual upper limit.
			if (blnLimitesManual)
			{
				Liminf = mioGrafContXmPref.ivvalLICManual;
				Limsup = mioGrafContXmPref.ivvalLSCManual;
			}

			foreach (IDataGrupDiscreto l_DataGrupSet in l_aoDataGrupDiscretos)
			{
				bool CalcularDataGrup = false;
				S = 0;
				if (mioGrafContPref.ivblnFaseI)
				{
					if (mcvvalXmms.TryGetValue (l_DataGrupSet as GrafContDataGrup, out Xm))
						CalcularDataGrup = true;
					if (mioGrafContCalculadorDeDispersion == null)
						S = mivvalDesvioStdCP;
					else
						S = mioGrafContCalculadorDeDispersion.ivvalDesvioStdCP (l_DataGrupSet as GrafContDataGrup) ?? 0.0;
				}
				else
				{
					if (mioDSDim.cvvalParams.TryGetValue ("Xm", out Xm))
					{
						CalcularDataGrup = true;
					}
					else
					{
						if (mioDSDim.cvvalParams.TryGetValue (l_DataGrupSet.ivnumIdDataGrup + "_Xm", out Xm))
						{
							CalcularDataGrup = true;
						}
					}

					if (!mioDSDim.cvvalParams.TryGetValue ("Sigma", out S))
					{
						mioDSDim.cvvalParams.TryGetValue (l_DataGrupSet.ivnumIdDataGrup + "_Sigma", out S);
					}
				}
				if (CalcularDataGrup && S > 0)
				{
					if (isSubSetsRelevantes)
					{
						// Arrays are sized by tick count, the upper bound for j. Arrays for
						// disabled rules are not allocated and are never indexed.
						l_aoIdx = new int[l_DataGrupSet.aoTicks.Length];
						if (is2de3sobre2s)
						{
							limite_2s = new bool[l_DataGrupSet.aoTicks.Length];
							limite_2sn = new bool[l_DataGrupSet.aoTicks.Length];
						}
						if (is4de5sobre1s)
						{
							limite_1s = new bool[l_DataGrupSet.aoTicks.Length];
							limite_1sn = new bool[l_DataGrupSet.aoTicks.Length];
						}
						if (is8deUnLado)
						{
							limite_0s = new bool[l_DataGrupSet.aoTicks.Length];
							limite_1s1n = new bool[l_DataGrupSet.aoTicks.Length];
						}
						if (isTendencia6)
						{
							limite_tend5 = new bool[l_DataGrupSet.aoTicks.Length];
							limite_tend5n = new bool[l_DataGrupSet.aoTicks.Length];
						}
					}
					int j = 0;
					double XmA = 0;
					for (int t = 0; t < l_DataGrupSet.aoTicks.Length; t++)
					{
						l_setp = l_DataGrupSet.aoTicks[t] as SG;
						if (l_setp.ivblnActivo)
						{
							y1 = l_setp.GetSGDim (mioDSDim).ivvalXm;
							if (numObsPorSG > 0)
								nObs = numObsPorSG;
							else
								nObs = l_setp.GetSGDim(mioDSDim).ivnumObs;
							if (!blnLimitesManual)
							{
								// With Xm = 10, S = 2 and nObs = 4, the limits are 13 and 7.
								Limsup = Xm + 3 * S / Math.Sqrt (nObs);
								Liminf = Xm - 3 * S / Math.Sqrt (nObs);
							}
							if (isRuleSobreLimites)
							{
								if (y1 > Limsup)
								{
									if (!mcoSGFdCs.TryGetValue (l_setp, out lColFdC))
									{
										lColFdC = new List<eTipoFdC> ();
										mcoSGFdCs.Add (l_setp, lColFdC);
									}
									lColFdC.Add (eTipoFdC.PuntosFueraDeLCSuperior);
								}
								if (y1 < Liminf)
								{
									if (!mcoSGFdCs.TryGetValue (l_setp, out lColFdC))
									{
										lColFdC = new List<eTipoFdC> ();
										mcoSGFdCs.Add (l_setp, lColFdC);
									}
									lColFdC.Add (eTipoFdC.PuntosFueraDeLCInferior);
								}
							}
							
							if (isSubSetsRelevantes)
							{
								l_aoIdx[j] = t;
								
								if (is2de3sobre2s)
								{
									// ySdt is two thirds of the distance to the upper limit. For
									// 10 and 13 it is 2, so the upper zone is 12 < y < 13 and the
									// lower zone, by the same distance, is 7 < y < 8.
									ySdt = (Limsup - Xm) / 3 * 2;
									if (y1 > Xm+ySdt && y1 < Limsup) limite_2s[j] = true;
									if (y1 < Xm-ySdt && y1 > Liminf) limite_2sn[j] = true;
								}
								if (is4de5sobre1s)
								{
									// One third of the distance, 1 in the example, so flags mark y
									// > 11 or y < 9, with no outer bound.
									ySdt = (Limsup - Xm) / 3;
									if (y1 > Xm+ySdt) limite_1s[j] = true;
									if (y1 < Xm-ySdt) limite_1sn[j] = true;
								}
								if (is8deUnLado)
								{
									if (y1 > Xm) limite_0s[j] = true;
									if (y1 < Xm) limite_1s1n[j] = true;
								}
								// A rise or fall is measured against the previous active subgroup
								// of the same group. The first one, j = 0, is never flagged
								// because XmA has no earlier value.
								if (isTendencia6)
								{
									if (j > 0)
									{
										if (y1 > XmA) limite_tend5[j] = true;
										if (y1 < XmA) limite_tend5n[j] = true;
									}
									XmA = y1;
								}

								j++;
							}
						}
					}
					if (isSubSetsRelevantes)
					{
						if (is2de3sobre2s)
						{
							// Two-of-three scan. At a flagged t, if t−1 is flagged only t−1 is
							// marked; otherwise t−1 and t−2 are marked. The inner loop then marks
							// t onward while each point is flagged or at least two of the last
							// three are. Flags F T T F F mark indices 1, 2 and 3, then stop at 4.
							for (int t = 2; t < j; t++)
							{
								if (limite_2s[t])
								{
									if (limite_2s[t - 1] || limite_2s[t - 2])
									{
										if (limite_2s[t - 1])
										{
											l_setp = l_DataGrupSet.aoTicks[l_aoIdx[t - 1]] as SG;
											if (!mcoSGFdCs.TryGetValue (l_setp, out lColFdC))
											{
												lColFdC = new List<eTipoFdC> ();
												mcoSGFdCs.Add (l_setp, lColFdC);
											}
											lColFdC.Add (eTipoFdC.SubSetsReservados_2de3Sobre2s);
										}
										else
										{
											l_setp = l_DataGrupSet.aoTicks[l_aoIdx[t - 1]] as SG;
											if (!mcoSGFdCs.TryGetValue (l_setp, out lColFdC))
											{
												lColFdC = new List<eTipoFdC> ();
												mcoSGFdCs.Add (l_setp, lColFdC);
											}
											lColFdC.Add (eTipoFdC.SubSetsReservados_2de3Sobre2s);

											l_setp = l_DataGrupSet.aoTicks[l_aoIdx[t - 2]] as SG;
											if (!mcoSGFdCs.TryGetValue (l_setp, out lColFdC))
											{
												lColFdC = new List<eTipoFdC> ();
												mcoSGFdCs.Add (l_setp, lColFdC);
											}
											lColFdC.Add (eTipoFdC.SubSetsReservados_2de3Sobre2s);
										}

										while (t < j)
										{
											if (limite_2s[t])
											{
												l_setp = l_DataGrupSet.aoTicks[l_aoIdx[t]] as SG;
												if (!mcoSGFdCs.TryGetValue (l_setp, out lColFdC))
												{
													lColFdC = new List<eTipoFdC> ();
													mcoSGFdCs.Add (l_setp, lColFdC);
												}
												lColFdC.Add (eTipoFdC.SubSetsReservados_2de3Sobre2s);
												t++;
											}
											else
											{
												int cnt = 0;
												// The window is t, t−1 and t−2. Since t is unflagged
												// here, both earlier points must be flagged to keep
												// the run going.
												for (int tt = 0; tt <= 2; tt++)
													if (limite_2s[t - tt]) cnt++;
												if (cnt < 2) break;
												l_setp = l_DataGrupSet.aoTicks[l_aoIdx[t]] as SG;
												if (!mcoSGFdCs.TryGetValue (l_setp, out lColFdC))
												{
													lColFdC = new List<eTipoFdC> ();
													mcoSGFdCs.Add (l_setp, lColFdC);
												}
												lColFdC.Add (eTipoFdC.SubSetsReservados_2de3Sobre2s);
												t++;
											}
										}
									}
								}
							}

							// The same scan for the lower zone, with the same marking pattern and
							// the same flag type.
							for (int t = 2; t < j; t++)
							{
								if (limite_2sn[t])
								{
									if (limite_2sn[t - 1] || limite_2sn[t - 2])
									{
										if (limite_2sn[t - 1])
										{
											l_setp = l_DataGrupSet.aoTicks[l_aoIdx[t - 1]] as SG;
											if (!mcoSGFdCs.TryGetValue (l_setp, out lColFdC))
											{
												lColFdC = new List<eTipoFdC> ();
												mcoSGFdCs.Add (l_setp, lColFdC);
											}
											lColFdC.Add (eTipoFdC.SubSetsReservados_2de3Sobre2s);
										}
										else
										{
											l_setp = l_DataGrupSet.aoTicks[l_aoIdx[t - 1]] as SG;
											if (!mcoSGFdCs.TryGetValue (l_setp, out lColFdC))
											{
												lColFdC = new List<eTipoFdC> ();
												mcoSGFdCs.Add (l_setp, lColFdC);
											}
											lColFdC.Add (eTipoFdC.SubSetsReservados_2de3Sobre2s);

											l_setp = l_DataGrupSet.aoTicks[l_aoIdx[t - 2]] as SG;
											if (!mcoSGFdCs.TryGetValue (l_setp, out lColFdC))
											{
												lColFdC = new List<eTipoFdC> ();
												mcoSGFdCs.Add (l_setp, lColFdC);
											}
											lColFdC.Add (eTipoFdC.SubSetsReservados_2de3Sobre2s);
										}

										while (t < j)
										{
											if (limite_2sn[t])
											{
												l_setp = l_DataGrupSet.aoTicks[l_aoIdx[t]] as SG;
												if (!mcoSGFdCs.TryGetValue (l_setp, out lColFdC))
												{
													lColFdC = new List<eTipoFdC> ();
													mcoSGFdCs.Add (l_setp, lColFdC);
												}
												lColFdC.Add (eTipoFdC.SubSetsReservados_2de3Sobre2s);
												t++;
											}
											else
											{
												int cnt = 0;
												for (int tt = 0; tt <= 2; tt++)
													if (limite_2sn[t - tt]) cnt++;
												if (cnt < 2) break;
												l_setp = l_DataGrupSet.aoTicks[l_aoIdx[t]] as SG;
												if (!mcoSGFdCs.TryGetValue (l_setp, out lColFdC))
												{
													lColFdC = new List<eTipoFdC> ();
													mcoSGFdCs.Add (l_setp, lColFdC);
												}
												lColFdC.Add (eTipoFdC.SubSetsReservados_2de3Sobre2s);
												t++;
											}
										}
									}
								}
							}
						}

						if (is4de5sobre1s)
						{
							// Four-of-five scan. At a flagged t with at least four flagged among
							// t−4..t, the previous four are marked when t−4 is flagged, otherwise
							// the previous three. The inner loop then extends while t is flagged
							// or at least four of the last five are.
							for (int t = 4; t < j; t++)
							{
								if (limite_1s[t])
								{
									int cnt = 1;
									for (int tt = 1; tt <= 4; tt++)
										if (limite_1s[t - tt]) cnt++;

									if (cnt >= 4)
									{
										for (int tt = 1; tt <= (limite_1s[t - 4] ? 4 : 3); tt++)
										{
											l_setp = l_DataGrupSet.aoTicks[l_aoIdx[t - tt]] as SG;
											if (!mcoSGFdCs.TryGetValue (l_setp, out lColFdC))
											{
												lColFdC = new List<eTipoFdC> ();
												mcoSGFdCs.Add (l_setp, lColFdC);
											}
											lColFdC.Add (eTipoFdC.SubSetsReservados_4de5Sobre1s);
										}

										while (t < j)
										{
											if (limite_1s[t])
											{
												l_setp = l_DataGrupSet.aoTicks[l_aoIdx[t]] as SG;
												if (!mcoSGFdCs.TryGetValue (l_setp, out lColFdC))
												{
													lColFdC = new List<eTipoFdC> ();
													mcoSGFdCs.Add (l_setp, lColFdC);
												}
												lColFdC.Add (eTipoFdC.SubSetsReservados_4de5Sobre1s);
												t++;
											}
											else
											{
												cnt = 0;
												for (int tt = 0; tt <= 4; tt++)
													if (limite_1s[t - tt]) cnt++;
												if (cnt < 4) break;
												l_setp = l_DataGrupSet.aoTicks[l_aoIdx[t]] as SG;
												if (!mcoSGFdCs.TryGetValue (l_setp, out lColFdC))
												{
													lColFdC = new List<eTipoFdC> ();
													mcoSGFdCs.Add (l_setp, lColFdC);
												}
												lColFdC.Add (eTipoFdC.SubSetsReservados_4de5Sobre1s);
												t++;
											}
										}
									}
								}
							}

							// The same scan below the center line.
							for (int t = 4; t < j; t++)
							{
								if (limite_1sn[t])
								{
									int cnt = 1;
									for (int tt = 1; tt <= 4; tt++)
										if (limite_1sn[t - tt]) cnt++;

									if (cnt >= 4)
									{
										for (int tt = 1; tt <= (limite_1sn[t - 4] ? 4 : 3); tt++)
										{
											l_setp = l_DataGrupSet.aoTicks[l_aoIdx[t - tt]] as SG;
											if (!mcoSGFdCs.TryGetValue (l_setp, out lColFdC))
											{
												lColFdC = new List<eTipoFdC> ();
												mcoSGFdCs.Add (l_setp, lColFdC);
											}
											lColFdC.Add (eTipoFdC.SubSetsReservados_4de5Sobre1s);
										}

										while (t < j)
										{
											if (limite_1sn[t])
											{
												l_setp = l_DataGrupSet.aoTicks[l_aoIdx[t]] as SG;
												if (!mcoSGFdCs.TryGetValue (l_setp, out lColFdC))
												{
													lColFdC = new List<eTipoFdC> ();
													mcoSGFdCs.Add (l_setp, lColFdC);
												}
												lColFdC.Add (eTipoFdC.SubSetsReservados_4de5Sobre1s);
												t++;
											}
											else
											{
												cnt = 0;
												for (int tt = 0; tt <= 4; tt++)
													if (limite_1sn[t - tt]) cnt++;
												if (cnt < 4) break;
												l_setp = l_DataGrupSet.aoTicks[l_aoIdx[t]] as SG;
												if (!mcoSGFdCs.TryGetValue (l_setp, out lColFdC))
												{
													lColFdC = new List<eTipoFdC> ();
													mcoSGFdCs.Add (l_setp, lColFdC);
												}
												lColFdC.Add (eTipoFdC.SubSetsReservados_4de5Sobre1s);
												t++;
											}
										}
									}
								}
							}
						}

						if (is8deUnLado)
						{
							// Eight-on-one-side scan: t and the seven before it must all be
							// flagged. The seven are marked, then the run is followed while each
							// next point stays flagged, stopping at the first that is not.
							for (int t = 7; t < j; t++)
							{
								if (limite_0s[t])
								{
									bool cumple = true;
									for (int tt = 1; tt <= 7; tt++)
									{
										if (!limite_0s[t - tt])
										{
											cumple = false;
											break;
										}
									}

									if (cumple)
									{
										for (int tt = 1; tt <= 7; tt++)
										{
											l_setp = l_DataGrupSet.aoTicks[l_aoIdx[t - tt]] as SG;
											if (!mcoSGFdCs.TryGetValue (l_setp, out lColFdC))
											{
												lColFdC = new List<eTipoFdC> ();
												mcoSGFdCs.Add (l_setp, lColFdC);
											}
											lColFdC.Add (eTipoFdC.SubSetsReservados_8deUnLado);
										}

										while (t < j)
										{
											if (limite_0s[t])
											{
												l_setp = l_DataGrupSet.aoTicks[l_aoIdx[t]] as SG;
												if (!mcoSGFdCs.TryGetValue (l_setp, out lColFdC))
												{
													lColFdC = new List<eTipoFdC> ();
													mcoSGFdCs.Add (l_setp, lColFdC);
												}
												lColFdC.Add (eTipoFdC.SubSetsReservados_8deUnLado);
												t++;
											}
											else
											{
												break;
											}
										}
									}
								}
							}

							// The same scan for points below the center line.
							for (int t = 7; t < j; t++)
							{
								if (limite_1s1n[t])
								{
									bool cumple = true;
									for (int tt = 1; tt <= 7; tt++)
									{
										if (!limite_1s1n[t - tt])
										{
											cumple = false;
											break;
										}
									}

									if (cumple)
									{
										for (int tt = 1; tt <= 7; tt++)
										{
											l_setp = l_DataGrupSet.aoTicks[l_aoIdx[t - tt]] as SG;
											if (!mcoSGFdCs.TryGetValue (l_setp, out lColFdC))
											{
												lColFdC = new List<eTipoFdC> ();
												mcoSGFdCs.Add (l_setp, lColFdC);
											}
											lColFdC.Add (eTipoFdC.SubSetsReservados_8deUnLado);
										}

										while (t < j)
										{
											if (limite_1s1n[t])
											{
												l_setp = l_DataGrupSet.aoTicks[l_aoIdx[t]] as SG;
												if (!mcoSGFdCs.TryGetValue (l_setp, out lColFdC))
												{
													lColFdC = new List<eTipoFdC> ();
													mcoSGFdCs.Add (l_setp, lColFdC);
												}
												lColFdC.Add (eTipoFdC.SubSetsReservados_8deUnLado);
												t++;
											}
											else
											{
												break;
											}
										}
									}
								}
							}
						}

						if (isTendencia6)
						{
							// Trend scan: t and t−1..t−4 must all be rises, which means six points
							// in a row. t−1..t−5 are marked, including the starting point, then
							// the run is followed while rises continue. Marks use the
							// SubSetsReservados_8deUnLado type.
							for (int t = 5; t < j; t++)
							{
								if (limite_tend5[t])
								{
									bool cumple = true;
									for (int tt = 1; tt <= 4; tt++)
									{
										if (!limite_tend5[t - tt])
										{
											cumple = false;
											break;
										}
									}

									if (cumple)
									{
										for (int tt = 1; tt <= 5; tt++)
										{
											l_setp = l_DataGrupSet.aoTicks[l_aoIdx[t - tt]] as SG;
											if (!mcoSGFdCs.TryGetValue (l_setp, out lColFdC))
											{
												lColFdC = new List<eTipoFdC> ();
												mcoSGFdCs.Add (l_setp, lColFdC);
											}
											lColFdC.Add (eTipoFdC.SubSetsReservados_8deUnLado);
										}

										while (t < j)
										{
											if (limite_tend5[t])
											{
												l_setp = l_DataGrupSet.aoTicks[l_aoIdx[t]] as SG;
												if (!mcoSGFdCs.TryGetValue (l_setp, out lColFdC))
												{
													lColFdC = new List<eTipoFdC> ();
													mcoSGFdCs.Add (l_setp, lColFdC);
												}
												lColFdC.Add (eTipoFdC.SubSetsReservados_8deUnLado);
												t++;
											}
											else
											{
												break;
											}
										}
									}
								}
							}

							// The same scan for six points falling in a row.
							for (int t = 5; t < j; t++)
							{
								if (limite_tend5n[t])
								{
									bool cumple = true;
									for (int tt = 1; tt <= 4; tt++)
									{
										if (!limite_tend5n[t - tt])
										{
											cumple = false;
											break;
										}
									}

									if (cumple)
									{
										for (int tt = 1; tt <= 5; tt++)
										{
											l_setp = l_DataGrupSet.aoTicks[l_aoIdx[t - tt]] as SG;
											if (!mcoSGFdCs.TryGetValue (l_setp, out lColFdC))
											{
												lColFdC = new List<eTipoFdC> ();
												mcoSGFdCs.Add (l_setp, lColFdC);
											}
											lColFdC.Add (eTipoFdC.SubSetsReservados_8deUnLado);
										}

										while (t < j)
										{
											if (limite_tend5n[t])
											{
												l_setp = l_DataGrupSet.aoTicks[l_aoIdx[t]] as SG;
												if (!mcoSGFdCs.TryGetValue (l_setp, out lColFdC))
												{
													lColFdC = new List<eTipoFdC> ();
													mcoSGFdCs.Add (l_setp, lColFdC);
												}
												lColFdC.Add (eTipoFdC.SubSetsReservados_8deUnLado);
												t++;
											}
											else
											{
												break;
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Phase-I center line for a group, or null when the group has none. Requires ReCalcular to
		/// have run, since mcvvalXmms is otherwise null.
		/// </summary>
		public double? ivvalXmm (GrafContDataGrup vioGrup)
		{
			if (mcvvalXmms.ContainsKey (vioGrup))
				return mcvvalXmms[vioGrup];
			else
				return null;
		}
		/// <summary>
		/// Returns the manual limit when manual limits are on. Otherwise it returns center plus
		/// 3σ/√n only with a common size; for example 10 + 3·2/√4 = 13. Null when sizes vary, the
		/// group has no mean or sigma is not positive. Sigma always comes from
		/// mioGrafContCalculadorDeDispersion here.
		/// </summary>
		public double? ivvalLSC (GrafContDataGrup vioGrup)
		{
			if (ivblnLimitesManual)
			{
				return ivvalLSCManual;
			}
			else
			{
				double S = mioGrafContCalculadorDeDispersion.ivvalDesvioStdCP(vioGrup) ?? 0.0;
				if (mivnumObsPorSG > 0 && mcvvalXmms.ContainsKey (vioGrup) && S > 0)
				{
					if (mivnumObsPorSG == 1)
					{
						return mcvvalXmms[vioGrup] + 3 * S;
					}
					else
					{
						return mcvvalXmms[vioGrup] + 3 * S / Math.Sqrt (mivnumObsPorSG);
					}
				}
				else
					return default (double?);
			}
		}
		/// <summary>
		/// Manual center when manual limits are on, else the phase-I mean from ivvalXmm, which is
		/// null for groups without one.
		/// </summary>
		public double? ivvalLC (GrafContDataGrup vioGrup)
		{
			if (ivblnLimitesManual)
			{
				return ivvalLCManual;
			}
			else
			{
				return ivvalXmm (vioGrup);
			}
		}
		/// <summary>
		/// Mirror of ivvalLSC below the center line: 10 − 3·2/√4 = 7, with the same null cases and
		/// the same sigma source.
		/// </summary>
		public double? ivvalLIC (GrafContDataGrup vioGrup)
		{
			double S = 0;
			
			if (ivblnLimitesManual)
			{
				return ivvalLICManual;
			}
			else
			{
				S = mioGrafContCalculadorDeDispersion.ivvalDesvioStdCP(vioGrup) ?? 0.0;
				if (mivnumObsPorSG > 0 && mcvvalXmms.ContainsKey (vioGrup) && S > 0)
				{
					if (mivnumObsPorSG == 1)
					{
						return mcvvalXmms[vioGrup] - 3 * S;
					}
					else
					{
						return mcvvalXmms[vioGrup] - 3 * S / Math.Sqrt (mivnumObsPorSG);
					}
				}
				else
					return default (double?);
			}
		}
		/// <summary>
		/// Set by ReCalcular; null until then, or when no mean could be formed.
		/// </summary>
		public double? ivvalXmmGeneral
		{
			get { return mivvalXmmGeneral; }
		}		
		public override Dictionary<SG, List<eTipoFdC>> coSGFdCs
		{
			get { return mcoSGFdCs; }
		}
		/// <summary>
		/// The name comes from the chart type table: XInd when the common size is 1, otherwise X,
		/// including when sizes vary.
		/// </summary>
		public override string ivstrTipoGrafCont
		{
			get
			{
				if (mivnumObsPorSG == 1)
					return VeTipoGrafConts.coVeTipoGrafConts[eTipoGrafCont.XInd].ivnom;
				else
					return VeTipoGrafConts.coVeTipoGrafConts[eTipoGrafCont.X].ivnom;
			}
		}

		#region INotifyPropertyChanged
		

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Raises PropertyChanged only when a handler is attached.
		/// </summary>
		private void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion

		#region IGrafContXmPref
		/// <summary>
		/// Rule switches only change the preference and notify. New results appear after the next
		/// ReCalcular rebuilds mcoSGFdCs.
		/// </summary>
		public bool ivblnEvaluarRuleSobreLimites
		{
			get { return mioGrafContXmPref.ivblnEvaluarRuleSobreLimites; }
			set
			{
				mioGrafContXmPref.ivblnEvaluarRuleSobreLimites = value;
				OnPropertyChanged("ivblnEvaluarRuleSobreLimites");
			}
		}
		public bool ivblnEvaluarRule2de3sobre2s
		{
			get { return mioGrafContXmPref.ivblnEvaluarRule2de3sobre2s; }
			set
			{
				mioGrafContXmPref.ivblnEvaluarRule2de3sobre2s = value;
				OnPropertyChanged("ivblnEvaluarRule2de3sobre2s");
			}
		}
		
		public bool ivblnEvaluarRule4de5sobre1s
		{
			get { return mioGrafContXmPref.ivblnEvaluarRule4de5sobre1s; }
			set
			{
				mioGrafContXmPref.ivblnEvaluarRule4de5sobre1s = value;
				OnPropertyChanged("ivblnEvaluarRule4de5sobre1s");
			}
		}

		public bool ivblnEvaluarRule8deUnLado
		{
			get { return mioGrafContXmPref.ivblnEvaluarRule8deUnLado; }
			set
			{
				mioGrafContXmPref.ivblnEvaluarRule8deUnLado = value;
				OnPropertyChanged("ivblnEvaluarRule8deUnLado");
			}
		}

		public bool ivblnEvaluarRuleTendencia6
		{
			get { return mioGrafContXmPref.ivblnEvaluarRuleTendencia6; }
			set
			{
				mioGrafContXmPref.ivblnEvaluarRuleTendencia6 = value;
				OnPropertyChanged("ivblnEvaluarRuleTendencia6");
			}
		}

		public void AsignarLimitesManual (double vivvalLIC, double vivvalLC, double vivvalLSC)
		{
			mioGrafContXmPref.AsignarLimitesManual (vivvalLIC, vivvalLC, vivvalLSC);
			ivblnFaseI = false;

			OnPropertyChanged ("ivvalLICManual");
			OnPropertyChanged ("ivvalLCManual");
			OnPropertyChanged ("ivvalLSCManual");
		}

		public bool ivblnLimitesManual
		{
			get { return mioGrafContXmPref.ivblnLimitesManual; }
			set
			{
				mioGrafContXmPref.ivblnLimitesManual = value;
				OnPropertyChanged("ivblnLimitesManual");
			}
		}
		public double ivvalLICManual
		{
			get { return mioGrafContXmPref.ivvalLICManual; }
		}
		public double ivvalLCManual
		{
			get { return mioGrafContXmPref.ivvalLCManual; }
		}
		public double ivvalLSCManual
		{
			get { return mioGrafContXmPref.ivvalLSCManual; }
		}
		/// <summary>
		/// Does nothing when the value is unchanged. Otherwise it invalidates measure and arrange
		/// so Medir and AddShape run again. Unlike ivblnMostrarLabelsEspe it does not clear
		/// mcvvalXmms, so the Y range is not recomputed.
		/// </summary>
		public bool ivblnMostrarEspe
		{
			get { return mioGrafContXmPref.ivblnMostrarEspe; }
			set
			{
				if (mioGrafContXmPref.ivblnMostrarEspe == value) return;
				mioGrafContXmPref.ivblnMostrarEspe = value;
				this.InvalidateMeasure();
				this.InvalidateArrange();
				OnPropertyChanged("ivblnMostrarEspe");
			}
		}
		/// <summary>
		/// Clearing mcvvalXmms makes the next Medir run ReCalcular, so the Y range, center lines
		/// and flags are rebuilt.
		/// </summary>
		public bool ivblnMostrarLabelsEspe
		{
			get { return mioGrafContXmPref.ivblnMostrarLabelsEspe; }
			set
			{
				mioGrafContXmPref.ivblnMostrarLabelsEspe = value;
				OnPropertyChanged("ivblnMostrarLabelsEspe");
				mcvvalXmms = null;
				this.InvalidateMeasure();
				this.InvalidateArrange();
			}
		}
		#endregion

		#region IGrafContXmStyle
		/// <summary>
		/// Changes the color in the style object and notifies. The pen used for specification lines
		/// is read from that object at drawing time.
		/// </summary>
		public System.Windows.Media.Color ioClrLineasEspe
		{
			get { return mioGrafContXmStyle.ioClrLineasEspe; }
			set
			{
				mioGrafContXmStyle.ioClrLineasEspe = value;
				OnPropertyChanged("ioClrLineasEspe");
			}
		}
		#endregion

		#region ICyladorChartData
		/// <summary>
		/// Records the chart into an EMF file at a temporary path and returns that path. A form's
		/// Graphics supplies the reference device context for the metafile. The chart is arranged
		/// at the requested size with zero axis spaces, then the shown axes and every shape in
		/// mcoDrShapes render into the metafile's Graphics.
		/// </summary>
		public string ivstrEMFDeCyladorDV (double vivvalWidth, double vivvalHeight)
		{
			string l_strEmfPath = Selriro.MileVex.UiBrDc.TmpFileMgr.GetTmpFile ()+".emf";
			System.Windows.Forms.Form l_formulario = new System.Windows.Forms.Form ();
			System.Drawing.Graphics l_g = l_formulario.CreateGraphics ();
			System.Drawing.Imaging.Metafile lmtf = new System.Drawing.Imaging.Metafile (l_strEmfPath, l_g.GetHdc ());
			System.Drawing.Graphics lg = System.Drawing.Graphics.FromImage (lmtf);
			
			lg.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
			lg.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			lg.TextContrast = 1;
			((ICyladorChartData) this).Arrange(new System.Windows.Rect(0, 0, vivvalWidth, vivvalHeight), 0 , 0, 0,0);
			
			if (mioGrafContPref.ivblnMostrarEjeX) mioEjeX.Render(lg);
			if (mioGrafContPref.ivblnMostrarEjeY) mioEjeY.Render(lg);

			foreach (CyladorShape eachDShape in mcoDrShapes) eachDShape.Render (lg);

			// Disposing the metafile's Graphics first ends recording before the metafile is
			// closed. The reference device context is released only after both are disposed.
			lg.Dispose ();
			lmtf.Dispose ();
			l_g.ReleaseHdc ();
			l_g.Dispose ();
			return l_strEmfPath;
		}
		/// <summary>
		/// Arranges to the target rectangle with zero axis spaces, then renders the shown axes and
		/// every shape, in list order, onto the report canvas.
		/// </summary>
		public void Render(Siberix.Report.ICanvas vioCanvas, System.Windows.Rect vioRect)
		{
			((ICyladorChartData) this).Arrange(vioRect, 0.0, 0.0, 0.0, 0.0);
			if (mioGrafContPref.ivblnMostrarEjeX) mioEjeX.Render(vioCanvas);
			if (mioGrafContPref.ivblnMostrarEjeY) mioEjeY.Render(vioCanvas);

			foreach (CyladorShape eachDShape in mcoDrShapes) eachDShape.Render(vioCanvas);
		}
		#endregion
	}
}
