/*
 * Lays out and draws a group of charts that share one horizontal discrete X axis. A data manager
 * supplies data groups and dimensions; active groups with the same id are merged, and one ensemble
 * is built per dimension on the shared axis. The ensembles are stacked vertically above the axis,
 * with a header band naming each visible data group when the manager returned more than one. Most
 * members read the manager or the lists it fills, so AsignarMgr, or the constructor taking a
 * manager, must run first. MeasureOverride gathers the axis height and side margins into fields
 * that ArrangeOverride consumes, and ArrangeOverride rebuilds the background and header shapes
 * that OnRender and the other Render overloads draw. Mouse drags select axis ticks and raise
 * GrafContGrupSel, and hovering shows the observations of the tick under the pointer.
 */
using TextAlignment = System.Windows.TextAlignment;
#region usings...
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Documents;
using System.Windows.Annotations;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Selriro.ZalsaVik.Graphics.Shapes;
using Selriro.ZalsaVik.Graphics.Charting;
using Selriro.MileVex.UiBr;
using Selriro.ZalsaVik.Wpf;
using Selriro.MileVex.UiBrDc;
using Selriro.MileVex.UiBrDc.Stat;
using Selriro.MileVex.UiBrDc.Stat.UniV;
using Selriro.MileVex.UiBrDc.Stat.Spc;
using Siberix.Report;

using System.Windows.Media.Animation;
# endregion

namespace Selriro.ZalsaVik.Graphics.Charting
{
	public sealed partial class GrafContGrup : FrameworkElement, IGrafContGrupStyle, IGrafContGrupPref, IGrafContEnsamblePref, IGrafContPref, INotifyPropertyChanged, ICyladorChart
	{
		#region duplicadores principales
		/// <summary>
		/// Data groups actually charted: only the active originals, merged so each ivnumIdDataGrup
		/// appears once, in ascending id order. Rebuilt by ConcatenarYReconstruirDataGrups; null
		/// until the first Preparar that gets that far.
		/// </summary>
		private List<GrafContDataGrup> mcoGrafContDataGrups;
		/// <summary>
		/// Data groups exactly as the manager's Preparar returned them, inactive ones included;
		/// every rebuild regroups from this list.
		/// </summary>
		private List<GrafContDataGrup> mcoGrafContDataGrupOriginales;
		/// <summary>
		/// Dimensions returned by the manager; each one becomes one GrafContEnsamble in the stack.
		/// </summary>
		private List<GrafContDataDSDimN> mcoDSDims;
		/// <summary>
		/// Returns a new array on each read, so callers can reorder or replace entries without
		/// touching the internal list.
		/// </summary>
		public GrafContDataGrup[] aoGrafContDataGrups
		{
			get 
			{
				GrafContDataGrup[] loRe = new GrafContDataGrup[mcoGrafContDataGrups.Count];
				if (mcoGrafContDataGrups.Count > 0) mcoGrafContDataGrups.CopyTo(loRe, 0); 
				return loRe;
			}
			
		}
		public GrafContDataGrup[] aoGrafContDataGrupOriginales
		{
			get 
			{
				GrafContDataGrup[] loRe = new GrafContDataGrup[mcoGrafContDataGrupOriginales.Count];
				if (mcoGrafContDataGrupOriginales.Count > 0) mcoGrafContDataGrupOriginales.CopyTo(loRe, 0); 
				return loRe;
			}
			
		}
		/// <summary>
		/// The filters belong to the manager; these two properties only read through to it.
		/// </summary>
		public Flts coFlts { get { return mioMgr.coFlts; } }
		public FltFecha ioFltFecha { get { return mioMgr.ioFltFecha; } }
		#endregion
		
		#region visuales
		/// <summary>
		/// Header shapes, a rounded rectangle plus its label for each visible data group. Cleared
		/// and rebuilt on every ArrangeOverride and drawn before the axis.
		/// </summary>
		private List<CyladorShape> mcoDrShapes = new List<CyladorShape>();
		#endregion
		
		#region publicos
		public object ioTag;
		#endregion
		#region Manager
		private IGrafContGrupDataMgr mioMgr = null;
		#endregion Manager
		
		/// <summary>
		/// Ensembles in stacking order, top to bottom. Each is also a visual and logical child, so
		/// changes must go through Add and Remove to keep the trees in step.
		/// </summary>
		private ObservableCollection<GrafContEnsamble> mcoGrafContEnsambles = new ObservableCollection<GrafContEnsamble>();

		#region Eje X únicamente, porque eje Y depende del GrafContEnsamble
		/// <summary>
		/// Shared by every ensemble: it is handed to each one when that ensemble is built, and
		/// GetVisualChild returns it as child 0.
		/// </summary>
		EjeDiscreto mioEjeX = null;
		#endregion
		
		#region Pinceles rectángulo de fondo
		
		/// <summary>
		/// Background rectangle sized to the whole element. It is recreated in every
		/// ArrangeOverride, so OnRender relies on an arrange having happened first.
		/// </summary>
		private DrRectangle mioDrFondo = null;

		#endregion Pinceles rectángulo de fondo

		#region Variables para medición
		/// <summary>
		/// Axis height and left and right margins in pixels. MeasureOverride accumulates them;
		/// ArrangeOverride and CrearShape consume them, so an arrange without a preceding measure
		/// uses the previous values.
		/// </summary>
		private double mivvalPxAltoEje = 0;
		private double mivvalPxDerechaEje = 0;
		private double mivvalPxIzquierdaEje = 0;
		#endregion

		#region Asignación del Mgr, sin el mismo no sirve el GrafContGrup
		#region Constructores
		/// <summary>
		/// Creates the default style and preferences before anything reads them. With no manager
		/// yet, the element charts nothing until AsignarMgr runs.
		/// </summary>
		public GrafContGrup()
		{
			mioGrafContGrupStyle = new GrafContGrupStyle(true);
			mioGrafContGrupPref = new GrafContGrupPref(true);
			
			MouseDown += EjeDVContainer_MouseDown;
			MouseMove += EjeDVContainer_MouseMove;
			MouseUp += EjeDVContainer_MouseUp;
			// A single tooltip object is reused for hover observations; MouseMove only changes its
			// Content and IsOpen. It stays up for 3000 ms once shown.
			ToolTip = new ToolTip();
			ToolTipService.SetShowDuration(this, 3000);
		}
		public GrafContGrup(IGrafContGrupDataMgr vioMgr) : this()
		{
			AsignarMgr(vioMgr);
		}
		#endregion
		/// <summary>
		/// Stores the manager and builds everything from it through Preparar. Preparar's boolean
		/// result is not passed on to the caller.
		/// </summary>
		public void AsignarMgr(IGrafContGrupDataMgr vioMgr)
		{
			InvalidateMeasure();InvalidateArrange(); InvalidateVisual();
			mioMgr = vioMgr;

			Preparar(eTipoPreparacion.Interactiva);
			if (mcoGrafContDataGrups == null || mcoGrafContDataGrups.Count == 0) return;
			
			#region Inicialización
			if (mcoDSDims.Count == 0)
			{
			}
			#endregion
			
			
		}
		/// <summary>
		/// Asks the manager for data groups and dimensions under the current criterion, then
		/// rebuilds the whole chart from them. Returns false without touching the ensembles when
		/// the manager returns no group list or no dimensions. In the second case the originals and
		/// info strings have already been replaced.
		/// </summary>
		private bool Preparar(eTipoPreparacion vieTipoPreparacion)
		{
			string lostrInfoAdicional = mioGrafContGrupPref.ivstrInfoAdicionalDataGrup;
			string lostrLngInfoAdicional = mioGrafContGrupPref.ivstrLngInfoAdicionalDataGrup;
			List<GrafContDataGrup> lioGrafContDataGrups;
			// The two info strings go in and come back by ref, so the manager can change them.
			// mcoDSDims is assigned directly as an out argument, even when the method then returns
			// false.
			mioMgr.Preparar(mioGrafContGrupPref.ivcodCriterioDataGrup, ref lostrInfoAdicional, ref lostrLngInfoAdicional,
			                out lioGrafContDataGrups, out mcoDSDims, vieTipoPreparacion);

			if (lioGrafContDataGrups == null) return false;
			
			
			mcoGrafContDataGrupOriginales = lioGrafContDataGrups;
			mioGrafContGrupPref.ivstrInfoAdicionalDataGrup = lostrInfoAdicional;
			// Only the language string is compared before notifying; the plain info string is
			// stored without a PropertyChanged.
			if (mioGrafContGrupPref.ivstrLngInfoAdicionalDataGrup != lostrLngInfoAdicional)
			{
				mioGrafContGrupPref.ivstrLngInfoAdicionalDataGrup = lostrLngInfoAdicional;
				OnPropertyChanged("ivstrLngInfoAdicionalDataGrup");
			}
				
			
			if (mcoDSDims.Count == 0) return false;
			
			//reinicializamos todas las variables relacionadas con la lista de GrafContEnsamble
			GrafContEnsamble lioHE = null;
			if (mcoGrafContEnsambles.Count > 0)
			{
				// Walks backwards because Remove deletes from the collection being indexed. Every
				// old ensemble leaves the visual and logical trees before new ones are added.
				for (int i = mcoGrafContEnsambles.Count - 1; i >= 0; i--)
				{
					lioHE = mcoGrafContEnsambles[i];
					Remove(lioHE);
				}
			}
			
			// Title and subtitle are always taken from the manager here, overwriting values set
			// through ivstrTitulo or ivstrSubTitulo, and no PropertyChanged is raised for them.
			mioGrafContGrupPref.ivstrTitulo = mioMgr.ivstrTitulo;
			mioGrafContGrupPref.ivstrSubTitulo = mioMgr.ivstrSubTitulo;
			// Each original group reports id or activation changes through this handler, which
			// rebuilds the ensembles.
			foreach (GrafContDataGrup lioDG in mcoGrafContDataGrupOriginales)
			{
				lioDG.ivnumIdDataGrupOActivacionChanged += lioDG_ivnumDataGrupOActivacionChanged;//se debe añadir este evento para anticiparse a los eventos que tiene el grafcont 
				//(muerte del grafcont)
			}
			OnPropertyChanged("aoGrafContDataGrupOriginales");
			
			//Nos aseguramos que hacemos el cálculo correcto de mioEjeX, aun cuando los "Data/InfoAdicional" no hayan variado nada de nada
			ConcatenarYReconstruirDataGrups();
			
			return true;
		}
		/// <summary>
		/// Runs when any data group changes its id or its active flag. It drops every ensemble and
		/// regroups from the originals, so a group switched off disappears and a group moved to
		/// another id is merged with that id's groups. Measure is invalidated because the axis
		/// ticks and margins come from the new grouping.
		/// </summary>
		void lioDG_ivnumDataGrupOActivacionChanged(IDataGrup vioGrafContDataGrup, int vivnumIdDataGrupOld, int vivnumIdDataGrupNew, bool vivblnActivo)
		{
			#region En un DataGrup se ha cambiado el flag de activo
			//reinicializamos todas las variables relacionadas con la lista de GrafContEnsamble
			GrafContEnsamble lioHE = null;
			if (mcoGrafContEnsambles.Count > 0)
			{
				for (int i = mcoGrafContEnsambles.Count - 1; i >= 0; i--)
				{
					lioHE = mcoGrafContEnsambles[i];
					Remove(lioHE);
				}
			}
			
			ConcatenarYReconstruirDataGrups();
			InvalidateMeasure(); InvalidateVisual();
			#endregion
		}
		/// <summary>
		/// Groups the active originals by ivnumIdDataGrup, merges groups sharing an id, builds or
		/// resets the X axis on the result, and creates one ensemble per dimension. Example: active
		/// originals a, b, c with ids 3, 1, 3 give keys 1 → [b] and 3 → [a, c], so the result is
		/// [b, merge of a and c].
		/// </summary>
		private void ConcatenarYReconstruirDataGrups()
		{
			
			#region Concatenar dataGrupos
			// SortedDictionary keeps the keys ascending, which fixes the order of the groups
			// handed to the axis and ensembles regardless of the manager's order.
			SortedDictionary<int, List<GrafContDataGrup>> lioDicDataGrups =new SortedDictionary<int, List<GrafContDataGrup>>(); 
			foreach (GrafContDataGrup lioDG in mcoGrafContDataGrupOriginales)
			{
				if (lioDG.ivblnActivo)
				{
					List<GrafContDataGrup> lioLista = null;
					if (lioDicDataGrups.TryGetValue(lioDG.ivnumIdDataGrup, out lioLista))
					{
						lioLista.Add(lioDG);  
					}
					else
					{
						lioLista = new List<GrafContDataGrup>();
						lioLista.Add(lioDG);
						lioDicDataGrups.Add(lioDG.ivnumIdDataGrup, lioLista);
					}
				}
			}
			
			mcoGrafContDataGrups = new List<GrafContDataGrup>();
			foreach (KeyValuePair<int, List<GrafContDataGrup>> lioKV in lioDicDataGrups)
			{
				List<GrafContDataGrup> lioLista = lioKV.Value;
				if (lioLista.Count == 1) mcoGrafContDataGrups.Add(lioLista[0]);
				else
				{
					// The merge starts from the first group's SGs, name and preferences, then
					// appends the data of each later group in list order. Only this merged object,
					// not its sources, is charted, so it needs its own change handler.
					GrafContDataGrup lioDGAux = new GrafContDataGrup(lioLista[0].aoSGs, lioLista[0].ivnomDataGrup, lioLista[0].ioGrafContDataGrupPref);
					for (int i = 1; i < lioLista.Count; i++)
					{
						lioDGAux.AddInfoDeDataGrup(lioLista[i]);
					}
					lioDGAux.ivnumIdDataGrupOActivacionChanged += lioDG_ivnumDataGrupOActivacionChanged;//se debe añadir este evento para anticiparse a los eventos que tiene el grafcont
					mcoGrafContDataGrups.Add(lioDGAux);
				}
			}
			// With no active group, the axis and ensembles are not rebuilt. Both callers have
			// already removed every ensemble, so nothing is charted.
			if (mcoGrafContDataGrups.Count == 0) return;
			#endregion
			
			#region Datos EjeX
			// On first creation the axis shows at most 25 ticks, scrolled to the end. With 40
			// ticks it shows ticks 15 to 39 (ivnumTickDesde 15, ivnumTicksVisibles 25).
			int lionumTicksVisiblesIniciales = 25;
			if (mioEjeX == null)
			{
				mioEjeX = new EjeDiscreto(mcoGrafContDataGrups.ToArray());
				((IEjePref)mioEjeX).ieEjeOrientacion = eEjeOrientacion.HorizontalInferior;
				((IEjePref)mioEjeX).ivvalAnguloFontRespectoAHorizontal = 60;
				mioEjeX.ivvalFontSizeLabel = 10;
				if (mioEjeX.aoTicks.Length > lionumTicksVisiblesIniciales)
				{
					mioEjeX.ivnumTicksVisibles = lionumTicksVisiblesIniciales;
					mioEjeX.ivnumTickDesde = mioEjeX.aoTicks.Length - lionumTicksVisiblesIniciales;
				}
				((IEjePref)mioEjeX).ivblnGridLineas = true;
				// The axis joins the visual and logical trees only once; later rebuilds reuse this
				// instance through ResetTicks.
				AddVisualChild(mioEjeX);
				AddLogicalChild(mioEjeX);
			}
			else mioEjeX.ResetTicks(mcoGrafContDataGrups.ToArray());
			#endregion
			
			GrafContEnsamble lioGCE = null;
			foreach (GrafContDataDSDimN lioDSDim in mcoDSDims)
			{
				// Every ensemble receives the same merged group list and the shared axis instance.
				lioGCE = GrafContDataDSDimN.ioGrafContEnsambleEstandar(lioDSDim, mcoGrafContDataGrups, mioEjeX);
				Add(lioGCE);
			}
			// coInfos is computed from the ensembles, so listeners are told to re-read it only
			// after the new ensembles exist.
			OnPropertyChanged("coInfos");
			
			OnPropertyChanged("aoGrafContDataGrups");
			
			
		}
		/// <summary>
		/// Asks each ensemble to recompute from the data it already holds, without calling the
		/// manager, then invalidates measure and rendering.
		/// </summary>
		public void Recalcular()
		{
			foreach (GrafContEnsamble loGrafContEnsamble in mcoGrafContEnsambles)
			{
				loGrafContEnsamble.Recalcular();
			}
			InvalidateMeasure();InvalidateVisual();
		}
		/// <summary>
		/// Read straight from the manager, so it needs AsignarMgr to have run.
		/// </summary>
		public List<TernaInfo> coCriterioDataGrups
		{
			get
			{
				return mioMgr.coCriterioDataGrups;
				
			}
		}
		// Ojo: sólo en el botón de refresco y el combo del refresco.
		public bool RefrescarInformacion()
		{
			// Reloads data through the manager and redraws only when Preparar succeeded. The
			// return value tells the caller whether the refresh produced a chart.
			if (Preparar(eTipoPreparacion.RefrescarDatos))
			{
				InvalidateMeasure(); InvalidateVisual(); // debe hacer refresco/redimensionado de los Canvas
				return true;
			}
			else
			{
				return false;
			}
		}
		#endregion

		/// <summary>
		/// Number of ticks on the shared X axis, or 0 before the axis exists.
		/// </summary>
		public int ivnumSubgrupos
		{
			get 
			{
				if (mioEjeX == null) return 0;
				return mioEjeX.aoTicks.Length;
			}
		}
		public EjeDiscreto ioEjeX
		{
			get{return mioEjeX;}
		}
		/// <summary>
		/// Builds a fresh two-level tree on each read: one node per ensemble, titled with that
		/// ensemble's title, whose children are the ensemble's own coInfos list.
		/// </summary>
		public List<TernaInfoJerarquica> coInfos
		{
			get
			{ 
				TernaInfoJerarquica lioTernaInfo;
				List<TernaInfoJerarquica> lcoTernaInfoJerarquica = new List<TernaInfoJerarquica>();
				foreach (GrafContEnsamble lioHE in mcoGrafContEnsambles)
				{
					lioTernaInfo = new TernaInfoJerarquica(null, "GCE", lioHE.ivstrTitulo, null, true);
					lioTernaInfo.coTernaInfoJerarquicas = new List<TernaInfoJerarquica>();
					
					lioTernaInfo.coTernaInfoJerarquicas = lioHE.coInfos;
					
					lcoTernaInfoJerarquica.Add(lioTernaInfo);
				}
				
				return lcoTernaInfoJerarquica;
			}
		}

		/// <summary>
		/// Scans data groups from last to first and, inside each, SGs from last to first. It
		/// returns the first active SG found, that is, the last active one in list order, or null
		/// when none is active.
		/// </summary>
		public SG ioSGUltimoActivo
		{
			get 
			{
				//mcoGrafContDataGrups tiene row entrada oculta si el data grupo no está activo
				for (int i	 = mcoGrafContDataGrups.Count - 1; i >= 0  ; i--) 
				{
					GrafContDataGrup lioGrafContDataGrup = mcoGrafContDataGrups[i];
					for (int j = lioGrafContDataGrup.aoSGs.Length - 1; j >=0 ; j--)
					{
						//siempre vendrán los datagrupos activos pero vamos a señalar aquí una *posible* dependencia entre el motor y la presentación
						// a tener en cuenta
						if (lioGrafContDataGrup.aoSGs[j].ivblnActivo) return lioGrafContDataGrup.aoSGs[j];
					}
					
				}
				return null;
				
			}
			
		}
		/// <summary>
		/// Inverts each chart's SG-to-types map for one SG: the result maps each eTipoFdC to the
		/// charts, across all ensembles, that list that type for the SG. A chart listing two types
		/// appears under both keys; an SG no chart knows yields an empty dictionary.
		/// </summary>
		public Dictionary<eTipoFdC, List<GrafCont>> coFdCsDeSG(SG vioSG)
		{
			Dictionary<eTipoFdC, List<GrafCont>> loRe = new Dictionary<eTipoFdC, List<GrafCont>>();
			foreach (GrafContEnsamble lioHE in mcoGrafContEnsambles)
			{
				foreach (GrafCont lioG in lioHE.coCharts)
				{
					List<eTipoFdC> lioLista = null;
					if (lioG.coSGFdCs.TryGetValue(vioSG, out lioLista))
					{
						foreach (eTipoFdC lieFdC in lioLista)
						{
							List<GrafCont> lioAux = null;
							if (loRe.TryGetValue(lieFdC, out lioAux))
							{
								lioAux.Add(lioG);
							}
							else
							{
								loRe.Add(lieFdC, new List<GrafCont>{lioG});
							}
						}
					}
				}
			}
			
			return loRe;
				
		}
		// añade un GrafContEnsamble
		private void Add(GrafContEnsamble vioHE)
		{
			// Keeps the collection and the visual and logical trees in step; VisualChildrenCount
			// and GetVisualChild read the collection.
			mcoGrafContEnsambles.Add(vioHE);
			AddVisualChild(vioHE);
			AddLogicalChild(vioHE);
		}
		// elimina un GrafContEnsamble
		private void Remove(GrafContEnsamble vioHE)
		{
			mcoGrafContEnsambles.Remove(vioHE);
			RemoveVisualChild(vioHE);
			RemoveLogicalChild(vioHE);
		}
		public ObservableCollection<GrafContEnsamble> coGrafContEnsembles
		{
			get 
			{
				return mcoGrafContEnsambles;
			} 
		}
		/// <summary>
		/// Child 0 is the X axis, followed by the ensembles in collection order.
		/// </summary>
		protected override int VisualChildrenCount
		{
			get { return 1 + mcoGrafContEnsambles.Count; }
		}

		protected override Visual GetVisualChild(int index)
		{
			if (index < 0
				||index > 1 + mcoGrafContEnsambles.Count)
			{
				throw new ArgumentOutOfRangeException();
			}
			if (index == 0) return mioEjeX;
			return mcoGrafContEnsambles[index - 1];
			
		}

		/// <summary>
		/// Resets the shared margins and passes them by ref first to the axis, then to each
		/// ensemble, so the values ArrangeOverride reads reflect all of them. The base result is
		/// returned as the desired size, so the space comes from the parent's arrange.
		/// </summary>
		protected override Size MeasureOverride(Size availableSize)
		{
			
			if (mcoGrafContDataGrups == null) return base.MeasureOverride(availableSize);
			if (mcoGrafContEnsambles.Count == 0) return base.MeasureOverride(availableSize);
			mivvalPxAltoEje = 0;
			mivvalPxDerechaEje = 0;
			mivvalPxIzquierdaEje = 0;
			
			mioEjeX.Medir(true, ref mivvalPxAltoEje, ref mivvalPxDerechaEje, ref mivvalPxIzquierdaEje);
			foreach (GrafContEnsamble leHE in mcoGrafContEnsambles)
			{
				leHE.Medir(ref mivvalPxDerechaEje, ref mivvalPxIzquierdaEje);
			}
			
			return base.MeasureOverride(availableSize);
		}

		/// <summary>
		/// Llamo a un rectángulo de fondo del EjeDVMulti llamado existente mioDrFondo
		/// Llamo a los EjeDV que tiene debajo asignando el Rect que seleccione
		/// </summary>
		/// <param name="finalSize"></param>
		/// <returns></returns>
		protected override Size ArrangeOverride(Size finalSize)
		{
			// The background is rebuilt before any early return, so OnRender has one even when
			// there is no data.
			mioDrFondo = new DrRectangle(new Rect(0, 0, finalSize.Width, finalSize.Height), null, mioGrafContGrupStyle.ioBrushFondo);

			//Debo reposicionarme convenietemente el eje X, después añadir el Y, ajustar mesurements y ajustar los chart
			if (mcoGrafContDataGrups == null)  return base.ArrangeOverride(finalSize);
			// With no ensembles the element keeps the full size but lays out nothing else.
			if (mcoGrafContEnsambles.Count == 0) return finalSize;
			
			double lovalPxCabeceraHistogramas = 0;
			// The axis takes a band of height mivvalPxAltoEje at the bottom. The ensembles share
			// what remains above it and below the header band.
			Rect loRect = new Rect(0, finalSize.Height - mivvalPxAltoEje, finalSize.Width, mivvalPxAltoEje);
			mioEjeX.Arrange(true, loRect, mivvalPxIzquierdaEje, mivvalPxDerechaEje);
			
			// Header bands are built only when the manager returned more than one original data
			// group. Otherwise old headers are dropped and the header height stays 0.
			if (mcoGrafContDataGrupOriginales.Count > 1) CrearShape(mivvalPxIzquierdaEje, mivvalPxDerechaEje, finalSize.Width, out lovalPxCabeceraHistogramas);
			else mcoDrShapes.Clear();
			
			double lovvalAltoEje;
			short lonumEnsambles = 0;
			foreach (IGrafContEnsamblePref lioHE in mcoGrafContEnsambles) // me interesa saber cuántos GrafContEnsamble hay
			{
				lonumEnsambles++;
			}
			// Example: height 600, axis 80, header 24 (font size 10 plus 14) and 2 ensembles give
			// 248 px each, placed at y = 24 and y = 272.
			if (lonumEnsambles > 0) lovvalAltoEje = (finalSize.Height - mivvalPxAltoEje - lovalPxCabeceraHistogramas) / (double)lonumEnsambles;
			else lovvalAltoEje = 0;
			

			// A negative share is clamped to 0, so ensembles get empty rectangles rather than
			// negative heights.
			if (lovvalAltoEje < 0) lovvalAltoEje = 0; // caso de pantalla demasiado pequeña o con demasiados GrafContEnsamble
			
			double lioVToY = lovalPxCabeceraHistogramas;
			for (int i = 0; i < mcoGrafContEnsambles.Count; i++)
			{
				// Every ensemble spans the full width and gets the same side margins as the axis.
				loRect = new Rect(0, lioVToY, finalSize.Width, lovvalAltoEje);
				((ICyladorChartData)mcoGrafContEnsambles[i]).Arrange(loRect, mivvalPxIzquierdaEje, mivvalPxDerechaEje, 0, 0);
				lioVToY += lovvalAltoEje;
			}

			return base.ArrangeOverride(finalSize);
		}

		/// <summary>
		/// Builds one rectangle-and-label pair per visible data group of the axis, spanning from
		/// its first to its last visible tick pixel. The height the headers need is returned
		/// through rivvalPxAltoTitulo, which stays 0 on any early return.
		/// </summary>
		private void CrearShape(double vivvalEspacioEjeYIzquierda, double vivvalEspacioEjeYDerecha, double vivvalWidth, out double rivvalPxAltoTitulo)
		{
			mcoDrShapes.Clear();
			rivvalPxAltoTitulo = 0;
			// Widths under 7 px produce no headers and no header height.
			if (vivvalWidth < 7) return;
			
			EjeDiscretoDataGrupVisible[] loEjeODGVisibles = mioEjeX.aoDataGrupVisibles;
			double loX1 = 0;
			double loX2 = 0;
			bool lblnFadeIzq = false;
			bool lblnFadeDer = false;
			if (loEjeODGVisibles == null) return;
			
			if (mioEjeX.ivnumTicksVisibles == 0) return;
			// Pixel spacing of the visible ticks across the plot width. For example, width 640
			// with margins 60 and 40 and 18 visible ticks gives 30 px.
			double lovvalPxEntreTicks = (vivvalWidth - vivvalEspacioEjeYDerecha - vivvalEspacioEjeYIzquierda)/ mioEjeX.ivnumTicksVisibles;
			for (int i = 0; i < loEjeODGVisibles.Length; i++)
			{
				EjeDiscretoDataGrupVisible lioEjeODGVisible = loEjeODGVisibles[i];
				lblnFadeIzq = false;
				lblnFadeDer = false;
				if (lioEjeODGVisible.ioDataGrup.aoTicks.Length == 0) continue;
				// The first visible group's band starts at the left margin; the others start at
				// the pixel of their first visible tick.
				if (i == 0) loX1 = vivvalEspacioEjeYIzquierda;
				else loX1 = lioEjeODGVisible.ioDataGrup.aoTicks[lioEjeODGVisible.ivnumTickDesde].ivvalPx;
				loX2 = lioEjeODGVisible.ioDataGrup.aoTicks[lioEjeODGVisible.ivnumTickDesde + lioEjeODGVisible.ivnumTicksVisibles - 1].ivvalPx;
				
				// The right edge is clamped to the element width, so a band never extends past it.
				if (loX2 > vivvalWidth) loX2 = vivvalWidth;
					
				
				// A group scrolled partly out of view on one side gets a brush that fades to the
				// background on that side.
				if (lioEjeODGVisible.ivnumTickDesde > 0) lblnFadeIzq = true;
				if (lioEjeODGVisible.ivnumTickDesde + lioEjeODGVisible.ivnumTicksVisibles < lioEjeODGVisible.ioDataGrup.aoTicks.Length) lblnFadeDer = true;
				
				// A single visible tick would give a zero-width band, so it is widened by a third
				// of the tick spacing on each side. A 30 px spacing gives a 20 px band centred on
				// the tick.
				if (lioEjeODGVisible.ivnumTicksVisibles == 1)
				{
					loX1 -= lovvalPxEntreTicks/3;
					loX2 += lovvalPxEntreTicks/3;
				}
				
				FormattedText loFT = new FormattedText(lioEjeODGVisible.ioDataGrup.ivnomDataGrupAbreviado, System.Globalization.CultureInfo.InvariantCulture, 
				                                       System.Windows.FlowDirection.LeftToRight, mioGrafContGrupStyle.ioTypeFace, mioGrafContGrupStyle.ivvalFontSize, mioGrafContGrupStyle.ioBrush);
				loFT.TextAlignment = TextAlignment.Center;
				// The band starts 3 px from the top and is the text height plus 8 px tall. With
				// centred alignment, the text origin is the band's centre X, 4 px below its top.
				Rect loRe = new Rect(loX1, 3, loX2 - loX1, loFT.Height + 8);

				DrRectangle loDrRect;
				if (lblnFadeIzq && lblnFadeDer) loDrRect = new DrRectangle(loRe, null, mioGrafContGrupStyle.ioBrushFondoDataGrupFadeDerIzq);
				else if (lblnFadeIzq) loDrRect = new DrRectangle(loRe, null, mioGrafContGrupStyle.ioBrushFondoDataGrupFadeIzq);
				else if (lblnFadeDer) loDrRect = new DrRectangle(loRe, null, mioGrafContGrupStyle.ioBrushFondoDataGrupFadeDer);
				else loDrRect = new DrRectangle(loRe, null, mioGrafContGrupStyle.ioBrushFondoDataGrup);
				loDrRect.ivvalRadious = 5;
				DrText loDrText = new DrText(loFT, new Point(loRe.Left + loRe.Width/2, loRe.Top + 4), mioGrafContGrupStyle.ioTypeFace, mioGrafContGrupStyle.ivvalFontSize, mioGrafContGrupStyle.ioBrush);
				
				mcoDrShapes.Add(loDrRect);
				mcoDrShapes.Add(loDrText);	
				
			}
			// Header height depends only on the font size, not on the measured text: font size 10
			// gives 24 px.
			rivvalPxAltoTitulo = mioGrafContGrupStyle.ivvalFontSize + 14;
		}
		#region Rendering y refresco
		/// <summary>
		/// Draw order sets stacking: background, headers, axis, ensembles, then the selection
		/// rectangle on top. Only the background is drawn when there is no data.
		/// </summary>
		protected override void OnRender(DrawingContext drawingContext)
		{
			mioDrFondo.Render(drawingContext);

			if (mcoGrafContDataGrups == null) return;
			if (mcoGrafContEnsambles.Count == 0) return;
			

		
			foreach (CyladorShape lioDrShape in mcoDrShapes) lioDrShape.Render(drawingContext);

			((ICyladorDV)mioEjeX).Render(drawingContext);

			foreach (ICyladorDV loHE in mcoGrafContEnsambles) loHE.Render(drawingContext);

			// The selection rectangle is shown only during a drag. MouseUp releases capture before
			// invalidating, so the rectangle is gone on the next render.
			if (IsMouseCaptured)
			{
				if (mioDrRectSel != null)
				{
					mioDrRectSel.Render(drawingContext);
				}
			}

			base.OnRender(drawingContext);
		}
		public void Render(DrawingContext vioCtx)
		{
			OnRender(vioCtx);
		}
		/// <summary>
		/// Draws headers, axis and ensembles onto a GDI+ surface. Background and selection
		/// rectangle are not drawn and no arrange is done, so the last on-screen layout is used.
		/// </summary>
		public void Render(System.Drawing.Graphics vioG)
		{
			foreach (CyladorShape lioDrShape in mcoDrShapes) lioDrShape.Render(vioG);

			((ICyladorDV)mioEjeX).Render(vioG);

			foreach (ICyladorDV loHE in mcoGrafContEnsambles) loHE.Render(vioG);
		}
		/// <summary>
		/// Draws the same content as the GDI+ overload onto a Siberix canvas, and is skipped
		/// entirely when there are no ensembles; the layout is whatever the last arrange left.
		/// </summary>
		public void Render(ICanvas vioCanvas)
		{
			if (mcoGrafContEnsambles.Count == 0) return;

			foreach (CyladorShape lioDrShape in mcoDrShapes) lioDrShape.Render(vioCanvas);

			((ICyladorDV)mioEjeX).Render(vioCanvas);

			foreach (ICyladorDV loHE in mcoGrafContEnsambles) loHE.Render(vioCanvas);
		}
		#endregion

		#region Selección que se mostrará
		/// <summary>
		/// Current drag rectangle, replaced on each mouse move while the mouse is captured; MouseUp
		/// reads it to pick ticks.
		/// </summary>
		DrRectangle mioDrRectSel = null;
		/// <summary>
		/// Raised after a click or drag, with the ticks that are now marked as selected.
		/// </summary>
		public delegate void GrafContGrupSelEventHandler(GrafContGrup vioGrafContGrupSource, List<IEjeDiscretoTick> vcoSGSel);
		public event GrafContGrupSelEventHandler GrafContGrupSel;
		private Point mioPointDragStart;
		/// <summary>
		/// Starts a drag: remembers the start point, captures the mouse so moves and the release
		/// outside the element still arrive here, and hides the hover tooltip.
		/// </summary>
		private void EjeDVContainer_MouseDown(object sender, MouseButtonEventArgs e)
		{
			mioPointDragStart = e.GetPosition(this);
			if (!IsMouseCaptured) CaptureMouse();
			Cursor = Cursors.Cross;
			if ((ToolTip as ToolTip).IsOpen)(ToolTip as ToolTip).IsOpen = false;
		}
		private void EjeDVContainer_MouseMove(object sender, MouseEventArgs e)
		{
			Debug.Print("move " + DateTime.Now.Millisecond.ToString());
			// While dragging, rebuilds the selection rectangle from the start point and the
			// pointer; otherwise it updates the hover tooltip.
			if (IsMouseCaptured)
			{
				Point loPointDrag = e.GetPosition(this);
				// The rectangle's top-left takes the smaller coordinate on each axis, so dragging
				// left or up still gives a positive width and height.
				double lovvalXIzq = mioPointDragStart.X < loPointDrag.X ? mioPointDragStart.X : loPointDrag.X;
				double lovvalYUp = mioPointDragStart.Y < loPointDrag.Y ? mioPointDragStart.Y : loPointDrag.Y;
				
				var loRect = new Rect() { X = lovvalXIzq, Y = lovvalYUp, Height = Math.Abs(e.GetPosition(this).Y - mioPointDragStart.Y), Width = Math.Abs(e.GetPosition(this).X - mioPointDragStart.X) };
				// Dashed 1 px pen whose dash offset animates from 0 to 10 every 2 seconds,
				// forever, which makes the border appear to crawl.
				Pen loSelShapeBorder = new Pen(ColorSchema.Instancia.ioBrush04FgPpalYTextBox,1);
				DashStyle loDashAnimado = new DashStyle(new double[]{5}, 0);
				DoubleAnimation loDaAnimation = new DoubleAnimation(0, 10, TimeSpan.FromSeconds(2));
				loDaAnimation.RepeatBehavior = RepeatBehavior.Forever;
				loDashAnimado.BeginAnimation(DashStyle.OffsetProperty, loDaAnimation);
				loSelShapeBorder.DashStyle = loDashAnimado;
				mioDrRectSel = new DrRectangle(loRect, loSelShapeBorder, null);
				InvalidateVisual();
			}
			else
			{
				if (mioEjeX == null) return;
				List<IEjeDiscretoTick> loTicksSel = null;
				Point loPointMove = e.GetPosition(this);
				// Ticks within half a tick spacing of the pointer, which is the tick under it;
				// only the first one is used.
				loTicksSel = mioEjeX.coTicksEnSegmentoVisual(loPointMove.X - mioEjeX.ivvalPxEntreTicks/2, loPointMove.X + mioEjeX.ivvalPxEntreTicks/2);
				StringBuilder sb = new StringBuilder();
				
				if (loTicksSel.Count > 0)
				{
					// Lists one line per dimension with a non-empty observation, formatted as
					// "name: observation". The tooltip is closed when no line results.
					SG loSG = loTicksSel[0] as SG;
					foreach (SGDim lioSGDim in loSG.aoSGDims)
					{
						if (!string.IsNullOrEmpty(lioSGDim.ivobs)) 
						{
							sb.AppendLine(string.Format("{0}: {1}", lioSGDim.ivnomDSDim, lioSGDim.ivobs));
						}
					}
				}
				if (string.IsNullOrEmpty(sb.ToString()))
				{
					if (ToolTip != null) 
					{
						(ToolTip as ToolTip).IsOpen = false;
					}
				}
				else
				{
					if (ToolTip != null) 
					{
						(ToolTip as ToolTip).Content = sb.ToString();
						(ToolTip as ToolTip).IsOpen = true;
					}
				}
				
			}

		}
		/// <summary>
		/// Ends a drag by clearing the selected flag on every axis tick. A click that did not move
		/// selects the ticks within 1 px of the click point; a drag selects those inside the
		/// rectangle's horizontal span, ignoring its vertical extent. Listeners then receive the
		/// new selection.
		/// </summary>
		private void EjeDVContainer_MouseUp(object sender, MouseButtonEventArgs e)
		{

			if (IsMouseCaptured)
			{
				
				ReleaseMouseCapture();
				if (mioEjeX == null) return;
				foreach (SG loSG in mioEjeX.aoTicks)
				{
					loSG.ivblnSeleccionado = false;
				}
				
				List<IEjeDiscretoTick> loTicksSel = null;
				// Exact point equality separates a click from a drag; any movement at all counts
				// as a drag.
				if (mioPointDragStart == e.GetPosition(this))
				{
					loTicksSel = mioEjeX.coTicksEnSegmentoVisual(mioPointDragStart.X - 1, mioPointDragStart.X + 1);
				}
				else
				{
					loTicksSel = mioEjeX.coTicksEnSegmentoVisual(mioDrRectSel.ioRect.Left, mioDrRectSel.ioRect.Right);
				}
				foreach (SG loSG in loTicksSel)
				{
					loSG.ivblnSeleccionado = true;
				}
				if (GrafContGrupSel != null) GrafContGrupSel(this, loTicksSel);
				InvalidateVisual();
			}
			// The cursor is reset even when no drag was active.
			Cursor = Cursors.Arrow;
		}
		#endregion
		
		#region Acceso a flt y info
		
		/// <summary>
		/// Passes the request for one value's data to the manager. When the manager returns true,
		/// the chart is rebuilt from fresh data through Preparar and redrawn.
		/// </summary>
		internal bool AccederAInfoDeDato(SG vioSG, SGDim vioSGDim, int vivnumIdx)
		{
			bool lblnRe = mioMgr.AccederAInfoDeDato(vioSG, vioSGDim, vivnumIdx);
			if (lblnRe)
			{
				Preparar(eTipoPreparacion.Interactiva);
				InvalidateMeasure(); InvalidateVisual();
			}
			return lblnRe;
			
		}
		#endregion

		#region INotifyPropertyChanged
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Raises PropertyChanged with the given name; nothing happens when nobody is subscribed.
		/// </summary>
		private void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
	}
}
