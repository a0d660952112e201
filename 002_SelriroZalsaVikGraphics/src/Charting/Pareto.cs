/*
 * Builds a Pareto bar chart from per-class values and turns it into drawable shapes. Values come
 * from a dictionary, from explicit data groups, or from a data manager that fills the groups and
 * class names through Preparar. ConstruirParetoClases sums each class over the active groups that
 * share an id, producing one segment per id, and tracks the total and the extremes.
 * ReOrdenarClases then sorts the classes, loads them into the category axis and calls Medir, which
 * works out the margin each axis needs. Arrange lays out the three axes inside a rectangle and
 * rebuilds the shape list, which Render and the export methods replay, so Medir must run before
 * Arrange and Arrange before any Render.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

using System.Xml;
using Selriro.ZalsaVik.Graphics.Shapes;
using Selriro.MileVex.UiBrDc.Stat;
using SiberixGraph = Siberix.Graphics;
using SiberixReport = Siberix.Report;
using Selriro.MileVex.UiBrDc.Math;
using Drawing2d = System.Drawing.Drawing2D;
using Selriro.MileVex.UiBrDc;
using Selriro.ZalsaVik.Graphics;
using Selriro.MileVex.UiBr;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    public class Pareto : IParetoStyle, IParetoPref, INotifyPropertyChanged, ICyladorChartData, ICyladorChart
	{
		#region interfaz INotifyPropertyChanged

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises PropertyChanged only when a handler is attached. The property setters use it, and
		/// so does Preparar, which also raises it for the read-only ivblnHayValorBaseYRef when the
		/// data switches between plain values and proportions.
		/// </summary>
		private void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion

		#region Propiedades

		#region IParetoStyle

		/// <summary>
		/// An unchanged value returns early, so no notification is raised; most other style setters
		/// below notify even when the value is the same.
		/// </summary>
		public string ivcodSchema
		{
			get
			{
				return mioParetoStyle.ivcodSchema;
			}
			set
			{
				if (mioParetoStyle.ivcodSchema == value) return;
				mioParetoStyle.ivcodSchema = value;
				OnPropertyChanged("ivcodSchema");
			}
		}

		/// <summary>
		/// The style setters only write into mioParetoStyle and notify. Nothing here rebuilds
		/// shapes; bars, labels and the legend box are re-created from the style on the next
		/// Arrange.
		/// </summary>
		public Color ioClrLineaAcumulada
		{
			get { return mioParetoStyle.ioClrLineaAcumulada; }
			set { mioParetoStyle.ioClrLineaAcumulada = value; OnPropertyChanged("ioClrLineaAcumulada"); }
		}

		public Color ioClrFondo
		{
			get { return mioParetoStyle.ioClrFondo; }
			set { mioParetoStyle.ioClrFondo = value; OnPropertyChanged("ioClrFondo"); }
		}

		public Color ioClrFontDatosClase
		{
			get { return mioParetoStyle.ioClrFontDatosClase; }
			set { mioParetoStyle.ioClrFontDatosClase = value; OnPropertyChanged("ioClrFontDatosClase"); }
		}

		/// <summary>
		/// Used as the corner radius of every bar rectangle that CrearShape builds.
		/// </summary>
		public double ivvalRadioRectClase
		{
			get { return mioParetoStyle.ivvalRadioRectClase; }
			set { mioParetoStyle.ivvalRadioRectClase = value; OnPropertyChanged("ivvalRadioRectClase"); }
		}

		public double ivvalAnchoLineaAcumulada
		{
			get { return mioParetoStyle.ivvalAnchoLineaAcumulada; }
			set { mioParetoStyle.ivvalAnchoLineaAcumulada = value; OnPropertyChanged("ivvalAnchoLineaAcumulada"); }
		}

		public string ivstrFontFamilyDatosClase
		{
			get { return mioParetoStyle.ivstrFontFamilyDatosClase; }
			set
			{
				mioParetoStyle.ivstrFontFamilyDatosClase = value;
				OnPropertyChanged("ivstrFontFamilyDatosClase");
			}
		}

		/// <summary>
		/// Sizes below 1 are dropped silently with no notification, so setting 0.5 leaves the
		/// previous size in place.
		/// </summary>
		public double ivvalFontSizeDatosClase
		{
			get { return mioParetoStyle.ivvalFontSizeDatosClase; }
			set
			{
				if (value < 1) return;
				mioParetoStyle.ivvalFontSizeDatosClase = value;
				OnPropertyChanged("ivvalFontSizeDatosClase");
			}
		}

		public FontStyle ieFontStyleDatosClase
		{
			get { return mioParetoStyle.ieFontStyleDatosClase; }
			set
			{
				mioParetoStyle.ieFontStyleDatosClase = value;
				OnPropertyChanged("ieFontStyleDatosClase");
			}
		}

		public FontWeight ieFontWeightDatosClase
		{
			get { return mioParetoStyle.ieFontWeightDatosClase; }
			set
			{
				mioParetoStyle.ieFontWeightDatosClase = value;
				OnPropertyChanged("ieFontWeightDatosClase");
			}
		}

		public Color ioClrBordeYTextoCuadroLabels
		{
			get { return mioParetoStyle.ioClrBordeYTextoCuadroLabels; }
			set { mioParetoStyle.ioClrBordeYTextoCuadroLabels = value; OnPropertyChanged("ioClrBordeYTextoCuadroLabels"); }
		}

		public Color ioClrInteriorCuadroLabels
		{
			get { return mioParetoStyle.ioClrInteriorCuadroLabels; }
			set { mioParetoStyle.ioClrInteriorCuadroLabels = value; OnPropertyChanged("ioClrInteriorCuadroLabels"); }
		}

		public string ivstrFontFamilyCuadroLabels
		{
			get { return mioParetoStyle.ivstrFontFamilyCuadroLabels; }
			set
			{
				mioParetoStyle.ivstrFontFamilyCuadroLabels = value;
				OnPropertyChanged("ivstrFontFamilyCuadroLabels");
			}
		}

		/// <summary>
		/// Same guard as the bar-label size: values under 1 are ignored. This size also drives the
		/// legend row height and the swatch size in CrearShape.
		/// </summary>
		public double ivvalFontSizeCuadroLabels
		{
			get { return mioParetoStyle.ivvalFontSizeCuadroLabels; }
			set
			{
				if (value < 1) return;
				mioParetoStyle.ivvalFontSizeCuadroLabels = value;
				OnPropertyChanged("ivvalFontSizeCuadroLabels");
			}
		}

		public FontStyle ieFontStyleCuadroLabels
		{
			get { return mioParetoStyle.ieFontStyleCuadroLabels; }
			set
			{
				mioParetoStyle.ieFontStyleCuadroLabels = value;
				OnPropertyChanged("ieFontStyleCuadroLabels");
			}
		}

		public FontWeight ieFontWeightCuadroLabels
		{
			get { return mioParetoStyle.ieFontWeightCuadroLabels; }
			set
			{
				mioParetoStyle.ieFontWeightCuadroLabels = value;
				OnPropertyChanged("ieFontWeightCuadroLabels");
			}
		}

		/// <summary>
		/// When the legend is placed automatically, CrearShape adds twice this width to both the
		/// box width and the box height.
		/// </summary>
		public double ivvalAnchoBordeCuadroLabels
		{
			get { return mioParetoStyle.ivvalAnchoBordeCuadroLabels; }
			set { mioParetoStyle.ivvalAnchoBordeCuadroLabels = value; OnPropertyChanged("ivvalAnchoBordeCuadroLabels"); }
		}

		#endregion

		#region IParetoPref

		/// <summary>
		/// The data-manager constructor overwrites the title and subtitle with the manager's values
		/// after any pref object is applied.
		/// </summary>
		public string ivstrTitulo
		{
			get { return mioParetoPref.ivstrTitulo; }
			set
			{
				mioParetoPref.ivstrTitulo = value;
				OnPropertyChanged("ivstrTitulo");
			}
		}

		public string ivstrSubTitulo
		{
			get { return mioParetoPref.ivstrSubTitulo; }
			set
			{
				mioParetoPref.ivstrSubTitulo = value;
				OnPropertyChanged("ivstrSubTitulo");
			}
		}

		/// <summary>
		/// Controls whether the absolute axis adds to the margins in Medir and is drawn. The setter
		/// does not re-measure, so the change takes effect after the next Medir and Arrange.
		/// </summary>
		public bool ivblnMostrarEscalaAbsoluta
		{
			get { return mioParetoPref.ivblnMostrarEscalaAbsoluta; }
			set { mioParetoPref.ivblnMostrarEscalaAbsoluta = value; OnPropertyChanged("ivblnMostrarEscalaAbsoluta"); }
		}

		/// <summary>
		/// Preparar switches this off through the setter when the data becomes proportional.
		/// </summary>
		public bool ivblnMostrarEscalaPorcentual
		{
			get { return mioParetoPref.ivblnMostrarEscalaPorcentual; }
			set { mioParetoPref.ivblnMostrarEscalaPorcentual = value; OnPropertyChanged("ivblnMostrarEscalaPorcentual"); }
		}

		/// <summary>
		/// Changing the bar direction also flips the sort direction, which is why ReOrdenarClases
		/// runs. The label angle is 0 for horizontal bars and 60 degrees for vertical bars.
		/// </summary>
		public bool ivblnBarrasHorizontales
		{
			get { return mioParetoPref.ivblnBarrasHorizontales; }
			set
			{
				if (mioParetoPref.ivblnBarrasHorizontales == value) return;
				mioParetoPref.ivblnBarrasHorizontales = value;
				// Forces the category axis to a horizontal side. Medir, reached through
				// ReOrdenarClases, then moves each axis to the family that matches the new
				// direction, for example the category axis to the left side when bars are
				// horizontal.
				mioEjeY.ieEjeOrientacion =eEjeOrientacion.HorizontalInferior;
				mioEjeY.ivvalAnguloFontRespectoAHorizontal = value ? 0 : 60;
				ReOrdenarClases();
				OnPropertyChanged("ivblnBarrasHorizontales");
			}
		}

		public bool ivblnMostrarLineaAcumulada
		{
			get { return mioParetoPref.ivblnMostrarLineaAcumulada; }
			set { mioParetoPref.ivblnMostrarLineaAcumulada = value; OnPropertyChanged("ivblnMostrarLineaAcumulada"); }
		}

		/// <summary>
		/// Rebuilds the whole class list rather than only re-sorting, and notifies even when the
		/// value is unchanged.
		/// </summary>
		public bool ivblnMantenerOrdenOriginal
		{
			get { return mioParetoPref.ivblnMantenerOrdenOriginal; }
			set
			{
				mioParetoPref.ivblnMantenerOrdenOriginal = value;
				ConstruirParetoClases();
				OnPropertyChanged("ivblnMantenerOrdenOriginal");
			}
		}

		/// <summary>
		/// A full rebuild is needed because stacked mode takes its extremes from class totals,
		/// while side-by-side mode takes them from each segment.
		/// </summary>
		public bool ivblnDataGrupsApilados
		{
			get { return mioParetoPref.ivblnDataGrupsApilados; }
			set
			{
				mioParetoPref.ivblnDataGrupsApilados = value;
				ConstruirParetoClases();
				OnPropertyChanged("ivblnDataGrupsApilados");
			}
		}

		/// <summary>
		/// The value-label flags below are only read in CrearShape, so they show on the next
		/// Arrange.
		/// </summary>
		public bool ivblnMostrarValoresPorcLineaAcumulada
		{
			get { return mioParetoPref.ivblnMostrarValoresPorcLineaAcumulada; }
			set { mioParetoPref.ivblnMostrarValoresPorcLineaAcumulada = value; OnPropertyChanged("ivblnMostrarValoresPorcLineaAcumulada"); }
		}

		public bool ivblnMostrarValoresAbsDeBarra
		{
			get { return mioParetoPref.ivblnMostrarValoresAbsDeBarra; }
			set { mioParetoPref.ivblnMostrarValoresAbsDeBarra = value; OnPropertyChanged("ivblnMostrarValoresAbsDeBarra"); }
		}

		public bool ivblnMostrarValoresPorcDeBarra
		{
			get { return mioParetoPref.ivblnMostrarValoresPorcDeBarra; }
			set { mioParetoPref.ivblnMostrarValoresPorcDeBarra = value; OnPropertyChanged("ivblnMostrarValoresPorcDeBarra"); }
		}

		public bool ivblnMostrarValoresAbsBaseYRefDeBarra
		{
			get { return mioParetoPref.ivblnMostrarValoresAbsBaseYRefDeBarra; }
			set { mioParetoPref.ivblnMostrarValoresAbsBaseYRefDeBarra = value; OnPropertyChanged("ivblnMostrarValoresAbsBaseYRefDeBarra"); }
		}

		/// <summary>
		/// Zero-total classes are dropped or kept inside ConstruirParetoClases, so toggling this
		/// needs a rebuild.
		/// </summary>
		public bool ivblnOcultarClasesEnCero
		{
			get { return mioParetoPref.ivblnOcultarClasesEnCero; }
			set
			{
				mioParetoPref.ivblnOcultarClasesEnCero = value;
				ConstruirParetoClases();
				OnPropertyChanged("ivblnOcultarClasesEnCero");
			}
		}

		/// <summary>
		/// Even when this is on, the legend is drawn only when there is more than one style id.
		/// </summary>
		public bool ivblnMostrarCuadroLabels
		{
			get { return mioParetoPref.ivblnMostrarCuadroLabels; }
			set { mioParetoPref.ivblnMostrarCuadroLabels = value; OnPropertyChanged("ivblnMostrarCuadroLabels"); }
		}

		/// <summary>
		/// In automatic mode CrearShape overwrites the four legend position and size properties
		/// through their setters, so each Arrange raises four notifications.
		/// </summary>
		public bool ivblnUbicCuadroLabelsAutomatico
		{
			get { return mioParetoPref.ivblnUbicCuadroLabelsAutomatico; }
			set { mioParetoPref.ivblnUbicCuadroLabelsAutomatico = value; OnPropertyChanged("ivblnUbicCuadroLabelsAutomatico"); }
		}

		/// <summary>
		/// These four values are the legend box in pixels. They are used as given only when
		/// automatic placement is off.
		/// </summary>
		public double ivvalPxXCuadroLabels
		{
			get { return mioParetoPref.ivvalPxXCuadroLabels; }
			set { mioParetoPref.ivvalPxXCuadroLabels = value; OnPropertyChanged("ivvalPxXCuadroLabels"); }
		}

		public double ivvalPxYCuadroLabels
		{
			get { return mioParetoPref.ivvalPxYCuadroLabels; }
			set { mioParetoPref.ivvalPxYCuadroLabels = value; OnPropertyChanged("ivvalPxYCuadroLabels"); }
		}

		public double ivvalPxAnchoCuadroLabels
		{
			get { return mioParetoPref.ivvalPxAnchoCuadroLabels; }
			set { mioParetoPref.ivvalPxAnchoCuadroLabels = value; OnPropertyChanged("ivvalPxAnchoCuadroLabels"); }
		}

		public double ivvalPxAltoCuadroLabels
		{
			get { return mioParetoPref.ivvalPxAltoCuadroLabels; }
			set { mioParetoPref.ivvalPxAltoCuadroLabels = value; OnPropertyChanged("ivvalPxAltoCuadroLabels"); }
		}

		/// <summary>
		/// Preparar calls mioMgr, and only the IParetoDataMgr constructor assigns it, so changing
		/// this is meaningful only for manager-backed charts.
		/// </summary>
		public string ivcodTipoDeConstruccionClase
		{
			get { return mioParetoPref.ivcodTipoDeConstruccionClase; }
			set
			{
				if (mioParetoPref.ivcodTipoDeConstruccionClase == value) return;
				mioParetoPref.ivcodTipoDeConstruccionClase = value;
				Preparar();
				OnPropertyChanged("ivcodTipoDeConstruccionClase");
			}
		}

		#endregion


		/// <summary>
		/// ConstruirEjes replaces all three axis objects, so a reference read from these getters
		/// goes stale after Preparar.
		/// </summary>
		public EjeContinuo ioEjeXAbsoluto
		{
			get { return mioEjeXAbsoluto; }
		}
		public EjeContinuo ioEjeXPorcentual
		{
			get { return mioEjeXPorcentual; }
		}
		public EjeDiscreto ioEjeY
		{
			get { return mioEjeY; }
		}

		#endregion

		#region Miembros Privados

		/// <summary>
		/// Maps a segment's style id to its legend title and group style. It is rebuilt on every
		/// ConstruirParetoClases: with a single group the only key is 0, otherwise the keys are the
		/// ids of the active groups.
		/// </summary>
		private Dictionary<int, IdStyle> mcoIdStyleDeId = null;
		/// <summary>
		/// Sentinels that Medir treats as "no data yet". After a build the minimum is forced to 0
		/// so every bar starts from a zero baseline.
		/// </summary>
		private double mivvalDtMax = double.MinValue;
		private double mivvalDtMin = double.MaxValue;
		/// <summary>
		/// Sum of every class total, including hidden zero classes, which add nothing. It is the
		/// denominator for the percent-of-total labels and for the cumulative line.
		/// </summary>
		private double mivvalDtSumaTotal = 0;
		private List<ParetoClase> mcoParetoClases = null;
		/// <summary>
		/// When true, each segment shows 100 × ivval / ivvalRef, and the absolute axis runs from 0
		/// to 100 with a % unit.
		/// </summary>
		private bool mivblnEsProporcion = false;
		/// <summary>
		/// When this equals a segment, CrearShape fills that bar with the selected-state brush
		/// instead of the normal one.
		/// </summary>
		private ParetoClaseSegmento mioParetoClaseSegmentoSel = null;
		/// <summary>
		/// Rebuilt from scratch by CrearShape and replayed in list order by each Render overload.
		/// </summary>
		private List<CyladorShape> mcoDrShapes = new List<CyladorShape>();
		private EjeContinuo mioEjeXAbsoluto;
		private EjeContinuo mioEjeXPorcentual;
		private EjeDiscreto mioEjeY;
		private DrRectangle mioDrFondo = null;
		/// <summary>
		/// Rectangle from the last Arrange. The hit tests use it, and so does automatic legend
		/// placement.
		/// </summary>
		private Rect mioRectRender;

		/// <summary>
		/// Class names in input order. Index i matches ivvalData(i) and ivvalDataRef(i) of every
		/// group, and is kept in each ParetoClase so the manager can be told which class was
		/// picked.
		/// </summary>
		private string[] mavstrClasesEnOrdenInicial = null;
		private List<ParetoDataGrup> mcoParetoDataGrups = null;
		private ParetoPref mioParetoPref = null;
		private ParetoStyle mioParetoStyle = null;
		#endregion

		/// <summary>
		/// Only the IParetoDataMgr constructor assigns this; the other constructors leave it null.
		/// </summary>
		private IParetoDataMgr mioMgr = null;

		#region Constructores
		/// <summary>
		/// Delegates with no style or pref, so the defaults are created.
		/// </summary>
		public Pareto(IParetoDataMgr vioMgr)
			: this(vioMgr, null, null)
		{
		}

		public Pareto(Dictionary<string, double> vcvData) : this(vcvData, null, null) { }

		/// <summary>
		/// Wraps the dictionary in one unnamed data group. The keys become class names in the same
		/// order as the values. A non-null style or pref must really be a ParetoStyle or
		/// ParetoPref, because the explicit cast throws InvalidCastException for any other
		/// implementation.
		/// </summary>
		public Pareto(Dictionary<string, double> vcvData, IParetoStyle vioParetoStyle, IParetoPref vioParetoPref)
		{
			mioParetoStyle = (ParetoStyle)vioParetoStyle ?? new ParetoStyle(true);
			mioParetoPref = (ParetoPref)vioParetoPref ?? new ParetoPref(true);

			mcoParetoDataGrups = new List<ParetoDataGrup>(1);
			mcoParetoDataGrups.Add(new ParetoDataGrup(vcvData.Values.ToArray(), "", null, null));

			mavstrClasesEnOrdenInicial = vcvData.Keys.ToArray();

			// The axes must exist first, because ConstruirParetoClases ends in ReOrdenarClases,
			// which loads and measures the category axis.
			ConstruirEjes();
			ConstruirParetoClases();
		}

		/// <summary>
		/// Keeps the caller's array and list as given. ConstruirParetoClases writes ivnumIdDataGrup
		/// into the caller's group objects.
		/// </summary>
		public Pareto(string[] vavstrClasesEnOrdenInicial, List<ParetoDataGrup> vcoParetoDataGrups, bool vivblnEsProporcion,
			IParetoStyle vioParetoStyle, IParetoPref vioParetoPref)
		{
			mioParetoStyle = (ParetoStyle)vioParetoStyle ?? new ParetoStyle(true);
			mioParetoPref = (ParetoPref)vioParetoPref ?? new ParetoPref(true);

			mavstrClasesEnOrdenInicial = vavstrClasesEnOrdenInicial;
			mcoParetoDataGrups = vcoParetoDataGrups;
			mivblnEsProporcion = vivblnEsProporcion;

			ConstruirEjes();
			ConstruirParetoClases();
		}

		/// <summary>
		/// Copies the manager's titles into the prefs, then lets Preparar fetch the data and build
		/// the axes and classes.
		/// </summary>
		public Pareto(IParetoDataMgr vioMgr, IParetoStyle vioParetoStyle, IParetoPref vioParetoPref)
		{
			mioMgr = vioMgr;
			mioParetoStyle = (ParetoStyle)vioParetoStyle ?? new ParetoStyle(true);
			mioParetoPref = (ParetoPref)vioParetoPref ?? new ParetoPref(true);
			mioParetoPref.ivstrTitulo = mioMgr.ivstrTitulo;
			mioParetoPref.ivstrSubTitulo = mioMgr.ivstrSubTitulo;

			Preparar();
		}

		#endregion

		#region Metodos

		private class IdStyle
		{
			public string ivstrTitulo { get; set; }
			public ParetoDataGrupStyle ioParetoDataGrupStyle { get; set; }
		}

		/// <summary>
		/// Asks the manager to replace the groups, the class names and the proportion flag through
		/// ref parameters. If it returns no class names, no groups or an empty name array, the
		/// method stops before rebuilding, so the previous axes and classes stay in use; on the
		/// first call that leaves them unbuilt.
		/// </summary>
		private void Preparar()
		{
			// Kept so a switch between plain and proportional data can be detected after the
			// manager call.
			var lvblnEsProporcionAnt = mivblnEsProporcion;

			mioMgr.Preparar(mioParetoPref.ivcodTipoDeConstruccionClase, default(int?),
				ref mcoParetoDataGrups, ref mavstrClasesEnOrdenInicial, ref mivblnEsProporcion);

			if (mavstrClasesEnOrdenInicial == null) return;
			if (mcoParetoDataGrups.Count == 0) return;
			if (mavstrClasesEnOrdenInicial.Length == 0) return;

			// The manager may settle on a different construction type than the one requested. The
			// field is written directly rather than through the setter, which would call Preparar
			// again.
			if (mioParetoPref.ivcodTipoDeConstruccionClase != mioMgr.ivcodTipoDeConstruccionClase)
			{
				mioParetoPref.ivcodTipoDeConstruccionClase = mioMgr.ivcodTipoDeConstruccionClase;
				OnPropertyChanged("ivcodTipoDeConstruccionClase");
			}
			if (lvblnEsProporcionAnt != mivblnEsProporcion)
			{
				// Options that make no sense for the new kind of data are turned off through their
				// setters: base/ref labels once there is no reference, and the percentage scale
				// once values are already percentages.
				if (!mivblnEsProporcion && mioParetoPref.ivblnMostrarValoresAbsBaseYRefDeBarra) ivblnMostrarValoresAbsBaseYRefDeBarra = false;
				if (mivblnEsProporcion && mioParetoPref.ivblnMostrarEscalaPorcentual) ivblnMostrarEscalaPorcentual = false;
				OnPropertyChanged("ivblnHayValorBaseYRef");
			}
			// The axes are rebuilt because the proportion flag decides the absolute axis unit.
			ConstruirEjes();
			ConstruirParetoClases();
		}

		/// <summary>
		/// Rebuilds the classes from the groups. Each class gets one segment per active group id,
		/// holding the summed values of the groups that share the id. The method also fills the
		/// total and the extremes used for the axis range, and rebuilds the legend titles.
		/// </summary>
		private void ConstruirParetoClases()
		{
			mivvalDtSumaTotal = 0;
			mivvalDtMax = double.MinValue;
			mivvalDtMin = double.MaxValue;

			mcoParetoClases = new List<ParetoClase>();
			mcoIdStyleDeId = new Dictionary<int, IdStyle>();

			double lvvalDt, lvvalDtDen;
			Dictionary<ParetoDataGrup, int> lcvIdxDeGrup = null;
			SortedDictionary<int, List<ParetoDataGrup>> lcoEnParetoDataGrupsPorId = null; // para acceder en forma sumarizada a los ParetoDataGrups con el mismo Id

			bool lvblnOcultarClasesEnCero;

			// With several groups, ids are numbered in list order: -1 means unassigned and takes
			// the next number, while an explicit id restarts numbering after itself. For example,
			// ids -1, -1, 5, -1 become 1, 2, 5, 6.
			if (mcoParetoDataGrups.Count > 1)
			{
				lcoEnParetoDataGrupsPorId = new SortedDictionary<int, List<ParetoDataGrup>>();
				lcvIdxDeGrup = new Dictionary<ParetoDataGrup, int>();
				short lvnumId = 1;
				for (var i = 0; i < mcoParetoDataGrups.Count; i++)
				{
					var lioParetoDataGrup = mcoParetoDataGrups[i];
					if (lioParetoDataGrup.ivnumIdDataGrup == -1)
					{
						lioParetoDataGrup.ivnumIdDataGrup = lvnumId++;
					}
					else
					{
						lvnumId = Convert.ToInt16(lioParetoDataGrup.ivnumIdDataGrup + 1);
					}
					// Inactive groups still receive an id but are left out of sums and legend
					// styles. The first active group seen for an id supplies that id's style.
					if (lioParetoDataGrup.ivblnActivo)
					{
						List<ParetoDataGrup> lvcoEnParetoDataGrups = null;
						if (!lcoEnParetoDataGrupsPorId.TryGetValue(lioParetoDataGrup.ivnumIdDataGrup, out lvcoEnParetoDataGrups))
						{
							lvcoEnParetoDataGrups = new List<ParetoDataGrup>();
							lcoEnParetoDataGrupsPorId.Add(lioParetoDataGrup.ivnumIdDataGrup, lvcoEnParetoDataGrups);
							IdStyle lioIdStyle1 = new IdStyle();
							lioIdStyle1.ioParetoDataGrupStyle = lioParetoDataGrup.ioParetoDataGrupStyle;
							mcoIdStyleDeId.Add(lioParetoDataGrup.ivnumIdDataGrup, lioIdStyle1);
						}
						lvcoEnParetoDataGrups.Add(lioParetoDataGrup);
						// Records each active group's position in mcoParetoDataGrups for the
						// segment indices. Dictionary.Add throws if the same group instance
						// appears twice in the list.
						lcvIdxDeGrup.Add(lioParetoDataGrup, i);
					}
				}
			}
			else
			{
				// With no groups, the method leaves an empty class list and the sentinels in
				// place, so Medir returns early. A single group is drawn with style key 0, even
				// though its id is set to 1.
				if (mcoParetoDataGrups.Count == 0) return;
				IdStyle lioIdStyle2 = new IdStyle();
				lioIdStyle2.ioParetoDataGrupStyle = mcoParetoDataGrups[0].ioParetoDataGrupStyle;
				mcoIdStyleDeId.Add(0, lioIdStyle2);
				mcoParetoDataGrups[0].ivnumIdDataGrup = 1;
			}

			// Read once so the setting cannot change in the middle of the loop.
			lvblnOcultarClasesEnCero = ivblnOcultarClasesEnCero;

			for (int i = 0; i < mavstrClasesEnOrdenInicial.Length; i++)
			{
				double lvvalDtBase = 0;
				double lvvalDtRef = 0;
				ParetoClase lioParetoClase = new ParetoClase() { ivnroIdxEnMcvstrClasesEnOrdenInicial = i, ivstrTitulo = mavstrClasesEnOrdenInicial[i] };
				if (mcoParetoDataGrups.Count > 1)
				{
					// SortedDictionary enumerates ids in ascending order, so the segments of every
					// class are ordered by group id.
					foreach (var lcoEnParetoDataGrups in lcoEnParetoDataGrupsPorId)
					{

						// Example: groups A and B share id 1 with values 3 and 4 for this class,
						// and group C has id 2 with value 5. The result is two segments, 7 and 5,
						// and a class base of 12.
						lvvalDt = 0;
						lvvalDtDen = 0;
						var lucoParetoClaseSegmento = new ParetoClaseSegmento() { ivnumStyleId = lcoEnParetoDataGrups.Key, ioParetoClase = lioParetoClase };
						foreach (var lioParetoDataGrup in lcoEnParetoDataGrups.Value)
						{
							lucoParetoClaseSegmento.cvnumIdxEnMcoParetoDataGrups.Add(lcvIdxDeGrup[lioParetoDataGrup]);
							lvvalDt += lioParetoDataGrup.ivvalData(i);
							if (mivblnEsProporcion) lvvalDtDen += lioParetoDataGrup.ivvalDataRef(i);
						}
						lucoParetoClaseSegmento.ivval = lvvalDt;
						if (mivblnEsProporcion) lucoParetoClaseSegmento.ivvalRef = lvvalDtDen;
						lioParetoClase.coSegmentos.Add(lucoParetoClaseSegmento);
						lvvalDtBase += lvvalDt;
						if (mivblnEsProporcion) lvvalDtRef += lvvalDtDen;
						// Side by side, each segment is its own bar, so the extremes follow
						// segment values. A proportional segment counts as its percentage when its
						// reference is positive, for example 30 of 120 counts as 25; otherwise its
						// raw value counts.
						if (!ivblnDataGrupsApilados)
						{
							if (mivblnEsProporcion && lvvalDtDen > 0)
							{
								lvvalDt = 100 * lvvalDt / lvvalDtDen;
								if (lvvalDt > mivvalDtMax) mivvalDtMax = lvvalDt;
								if (lvvalDt < mivvalDtMin) mivvalDtMin = lvvalDt;
							}
							else
							{
								if (lvvalDt > mivvalDtMax) mivvalDtMax = lvvalDt;
								if (lvvalDt < mivvalDtMin) mivvalDtMin = lvvalDt;
							}
						}
					}
				}
				else
				{
					// Single-group case: one segment with style id 0 pointing at group index 0,
					// with the same extreme rules as above.
					var lucoParetoDataGrup = mcoParetoDataGrups[0];
					var lucoParetoClaseSegmento = new ParetoClaseSegmento() { ivnumStyleId = 0, ioParetoClase = lioParetoClase };
					lucoParetoClaseSegmento.cvnumIdxEnMcoParetoDataGrups.Add(0);
					lucoParetoClaseSegmento.ivval = lucoParetoDataGrup.ivvalData(i);
					if (mivblnEsProporcion) lucoParetoClaseSegmento.ivvalRef = lucoParetoDataGrup.ivvalDataRef(i);
					lioParetoClase.coSegmentos.Add(lucoParetoClaseSegmento);
					lvvalDtBase += lucoParetoClaseSegmento.ivval;
					if (mivblnEsProporcion) lvvalDtRef += lucoParetoClaseSegmento.ivvalRef;
					if (!ivblnDataGrupsApilados)
					{
						if (mivblnEsProporcion && lucoParetoClaseSegmento.ivvalRef > 0)
						{
							lvvalDt = 100 * lucoParetoClaseSegmento.ivval / lucoParetoClaseSegmento.ivvalRef;
							if (lvvalDt > mivvalDtMax) mivvalDtMax = lvvalDt;
							if (lvvalDt < mivvalDtMin) mivvalDtMin = lvvalDt;
						}
						else
						{
							if (lucoParetoClaseSegmento.ivval > mivvalDtMax) mivvalDtMax = lucoParetoClaseSegmento.ivval;
							if (lucoParetoClaseSegmento.ivval < mivvalDtMin) mivvalDtMin = lucoParetoClaseSegmento.ivval;
						}
					}
				}
				lioParetoClase.ivvalDtBase = lvvalDtBase;
				if (mivblnEsProporcion)
				{
					lioParetoClase.ivvalDtRef = lvvalDtRef;
				}

				// Stacked bars extend to the class total, so the extremes follow the class sums.
				// For example, segments 7 and 5 contribute 12, or 100 × base / ref when
				// proportional with a positive reference.
				if (ivblnDataGrupsApilados)
				{
					if (mivblnEsProporcion && lioParetoClase.ivvalDtRef > 0)
					{
						lvvalDt = 100 * lioParetoClase.ivvalDtBase / lioParetoClase.ivvalDtRef;
						if (lvvalDt > mivvalDtMax) mivvalDtMax = lvvalDt;
						if (lvvalDt < mivvalDtMin) mivvalDtMin = lvvalDt;
					}
					else
					{
						if (lvvalDtBase > mivvalDtMax) mivvalDtMax = lvvalDtBase;
						if (lvvalDtBase < mivvalDtMin) mivvalDtMin = lvvalDtBase;
					}
				}
				// Every class adds to the total, whether or not it is hidden below.
				mivvalDtSumaTotal += lvvalDtBase;
				if (lvvalDtBase == 0) // se puede producir que el valor total para una clase sea 0, por eso se agrega aca la inclucion de la clase
				{
					if (!lvblnOcultarClasesEnCero) mcoParetoClases.Add(lioParetoClase);
					continue;
				}
				mcoParetoClases.Add(lioParetoClase);
			}
			// Sorts the classes, loads them into the category axis and measures. This happens
			// before the minimum is forced to 0, which only matters to CrearShape as the baseline.
			ReOrdenarClases();
			mivvalDtMin = 0;// estamos usando por ahora un solo baseline para todas las orientaciones
			ConstruirTituloLabels();
		}

		/// <summary>
		/// Unless the original order is kept, sorts by each class's ivvalDt: descending for
		/// vertical bars and ascending for horizontal bars. List.Sort is not stable, so classes
		/// with equal values may change places between rebuilds. The sorted classes then go to the
		/// category axis, and margins are measured again.
		/// </summary>
		private void ReOrdenarClases()
		{
			if (!ivblnMantenerOrdenOriginal)
			{
				mcoParetoClases.Sort(delegate (ParetoClase lio1, ParetoClase lio2)
				{
					return ivblnBarrasHorizontales ? lio1.ivvalDt.CompareTo(lio2.ivvalDt) : lio2.ivvalDt.CompareTo(lio1.ivvalDt);
				});
			}
			mioEjeY.ResetTicks(mcoParetoClases.ToArray());
			Medir();
		}

		/// <summary>
		/// Creates fresh axis objects each call, so any setting made earlier on an axis through the
		/// public getters is lost. The percentage axis always shows positive integer ticks with a %
		/// unit and no grid lines. The absolute axis draws grid lines and, for proportional data,
		/// also a % unit.
		/// </summary>
		private void ConstruirEjes()
		{
			mioEjeXAbsoluto = new EjeContinuo(null, null);
			mioEjeXAbsoluto.ivblnMostrarExtremoInferiorExacto = true;
			mioEjeXAbsoluto.ivblnGridLineas = true;
			mioEjeXAbsoluto.ieAlignUnid = HorizontalAlignment.Left;
			if (mivblnEsProporcion)
			{
				mioEjeXAbsoluto.ivcodUnid = "%";
				mioEjeXAbsoluto.ivblnMostrarUnidadAlLadoDelValor = true;
			}
			mioEjeXPorcentual = new EjeContinuo(null, null);
			mioEjeXPorcentual.ieTipoDatoTick = eTipoDatoTick.EnteroPositivo;
			mioEjeXPorcentual.ivblnMostrarExtremoSuperiorExacto = true;
			mioEjeXPorcentual.ivblnMostrarUnidadAlLadoDelValor = true;
			mioEjeXPorcentual.ivcodUnid = "%";
			mioEjeXPorcentual.ivblnGridLineas = false;
			mioEjeY = new EjeDiscreto();
			mioEjeY.ivvalFontSizeLabel = 10;
			mioEjeY.ivblnVerLinea = false;
			// The starting sides depend on the bar direction. Medir later corrects them when the
			// direction changes.
			if (mioParetoPref.ivblnBarrasHorizontales)
			{
				mioEjeXAbsoluto.ieEjeOrientacion = eEjeOrientacion.HorizontalInferior;
				mioEjeXPorcentual.ieEjeOrientacion = eEjeOrientacion.HorizontalSuperior;
				mioEjeY.ieEjeOrientacion = eEjeOrientacion.VerticalIzquierdo;
			}
			else
			{
				mioEjeXAbsoluto.ieEjeOrientacion = eEjeOrientacion.VerticalIzquierdo;
				mioEjeXPorcentual.ieEjeOrientacion = eEjeOrientacion.VerticalDerecho;
				mioEjeY.ieEjeOrientacion = eEjeOrientacion.HorizontalInferior;
				mioEjeY.ivvalAnguloFontRespectoAHorizontal = 60;
			}
		}

		/// <summary>
		/// For each style id, joins the names of all groups with that id using " + ", for example
		/// "A + B". Inactive groups with the same id are included, because only the id is compared.
		/// With a single group the key is 0, so the title stays empty, but the legend is drawn only
		/// when there is more than one id.
		/// </summary>
		private void ConstruirTituloLabels()
		{
			foreach (var item in mcoIdStyleDeId)
			{
				var lioStrBuilder = new StringBuilder();
				var lblnEsPrimero = true;
				foreach (var lioParetoDataGrup in mcoParetoDataGrups)
				{
					if (lioParetoDataGrup.ivnumIdDataGrup == item.Key)
					{
						if (lblnEsPrimero)
						{
							lblnEsPrimero = false;
						}
						else
						{
							lioStrBuilder.Append(" + ");
						}
						lioStrBuilder.Append(lioParetoDataGrup.ivnomDataGrup);
					}
				}
				item.Value.ivstrTitulo = lioStrBuilder.ToString();
			}
		}

		#endregion

		#region Implementacion de ICyladorChartData

		#region Manejo de Datos

		/// <summary>
		/// True exactly when the data is proportional, meaning each value has a reference. Preparar
		/// raises the notification when this changes.
		/// </summary>
		public bool ivblnHayValorBaseYRef
		{
			get { return mivblnEsProporcion; }
		}

		/// <summary>
		/// These data-description members all forward to mioMgr, so they are available only on
		/// manager-backed charts.
		/// </summary>
		public TernaInfo[] avstrTipoDeConstruccionClase
		{
			get { return mioMgr.avstrTipoDeConstruccionClase; }
		}

		public Flts coFlts
		{
			get
			{
				return mioMgr.coFlts;
			}
		}

		public FltFecha ioFltFecha
		{
			get
			{
				return mioMgr.ioFltFecha;
			}
		}

		public string ivstrDescripcionInfoBase
		{
			get
			{
				return mioMgr.ivstrDescripcionInfoBase;
			}
		}

		public string ivstrDescripcionInfoRef
		{
			get
			{
				return mioMgr.ivstrDescripcionInfoRef;
			}
		}

		/// <summary>
		/// Returns a new array on each call, and an empty array before any build, so callers cannot
		/// reorder the internal list.
		/// </summary>
		public ParetoClase[] aoParetoClases
		{
			get
			{
				if (mcoParetoClases == null)
				{
					return new ParetoClase[0];
				}
				else
				{
					return mcoParetoClases.ToArray();
				}
			}
		}

		public double ivvalDtSumaTotal
		{
			get
			{
				return mivvalDtSumaTotal;
			}
		}

		/// <summary>
		/// Returns the live list. Changes to it are seen on the next ConstruirParetoClases.
		/// </summary>
		public List<ParetoDataGrup> coParetoDataGrups
		{
			get { return mcoParetoDataGrups; }
		}
		#endregion

		#region Medir

        /// <summary>
        /// Pixel margins that Medir works out for the top, bottom, right and left of the plot, plus
        /// the thickness of each continuous axis. CrearShape reads them as minimum space.
        /// </summary>
        private double mivvalPxEjeSuperior = 0;
        private double mivvalPxEjeInferior = 0;
        private double mivvalPxEjeDerecha = 0;
        private double mivvalPxEjeIzquierda = 0;
		private double mivvalPxTransversalAbsoluto = 0;
        private double mivvalPxTransversalPorcentual = 0;

        /// <summary>
        /// Measures the axes and sums the margins they need. An axis on a side adds its thickness
        /// to that side, and raises the two perpendicular sides to at least the overhang at its
        /// ends. Both value axes are always measured, but a scale only adds to the margins when it
        /// is shown; the category axis always adds.
        /// </summary>
        public void Medir()
		{
			double lvvalPxInicialDelInicialPixelsTransversal = 0, lvvalPxFinalDelFinalPixelsTransversal = 0, lvvalPxFinalPixelsEje = 0;

			// Nothing is measured while the extremes still hold their sentinels, for example
			// before any class was built.
			if (mivvalDtMax == double.MinValue || mivvalDtMin == double.MaxValue) return;//hay erro de data

			mivvalPxEjeIzquierda = 0; mivvalPxEjeInferior = 0; mivvalPxEjeDerecha = 0; mivvalPxEjeSuperior = 0;

			// Each axis is moved only when it sits in the wrong family for the bar direction, so a
			// side chosen within the right family, such as a right-hand vertical axis for vertical
			// bars, is kept.
			if (ivblnBarrasHorizontales)
			{
				if (mioEjeXAbsoluto.ieEjeOrientacion == eEjeOrientacion.VerticalDerecho || mioEjeXAbsoluto.ieEjeOrientacion == eEjeOrientacion.VerticalIzquierdo) mioEjeXAbsoluto.ieEjeOrientacion = eEjeOrientacion.HorizontalInferior;
				if (mioEjeXPorcentual.ieEjeOrientacion == eEjeOrientacion.VerticalDerecho || mioEjeXPorcentual.ieEjeOrientacion == eEjeOrientacion.VerticalIzquierdo) mioEjeXPorcentual.ieEjeOrientacion = eEjeOrientacion.HorizontalSuperior;
				if (mioEjeY.ieEjeOrientacion == eEjeOrientacion.HorizontalSuperior || mioEjeY.ieEjeOrientacion == eEjeOrientacion.HorizontalInferior) mioEjeY.ieEjeOrientacion = eEjeOrientacion.VerticalIzquierdo;
			}
			else
			{
				if (mioEjeXAbsoluto.ieEjeOrientacion == eEjeOrientacion.HorizontalInferior || mioEjeXAbsoluto.ieEjeOrientacion == eEjeOrientacion.HorizontalSuperior) mioEjeXAbsoluto.ieEjeOrientacion = eEjeOrientacion.VerticalIzquierdo;
				if (mioEjeXPorcentual.ieEjeOrientacion == eEjeOrientacion.HorizontalInferior || mioEjeXPorcentual.ieEjeOrientacion == eEjeOrientacion.HorizontalSuperior) mioEjeXPorcentual.ieEjeOrientacion = eEjeOrientacion.VerticalDerecho;
				if (mioEjeY.ieEjeOrientacion == eEjeOrientacion.VerticalDerecho || mioEjeY.ieEjeOrientacion == eEjeOrientacion.VerticalIzquierdo) mioEjeY.ieEjeOrientacion = eEjeOrientacion.HorizontalInferior;
			}
			// Proportional bars are percentages, so the absolute axis spans 0 to 100. Otherwise it
			// spans 0 to the largest value, because the baseline is always 0.
			if (mivblnEsProporcion) mioEjeXAbsoluto.Medir(true, 0, 100, null, ref mivvalPxTransversalAbsoluto, ref lvvalPxInicialDelInicialPixelsTransversal, ref lvvalPxFinalDelFinalPixelsTransversal);
			else mioEjeXAbsoluto.Medir(true, 0, mivvalDtMax, null, ref mivvalPxTransversalAbsoluto, ref lvvalPxInicialDelInicialPixelsTransversal, ref lvvalPxFinalDelFinalPixelsTransversal);
			if (ivblnMostrarEscalaAbsoluta)
			{
				switch (mioEjeXAbsoluto.ieEjeOrientacion)
				{
					case eEjeOrientacion.VerticalIzquierdo:
						// Example: a left axis 40 px thick with overhangs of 6 px at the start and
						// 8 px at the end sets the left margin to 40, the top margin to at least 6
						// and the bottom margin to at least 8. On a right axis the start overhang
						// goes to the bottom instead.
						if (mivvalPxEjeSuperior < lvvalPxInicialDelInicialPixelsTransversal) mivvalPxEjeSuperior = lvvalPxInicialDelInicialPixelsTransversal;
						if (mivvalPxEjeInferior < lvvalPxFinalDelFinalPixelsTransversal) mivvalPxEjeInferior = lvvalPxFinalDelFinalPixelsTransversal;
						mivvalPxEjeIzquierda += mivvalPxTransversalAbsoluto;
						break;
					case eEjeOrientacion.VerticalDerecho:
						if (mivvalPxEjeInferior < lvvalPxInicialDelInicialPixelsTransversal) mivvalPxEjeInferior = lvvalPxInicialDelInicialPixelsTransversal;
						if (mivvalPxEjeSuperior < lvvalPxFinalDelFinalPixelsTransversal) mivvalPxEjeSuperior = lvvalPxFinalDelFinalPixelsTransversal;
						mivvalPxEjeDerecha += mivvalPxTransversalAbsoluto;
						break;
					case eEjeOrientacion.HorizontalSuperior:
						if (mivvalPxEjeDerecha < lvvalPxInicialDelInicialPixelsTransversal) mivvalPxEjeDerecha = lvvalPxInicialDelInicialPixelsTransversal;
						if (mivvalPxEjeIzquierda < lvvalPxFinalDelFinalPixelsTransversal) mivvalPxEjeIzquierda = lvvalPxFinalDelFinalPixelsTransversal;
						mivvalPxEjeSuperior += mivvalPxTransversalAbsoluto;
						break;
					case eEjeOrientacion.HorizontalInferior:
						if (mivvalPxEjeDerecha < lvvalPxInicialDelInicialPixelsTransversal) mivvalPxEjeDerecha = lvvalPxInicialDelInicialPixelsTransversal;
						if (mivvalPxEjeIzquierda < lvvalPxFinalDelFinalPixelsTransversal) mivvalPxEjeIzquierda = lvvalPxFinalDelFinalPixelsTransversal;
						mivvalPxEjeInferior += mivvalPxTransversalAbsoluto;
						break;
				}
			}

			lvvalPxInicialDelInicialPixelsTransversal = 0; lvvalPxFinalDelFinalPixelsTransversal = 0; lvvalPxFinalPixelsEje = 0;
			// The percentage axis is always 0 to 100, whatever the data.
			mioEjeXPorcentual.Medir(true, 0, 100, null, ref mivvalPxTransversalPorcentual, ref lvvalPxInicialDelInicialPixelsTransversal, ref lvvalPxFinalDelFinalPixelsTransversal);
			if (ivblnMostrarEscalaPorcentual)
			{
				switch (mioEjeXPorcentual.ieEjeOrientacion)
				{
					case eEjeOrientacion.VerticalIzquierdo:
						if (mivvalPxEjeSuperior < lvvalPxInicialDelInicialPixelsTransversal) mivvalPxEjeSuperior = lvvalPxInicialDelInicialPixelsTransversal;
						if (mivvalPxEjeInferior < lvvalPxFinalDelFinalPixelsTransversal) mivvalPxEjeInferior = lvvalPxFinalDelFinalPixelsTransversal;
						mivvalPxEjeIzquierda += mivvalPxTransversalPorcentual;
						break;
					case eEjeOrientacion.VerticalDerecho:
						if (mivvalPxEjeInferior < lvvalPxInicialDelInicialPixelsTransversal) mivvalPxEjeInferior = lvvalPxInicialDelInicialPixelsTransversal;
						if (mivvalPxEjeSuperior < lvvalPxFinalDelFinalPixelsTransversal) mivvalPxEjeSuperior = lvvalPxFinalDelFinalPixelsTransversal;
						mivvalPxEjeDerecha += mivvalPxTransversalPorcentual; ;
						break;
					case eEjeOrientacion.HorizontalSuperior:
						if (mivvalPxEjeDerecha < lvvalPxInicialDelInicialPixelsTransversal) mivvalPxEjeDerecha = lvvalPxInicialDelInicialPixelsTransversal;
						if (mivvalPxEjeIzquierda < lvvalPxFinalDelFinalPixelsTransversal) mivvalPxEjeIzquierda = lvvalPxFinalDelFinalPixelsTransversal;
						mivvalPxEjeSuperior += mivvalPxTransversalPorcentual;
						break;
					case eEjeOrientacion.HorizontalInferior:
						if (mivvalPxEjeDerecha < lvvalPxInicialDelInicialPixelsTransversal) mivvalPxEjeDerecha = lvvalPxInicialDelInicialPixelsTransversal;
						if (mivvalPxEjeIzquierda < lvvalPxFinalDelFinalPixelsTransversal) mivvalPxEjeIzquierda = lvvalPxFinalDelFinalPixelsTransversal;
						mivvalPxEjeInferior += mivvalPxTransversalPorcentual;
						break;
				}
			}
			lvvalPxInicialDelInicialPixelsTransversal = 0; lvvalPxFinalDelFinalPixelsTransversal = 0; lvvalPxFinalPixelsEje = 0;
            
            // The category axis reports its thickness in lvvalPxFinalPixelsEje and is always
            // counted, because it is always drawn.
            mioEjeY.Medir(true, ref lvvalPxFinalPixelsEje, ref lvvalPxInicialDelInicialPixelsTransversal, ref lvvalPxFinalDelFinalPixelsTransversal);
			switch (mioEjeY.ieEjeOrientacion)
			{
				case eEjeOrientacion.VerticalIzquierdo:
					if (mivvalPxEjeSuperior < lvvalPxInicialDelInicialPixelsTransversal) mivvalPxEjeSuperior = lvvalPxInicialDelInicialPixelsTransversal;
					if (mivvalPxEjeInferior < lvvalPxFinalDelFinalPixelsTransversal) mivvalPxEjeInferior = lvvalPxFinalDelFinalPixelsTransversal;
					mivvalPxEjeIzquierda += lvvalPxFinalPixelsEje;
					break;
				case eEjeOrientacion.VerticalDerecho:
					if (mivvalPxEjeInferior < lvvalPxInicialDelInicialPixelsTransversal) mivvalPxEjeInferior = lvvalPxInicialDelInicialPixelsTransversal;
					if (mivvalPxEjeSuperior < lvvalPxFinalDelFinalPixelsTransversal) mivvalPxEjeSuperior = lvvalPxFinalDelFinalPixelsTransversal;
					mivvalPxEjeDerecha += lvvalPxFinalPixelsEje;
					break;
				case eEjeOrientacion.HorizontalSuperior:
					if (mivvalPxEjeDerecha < lvvalPxInicialDelInicialPixelsTransversal) mivvalPxEjeDerecha = lvvalPxInicialDelInicialPixelsTransversal;
					if (mivvalPxEjeIzquierda < lvvalPxFinalDelFinalPixelsTransversal) mivvalPxEjeIzquierda = lvvalPxFinalDelFinalPixelsTransversal;
					mivvalPxEjeSuperior += lvvalPxFinalPixelsEje;
					break;
				case eEjeOrientacion.HorizontalInferior:
					if (mivvalPxEjeDerecha < lvvalPxInicialDelInicialPixelsTransversal) mivvalPxEjeDerecha = lvvalPxInicialDelInicialPixelsTransversal;
					if (mivvalPxEjeIzquierda < lvvalPxFinalDelFinalPixelsTransversal) mivvalPxEjeIzquierda = lvvalPxFinalDelFinalPixelsTransversal;
					mivvalPxEjeInferior += lvvalPxFinalPixelsEje;
					break;
			}
		}

		#endregion
		#region Render
		/// <summary>
		/// Draws the visible axes first and then the shapes in list order, so bars cover grid lines
		/// and labels cover bars.
		/// </summary>
		internal void Render(System.Windows.Media.DrawingContext drawingContext)
		{
			if (ivblnMostrarEscalaAbsoluta) mioEjeXAbsoluto.Render(drawingContext);
			if (ivblnMostrarEscalaPorcentual) mioEjeXPorcentual.Render(drawingContext);
			mioEjeY.Render(drawingContext);
			foreach (var item in mcoDrShapes) item.Render(drawingContext);
		}

		/// <summary>
		/// Only the first CrearShape builds animated rectangles; after that, rectangles are static.
		/// </summary>
		private bool mivblnPrimeraPasada = true;

		/// <summary>
		/// Widens the caller's range to include this chart's extremes on the value coordinate: X
		/// for horizontal bars, Y for vertical bars. For example, a caller range of 0 to 50 with a
		/// maximum of 80 becomes 0 to 80. Afterwards the minimum is reset to the zero baseline.
		/// </summary>
		public void CorregirExtremos(eCoordenadaCartesiana vieCoordenada, ref double rivvalDtIni, ref double rivvalDtFin)
		{
			switch (vieCoordenada)
			{
				case eCoordenadaCartesiana.X:
					if (ivblnBarrasHorizontales)
					{
						if (rivvalDtFin < mivvalDtMax) rivvalDtFin = mivvalDtMax;
						if (mivvalDtMin < rivvalDtIni) rivvalDtIni = mivvalDtMin;
					}
					break;
				case eCoordenadaCartesiana.Y:
					if (!ivblnBarrasHorizontales)
					{
						if (rivvalDtFin < mivvalDtMax) rivvalDtFin = mivvalDtMax;
						if (mivvalDtMin < rivvalDtIni) rivvalDtIni = mivvalDtMin;
					}
					break;
			}
			mivvalDtMin = 0; // estamos usando por ahora un solo baseline para todas las orientaciones
		}

		/// <summary>
		/// The four space arguments are minimum margins. CrearShape uses, on each side, the larger
		/// of the given space and the margin measured by Medir.
		/// </summary>
		public void Arrange(System.Windows.Rect vioRect, double vivvalEspacioEjeIzquierda, double vivvalEspacioEjeDerecha, double vivvalEspacioEjeInferior, double vivvalEspacioEjeSuperior)
		{
			mioRectRender = vioRect;
			CrearShape(vioRect, vivvalEspacioEjeIzquierda, vivvalEspacioEjeDerecha, vivvalEspacioEjeInferior, vivvalEspacioEjeSuperior);
		}

		/// <summary>
		/// Lays out the category axis, then the percentage axis, then the absolute axis. Next it
		/// builds grid lines, bars with their value labels, the cumulative line and the legend, in
		/// that order, which is also the drawing order. Each bar's rectangle is stored on its
		/// segment for hit testing.
		/// </summary>
		private void CrearShape(Rect vioRect, double vivvalEspacioEjeIzquierda, double vivvalEspacioEjeDerecha, double vivvalEspacioEjeInferior, double vivvalEspacioEjeSuperior)
		{
			mcoDrShapes.Clear();
			string lvstrTexto;
			Rect lioRect;
			double lvvalPxeje = 0, lvvalPxEjeInferior = 0, lvvalPxEjeSuperior = 0, lvvalPxEjeIzquierda = 0, lvvalPxEjeDerecha = 0, lvvalPxTransversalPorcentual = 0;
			// The category axis gets a strip along its side, with a thickness equal to the larger
			// of the given space and the measured margin.
			switch (mioEjeY.ieEjeOrientacion)
			{
				case eEjeOrientacion.VerticalIzquierdo:
					lvvalPxEjeInferior = Math.Max(vivvalEspacioEjeInferior, mivvalPxEjeInferior);
					lvvalPxEjeSuperior = Math.Max(vivvalEspacioEjeSuperior, mivvalPxEjeSuperior);
					lvvalPxeje = Math.Max(vivvalEspacioEjeIzquierda, mivvalPxEjeIzquierda);
					lioRect = new Rect(vioRect.Left, vioRect.Top, lvvalPxeje, vioRect.Height);
					mioEjeY.Arrange(true, lioRect, lvvalPxEjeInferior, lvvalPxEjeSuperior);
					break;
				case eEjeOrientacion.VerticalDerecho:
					lvvalPxEjeInferior = Math.Max(vivvalEspacioEjeInferior, mivvalPxEjeInferior);
					lvvalPxEjeSuperior = Math.Max(vivvalEspacioEjeSuperior, mivvalPxEjeSuperior);
					lvvalPxeje = Math.Max(vivvalEspacioEjeDerecha, mivvalPxEjeDerecha);
					lioRect = new Rect(vioRect.Right - lvvalPxeje, vioRect.Top, lvvalPxeje, vioRect.Height);
					mioEjeY.Arrange(true, lioRect, lvvalPxEjeInferior, lvvalPxEjeSuperior);
					break;
				case eEjeOrientacion.HorizontalSuperior:
					lvvalPxEjeIzquierda = Math.Max(vivvalEspacioEjeIzquierda, mivvalPxEjeIzquierda);
					lvvalPxEjeDerecha = Math.Max(vivvalEspacioEjeDerecha, mivvalPxEjeDerecha);
					lvvalPxeje = Math.Max(vivvalEspacioEjeSuperior, mivvalPxEjeSuperior);
					lioRect = new Rect(vioRect.Left, vioRect.Top, vioRect.Width, lvvalPxeje);
					mioEjeY.Arrange(true, lioRect, lvvalPxEjeIzquierda, lvvalPxEjeDerecha);
					break;
				case eEjeOrientacion.HorizontalInferior:
					lvvalPxEjeIzquierda = Math.Max(vivvalEspacioEjeIzquierda, mivvalPxEjeIzquierda);
					lvvalPxEjeDerecha = Math.Max(vivvalEspacioEjeDerecha, mivvalPxEjeDerecha);
					lvvalPxeje = Math.Max(vivvalEspacioEjeInferior, mivvalPxEjeInferior);
					lioRect = new Rect(vioRect.Left, vioRect.Bottom - lvvalPxeje, vioRect.Width, lvvalPxeje);
					mioEjeY.Arrange(true, lioRect, lvvalPxEjeIzquierda, lvvalPxEjeDerecha);
					break;
			}

			// True when the percentage scale is shown on the same side as the absolute scale. The
			// percentage axis then takes a strip as wide as its own thickness at the start of the
			// margin, and the absolute axis is placed right after it.
			bool lvblnConsiderarHayEjeP = ivblnMostrarEscalaPorcentual && mioEjeXPorcentual.ieEjeOrientacion == mioEjeXAbsoluto.ieEjeOrientacion;
			switch (mioEjeXPorcentual.ieEjeOrientacion)
			{
				case eEjeOrientacion.VerticalIzquierdo:
					lvvalPxEjeInferior = Math.Max(vivvalEspacioEjeInferior, mivvalPxEjeInferior);
					lvvalPxEjeSuperior = Math.Max(vivvalEspacioEjeSuperior, mivvalPxEjeSuperior);
					if (lvblnConsiderarHayEjeP) // agrego esto para que la escala apalastada por la escala de la derecha no quede espaciada mucho del eje que es
					{
						lvvalPxeje = mivvalPxTransversalPorcentual;
						lvvalPxTransversalPorcentual = mivvalPxTransversalPorcentual;
					}
					else lvvalPxeje = Math.Max(vivvalEspacioEjeIzquierda, mivvalPxEjeIzquierda);
					Rect lvioRectTmp2 = new Rect(vioRect.Left, vioRect.Top, lvvalPxeje, vioRect.Height);
					mioEjeXPorcentual.Arrange(true, lvioRectTmp2, lvvalPxEjeInferior, lvvalPxEjeSuperior);
					break;
				case eEjeOrientacion.VerticalDerecho:
					lvvalPxEjeInferior = Math.Max(vivvalEspacioEjeInferior, mivvalPxEjeInferior);
					lvvalPxEjeSuperior = Math.Max(vivvalEspacioEjeSuperior, mivvalPxEjeSuperior);
					if (lvblnConsiderarHayEjeP)
					{
						lvvalPxeje = mivvalPxTransversalPorcentual;
						lvvalPxTransversalPorcentual = mivvalPxTransversalPorcentual;
					}
					else lvvalPxeje = Math.Max(vivvalEspacioEjeDerecha, mivvalPxEjeDerecha);
					// A right or bottom axis starts at the far edge minus the full margin, so it
					// sits inside the rectangle.
					Rect lvioRectTmp = new Rect(vioRect.Right - Math.Max(vivvalEspacioEjeDerecha, mivvalPxEjeDerecha), vioRect.Top, lvvalPxeje, vioRect.Height);
					mioEjeXPorcentual.Arrange(true, lvioRectTmp, lvvalPxEjeInferior, lvvalPxEjeSuperior);
					break;
				case eEjeOrientacion.HorizontalSuperior:
					lvvalPxEjeIzquierda = Math.Max(vivvalEspacioEjeIzquierda, mivvalPxEjeIzquierda);
					lvvalPxEjeDerecha = Math.Max(vivvalEspacioEjeDerecha, mivvalPxEjeDerecha);
					if (lvblnConsiderarHayEjeP)
					{
						lvvalPxeje = mivvalPxTransversalPorcentual;
						lvvalPxTransversalPorcentual = mivvalPxTransversalPorcentual;
					}
					else lvvalPxeje = Math.Max(vivvalEspacioEjeSuperior, mivvalPxEjeSuperior);
					lioRect = new Rect(vioRect.Left, vioRect.Top, vioRect.Width, lvvalPxeje);
					mioEjeXPorcentual.Arrange(true, lioRect, lvvalPxEjeIzquierda, lvvalPxEjeDerecha);
					break;
				case eEjeOrientacion.HorizontalInferior:
					lvvalPxEjeIzquierda = Math.Max(vivvalEspacioEjeIzquierda, mivvalPxEjeIzquierda);
					lvvalPxEjeDerecha = Math.Max(vivvalEspacioEjeDerecha, mivvalPxEjeDerecha);
					if (lvblnConsiderarHayEjeP)
					{
						lvvalPxeje = mivvalPxTransversalPorcentual;
						lvvalPxTransversalPorcentual = mivvalPxTransversalPorcentual;
					}
					else lvvalPxeje = Math.Max(vivvalEspacioEjeInferior, mivvalPxEjeInferior);
					lioRect = new Rect(vioRect.Left, vioRect.Bottom - Math.Max(vivvalEspacioEjeInferior, mivvalPxEjeInferior), vioRect.Width, lvvalPxeje);
					mioEjeXPorcentual.Arrange(true, lioRect, lvvalPxEjeIzquierda, lvvalPxEjeDerecha);
					break;
			}

			switch (mioEjeXAbsoluto.ieEjeOrientacion)
			{
				case eEjeOrientacion.VerticalIzquierdo:
					lvvalPxEjeInferior = Math.Max(vivvalEspacioEjeInferior, mivvalPxEjeInferior);
					lvvalPxEjeSuperior = Math.Max(vivvalEspacioEjeSuperior, mivvalPxEjeSuperior);
					if (lvblnConsiderarHayEjeP)
					{
						// Example: a left margin of 90 with a percentage axis 30 thick puts that
						// axis at the left edge with width 30, and the absolute axis 30 px further
						// in, with width equal to the larger of 60 and its own thickness.
						lvvalPxeje = Math.Max(vivvalEspacioEjeIzquierda - lvvalPxTransversalPorcentual, mivvalPxTransversalAbsoluto); // se ajusta la posicion del eje en funcion del espacio taomado por el la escala del eje porcentual
					}
					else lvvalPxeje = Math.Max(vivvalEspacioEjeIzquierda, mivvalPxEjeIzquierda);
					lioRect = new Rect(vioRect.Left + lvvalPxTransversalPorcentual, vioRect.Top, lvvalPxeje, vioRect.Height); // tambien se ajusta la localizacion inicial de modo que entre en el espacio sobrante, siempre ubica la escala en el borde de "fuera" del gridchart
					mioEjeXAbsoluto.Arrange(true, lioRect, lvvalPxEjeInferior, lvvalPxEjeSuperior);
					break;
				case eEjeOrientacion.VerticalDerecho:
					lvvalPxEjeInferior = Math.Max(vivvalEspacioEjeInferior, mivvalPxEjeInferior);
					lvvalPxEjeSuperior = Math.Max(vivvalEspacioEjeSuperior, mivvalPxEjeSuperior);
					if (lvblnConsiderarHayEjeP)
					{
						lvvalPxeje = Math.Max(vivvalEspacioEjeDerecha - lvvalPxTransversalPorcentual, mivvalPxTransversalAbsoluto); // se ajusta la posicion del eje en funcion del espacio taomado por el la escala del eje porcentual
					}
					else lvvalPxeje = Math.Max(vivvalEspacioEjeDerecha, mivvalPxEjeDerecha);
					lioRect = new Rect(vioRect.Right - Math.Max(vivvalEspacioEjeDerecha, mivvalPxEjeDerecha) + lvvalPxTransversalPorcentual, vioRect.Top, lvvalPxeje, vioRect.Height); // tambien se ajusta la localizacion inicial de modo que entre en el espacio sobrante, siempre ubica la escala en el borde de "fuera" del gridchart
					mioEjeXAbsoluto.Arrange(true, lioRect, lvvalPxEjeInferior, lvvalPxEjeSuperior);
					break;
				case eEjeOrientacion.HorizontalSuperior:
					lvvalPxEjeIzquierda = Math.Max(vivvalEspacioEjeIzquierda, mivvalPxEjeIzquierda);
					lvvalPxEjeDerecha = Math.Max(vivvalEspacioEjeDerecha, mivvalPxEjeDerecha);
					if (lvblnConsiderarHayEjeP)
					{
						lvvalPxeje = Math.Max(vivvalEspacioEjeSuperior - lvvalPxTransversalPorcentual, mivvalPxTransversalAbsoluto); // se ajusta la posicion del eje en funcion del espacio taomado por el la escala del eje porcentual
					}
					else lvvalPxeje = Math.Max(vivvalEspacioEjeSuperior, mivvalPxEjeSuperior);
					lioRect = new Rect(vioRect.Left, vioRect.Top + lvvalPxTransversalPorcentual, vioRect.Width, lvvalPxeje); // tambien se ajusta la localizacion inicial de modo que entre en el espacio sobrante, siempre ubica la escala en el borde de "fuera" del gridchart
					mioEjeXAbsoluto.Arrange(true, lioRect, lvvalPxEjeIzquierda, lvvalPxEjeDerecha);
					break;
				case eEjeOrientacion.HorizontalInferior:
					lvvalPxEjeIzquierda = Math.Max(vivvalEspacioEjeIzquierda, mivvalPxEjeIzquierda);
					lvvalPxEjeDerecha = Math.Max(vivvalEspacioEjeDerecha, mivvalPxEjeDerecha);
					if (lvblnConsiderarHayEjeP)
					{
						lvvalPxeje = Math.Max(vivvalEspacioEjeInferior - lvvalPxTransversalPorcentual, mivvalPxTransversalAbsoluto); // se ajusta la posicion del eje en funcion del espacio taomado por el la escala del eje porcentual
					}
					else lvvalPxeje = Math.Max(vivvalEspacioEjeInferior, mivvalPxEjeInferior);
					lioRect = new Rect(vioRect.Left, vioRect.Bottom - Math.Max(vivvalEspacioEjeInferior, mivvalPxEjeInferior) + lvvalPxTransversalPorcentual, vioRect.Width, lvvalPxeje); // tambien se ajusta la localizacion inicial de modo que entre en el espacio sobrante, siempre ubica la escala en el borde de "fuera" del gridchart
					mioEjeXAbsoluto.Arrange(true, lioRect, lvvalPxEjeIzquierda, lvvalPxEjeDerecha);
					break;
			}

			// Pixel position of a value v on the absolute axis is ivvalEscA + v × ivvalEscB, as
			// the bar code below computes it.
			var lvvalEscalaEsponencial = mioEjeXAbsoluto.ivvalEscA;
			var lvvalEscalaLinealyGeometrica = mioEjeXAbsoluto.ivvalEscB;
			Pen lioPenGridLine = null;
			DrLine lioDrLine = null;
			DrRectangle lioDrRectangle = null;
			double lvvalPxPuntoRef;
			RectAnimation lioRectAnimation = null;

			//estos son los gridlines 
			if (mioEjeXAbsoluto.ivblnGridLineas) // grafico las ayudas visuales
			{
				lioPenGridLine = mioEjeXAbsoluto.ioPenGridLines;
				switch (mioEjeXAbsoluto.ieEjeOrientacion)
				{
					case eEjeOrientacion.HorizontalSuperior:
					case eEjeOrientacion.HorizontalInferior:
						foreach (var lvvalPxPosicion in mioEjeXAbsoluto.avvalPxGridLines)
						{
							lioDrLine = new DrLine(new Point(lvvalPxPosicion, Math.Max(vivvalEspacioEjeSuperior, mivvalPxEjeSuperior))
								, new Point(lvvalPxPosicion, vioRect.Bottom - Math.Max(vivvalEspacioEjeInferior, mivvalPxEjeInferior)), lioPenGridLine);
							mcoDrShapes.Add(lioDrLine);
						}
						break;
					case eEjeOrientacion.VerticalIzquierdo:
					case eEjeOrientacion.VerticalDerecho:
						foreach (var lvvalPxPosicion in mioEjeXAbsoluto.avvalPxGridLines)
						{
							lioDrLine = new DrLine(new Point(Math.Max(vivvalEspacioEjeIzquierda, mivvalPxEjeIzquierda), lvvalPxPosicion)
								, new Point(vioRect.Right - Math.Max(vivvalEspacioEjeDerecha, mivvalPxEjeDerecha), lvvalPxPosicion), lioPenGridLine);
							mcoDrShapes.Add(lioDrLine);
						}
						break;
				}
			}

			if (mioEjeXPorcentual.ivblnGridLineas) // grafico las ayudas visuales
			{
				lioPenGridLine = mioEjeXPorcentual.ioPenGridLines;
				switch (mioEjeXPorcentual.ieEjeOrientacion)
				{
					case eEjeOrientacion.HorizontalSuperior:
					case eEjeOrientacion.HorizontalInferior:
						foreach (var lvvalPxPosicion in mioEjeXPorcentual.avvalPxGridLines)
						{
							lioDrLine = new DrLine(new Point(lvvalPxPosicion, Math.Max(vivvalEspacioEjeSuperior, mivvalPxEjeSuperior))
								, new Point(lvvalPxPosicion, vioRect.Bottom - Math.Max(vivvalEspacioEjeInferior, mivvalPxEjeInferior)), lioPenGridLine);
							mcoDrShapes.Add(lioDrLine);
						}
						break;
					case eEjeOrientacion.VerticalIzquierdo:
					case eEjeOrientacion.VerticalDerecho:
						foreach (var lvvalPxPosicion in mioEjeXPorcentual.avvalPxGridLines)
						{
							lioDrLine = new DrLine(new Point(Math.Max(vivvalEspacioEjeIzquierda, mivvalPxEjeIzquierda), lvvalPxPosicion)
								, new Point(vioRect.Right - Math.Max(vivvalEspacioEjeDerecha, mivvalPxEjeDerecha), lvvalPxPosicion), lioPenGridLine);
							mcoDrShapes.Add(lioDrLine);
						}
						break;

				}
			}

			// Shifting the tier right by 16 gives the WPF rendering tier, which is compared
			// against 0. The first-pass animation is therefore enabled at any tier.
			var lvblnActivarAnimacion = RenderCapability.Tier >> 16 >= 0;
			// Bars take 90% of the tick spacing. For example, a spacing of 40 gives a bar 36 wide
			// starting 18 before the class centre.
			double lvvalAnchoBarra = 0.9 * mioEjeY.ivvalPxEntreTicks;
			double lvvalYBarra = 0, lvvalXBarra = 0, lvvalAltoBarra = 0;
			double lvvalXini = 0, lvvalXfin = 0, lvvalYfin = 0;
			for (var i = 0; i < mcoParetoClases.Count; i++)
			{
				ParetoClase lioParetoClase = mcoParetoClases[i];
				lvvalXBarra = lioParetoClase.ivvalPx - lvvalAnchoBarra / 2;
				// Stacked segments are laid end to end along the value axis from the baseline.
				// Side-by-side segments split the bar thickness, so 36 shared by 3 segments gives
				// 12 each.
				if (ivblnDataGrupsApilados)
				{
					lvvalXini = lvvalEscalaEsponencial + mivvalDtMin * lvvalEscalaLinealyGeometrica;
					lvvalYfin = lvvalXBarra;
					lvvalAltoBarra = lvvalAnchoBarra;
				}
				else
				{
					lvvalYBarra = lvvalXBarra;
					lvvalAltoBarra = lvvalAnchoBarra / lioParetoClase.coSegmentos.Count; //no hace falta evitar la division por cero porque siempre va a tener algo que mostrar
				}
				foreach (var lioParetoClaseSegmento in lioParetoClase.coSegmentos)
				{
					var lioParetoDataGrupStyle = mcoIdStyleDeId[lioParetoClaseSegmento.ivnumStyleId].ioParetoDataGrupStyle;
					double lvvalDt = 0;
					// A proportional segment with a zero reference gets value 0 and so a
					// zero-length bar.
					if (mivblnEsProporcion)
					{
						if (lioParetoClaseSegmento.ivvalRef > 0)
							lvvalDt = 100 * lioParetoClaseSegmento.ivval / lioParetoClaseSegmento.ivvalRef;
					}
					else
					{
						lvvalDt = lioParetoClaseSegmento.ivval;
					}
					// Example for stacked bars with ivvalEscA 50 and ivvalEscB 2, and values 7 and
					// 5: the first segment runs from 50 with length 14, the second from 64 with
					// length 10.
					if (ivblnDataGrupsApilados)
					{
						lvvalXfin = lvvalXini;
						lvvalPxPuntoRef = lvvalEscalaLinealyGeometrica * (lvvalDt - mivvalDtMin);
						lvvalXini += lvvalPxPuntoRef;
					}
					else
					{
						lvvalXfin = lvvalEscalaEsponencial + mivvalDtMin * lvvalEscalaLinealyGeometrica;
						lvvalPxPuntoRef = lvvalEscalaLinealyGeometrica * (lvvalDt - mivvalDtMin);
						// A negative length is turned around so that the rectangle starts at the
						// smaller coordinate and has a positive size.
						if (lvvalPxPuntoRef < 0)
						{
							lvvalXfin = lvvalXfin + lvvalPxPuntoRef;
							lvvalPxPuntoRef = -lvvalPxPuntoRef;
						}
						lvvalYfin = lvvalYBarra;
						lvvalYBarra += lvvalAltoBarra;
					}
					// For horizontal bars, X is the value axis. For vertical bars the roles are
					// swapped and the category coordinate becomes X.
					if (ivblnBarrasHorizontales)
					{
						lioRect = new Rect(lvvalXfin, lvvalYfin, lvvalPxPuntoRef, lvvalAltoBarra); // x,y,w,h
					}
					else
					{
						// A stacked vertical segment can have a negative length, so its start is
						// moved back by that length and the height is negated.
						if (lvvalPxPuntoRef > 0)
						{
							lioRect = new Rect(lvvalYfin, lvvalXfin, lvvalAltoBarra, lvvalPxPuntoRef); // y,x,h,w
						}
						else
						{
							lioRect = new Rect(lvvalYfin, lvvalXfin + lvvalPxPuntoRef, lvvalAltoBarra, -lvvalPxPuntoRef); // y,x,h,w
						}
					}
					// GetParetoClaseDePt searches these stored rectangles, so hit tests match the
					// last CrearShape.
					lioParetoClaseSegmento.ioRect = lioRect;
					// On the first pass the rectangle grows over one second from zero size at the
					// axis: from the left edge for horizontal bars, from the bottom edge for
					// vertical bars.
					if (mivblnPrimeraPasada & lvblnActivarAnimacion)
					{
						Rect lvioAnimRectFrom;
						if (ivblnBarrasHorizontales)
							lvioAnimRectFrom = new Rect(lioRect.X, lioRect.Y, 0, lioRect.Height); // la animacion parte desde el eje
						else
							lvioAnimRectFrom = new Rect(lioRect.X, lioRect.Y + lioRect.Height, lioRect.Width, 0); // la animacion parte desde el eje
						var lvduration = TimeSpan.FromSeconds(1);
						lioRectAnimation = new RectAnimation(lioRect, new System.Windows.Duration(lvduration));
						lioDrRectangle = new DrRectangle(lioRect, lioParetoDataGrupStyle.ioPenBordeClase, lioParetoDataGrupStyle.ioBrushInteriorClase, lioRectAnimation, lvioAnimRectFrom);
						// aca no se puede ejecutar la animacion porque a medida que me vaya moviendo entre capas va animar/reiniciar la animacion en cada movimiento
						lioDrRectangle.ioTag = lioParetoClaseSegmento;
					}
					else
					{
						if (lioParetoClaseSegmento == mioParetoClaseSegmentoSel)
						{
							lioDrRectangle = new DrRectangle(lioRect, lioParetoDataGrupStyle.ioPenBordeClase, lioParetoDataGrupStyle.ioBrushInteriorClaseSel);
						}
						else
						{
							lioDrRectangle = new DrRectangle(lioRect, lioParetoDataGrupStyle.ioPenBordeClase, lioParetoDataGrupStyle.ioBrushInteriorClase);
						}
						lioDrRectangle.ioTag = lioParetoClaseSegmento;
					}
					lioDrRectangle.ivvalRadious = mioParetoStyle.ivvalRadioRectClase;
					mcoDrShapes.Add(lioDrRectangle);
					// Labels are built only for positive segment values, and only when at least
					// one label option applies.
					if (lioParetoClaseSegmento.ivval > 0 && (ivblnMostrarValoresAbsDeBarra || ivblnMostrarValoresPorcDeBarra || (mivblnEsProporcion && ivblnMostrarValoresAbsBaseYRefDeBarra)))
					{
						var lvvalFontSize = mioParetoStyle.ivvalFontSizeDatosClase;
						var lioStrBuilder = new StringBuilder();
						var lvblnAnyhayma = false;
						// The absolute label is the segment percentage with two decimals when the
						// data is proportional, or "-" when the reference is 0. Otherwise it is
						// the raw value.
						if (ivblnMostrarValoresAbsDeBarra)
						{
							if (mivblnEsProporcion)
							{
								if (lioParetoClaseSegmento.ivvalRef > 0)
								{
									lioStrBuilder.Append(MathAux.ivstrFormatDeciAbs(100 * lioParetoClaseSegmento.ivval / lioParetoClaseSegmento.ivvalRef, 2));
									lioStrBuilder.Append("%");
								}
								else
								{
									lioStrBuilder.Append("-");
								}
							}
							else
							{
								lioStrBuilder.Append(MathAux.ivstrFormatDeciAbs(lioParetoClaseSegmento.ivval, 2));
							}
							lvblnAnyhayma = true;
						}
						// The base and reference pair goes on its own line. The font drops to 80%
						// when another line comes before it, for example from 12 to 9.6.
						if (mivblnEsProporcion && ivblnMostrarValoresAbsBaseYRefDeBarra)
						{
							if (lvblnAnyhayma)
							{
								lvvalFontSize = 0.8 * lvvalFontSize;
								lioStrBuilder.AppendLine();
							}
							lioStrBuilder.Append(lioParetoClaseSegmento.ivval.ToString() + " / " + lioParetoClaseSegmento.ivvalRef.ToString());
							lvblnAnyhayma = true;
						}
						// Percent of the chart total. Example for proportional data: 30 of 120 is
						// 25%, and with a total of 200 this gives 10000 × 30 / 120 / 200 = 12.5.
						// For plain data, 30 of 200 gives 15 %.
						if (ivblnMostrarValoresPorcDeBarra)
						{
							if (lvblnAnyhayma) lioStrBuilder.AppendLine();
							if (mivblnEsProporcion)
							{
								if (lioParetoClaseSegmento.ivvalRef > 0)
								{
									lioStrBuilder.Append(MathAux.ivstrFormatDeciRel(10000 * lioParetoClaseSegmento.ivval / lioParetoClaseSegmento.ivvalRef / mivvalDtSumaTotal, 3));
									lioStrBuilder.Append("%");
								}
								else
								{
									lioStrBuilder.Append("-");
								}
							}
							else
							{
								lioStrBuilder.Append(MathAux.ivstrFormatDeciRel(100 * lioParetoClaseSegmento.ivval / mivvalDtSumaTotal, 3) + " %");
							}
						}
						var lioFormattedText = new FormattedText(lioStrBuilder.ToString(),
								CultureInfo.InvariantCulture,
								FlowDirection.LeftToRight,
								mioParetoStyle.ioTypeFaceDatosClase,
								lvvalFontSize,
								lioParetoDataGrupStyle.ioBrushTextoInteriorClase);
						lioFormattedText.TextAlignment = TextAlignment.Center;
						DrText lioDrText;
						Point lioLocationInicial;
						var lioBrush = mioParetoStyle.ioBrushFontCuadroLabels;
						// Text fits when twice its width is within the bar width and its height
						// within the bar height. Otherwise the font is scaled by the smaller of
						// the two 0.9 ratios. If the new size is still above 8, the text stays
						// centred inside the bar; if not, it is placed outside with the legend-box
						// brush.
						if (ivblnBarrasHorizontales)
						{
							if (2 * lioFormattedText.Width > lioRect.Width || lioFormattedText.Height > lioRect.Height)
							{
								// Example: a bar 60 × 20 and text 40 × 14 at size 12 give ratios
								// of 0.675 and about 1.29, so the new size is 8.1. That is above
								// 8, so the label is drawn inside the bar.
								var lvvalRatioX = 0.9 * lioRect.Width / (2 * lioFormattedText.Width);
								var lvvalRatioY = 0.9 * lioRect.Height / lioFormattedText.Height;
								double lvvalNuevoFontSize = lvvalFontSize * Math.Min(lvvalRatioX, lvvalRatioY);
								if (lvvalNuevoFontSize > 8)// agregado para que no se vean ilegibles
								{
									lvvalFontSize = lvvalNuevoFontSize;
									lioFormattedText = new FormattedText(lioStrBuilder.ToString(),
																CultureInfo.InvariantCulture,
																FlowDirection.LeftToRight,
																mioParetoStyle.ioTypeFaceDatosClase,
																lvvalFontSize,
																lioParetoDataGrupStyle.ioBrushTextoInteriorClase);
									lioFormattedText.TextAlignment = TextAlignment.Center;
									lioLocationInicial = new Point(lioRect.X + lioRect.Width / 2, lioRect.Y + lioRect.Height / 2 - lioFormattedText.Height / 2);
									lioBrush = lioParetoDataGrupStyle.ioBrushTextoInteriorClase;
								}
								else
								{
									// For a horizontal bar, small text goes 10 px past the bar end
									// and is left-aligned.
									lioLocationInicial = new Point(lioRect.Right + 10, lioRect.Y + lioRect.Height / 2 - lioFormattedText.Height / 2);
									lioFormattedText.TextAlignment = TextAlignment.Left;
								}
							}
							else
							{
								lioLocationInicial = new Point(lioRect.X + lioRect.Width / 2, lioRect.Y + lioRect.Height / 2 - lioFormattedText.Height / 2);
								lioBrush = lioParetoDataGrupStyle.ioBrushTextoInteriorClase;
							}
						}
						else
						{
							if (2 * lioFormattedText.Width > lioRect.Width || lioFormattedText.Height > lioRect.Height)
							{
								var lvvalRatioX = 0.9 * lioRect.Width / (2 * lioFormattedText.Width);
								var lvvalRatioY = 0.9 * lioRect.Height / lioFormattedText.Height;
								double lvvalNuevoFontSize = lvvalFontSize * Math.Min(lvvalRatioX, lvvalRatioY);
								if (lvvalNuevoFontSize > 8)// agregado para que no se vean ilegibles
								{
									lvvalFontSize = lvvalNuevoFontSize;
									lioFormattedText = new FormattedText(lioStrBuilder.ToString(),
																CultureInfo.InvariantCulture,
																FlowDirection.LeftToRight,
																mioParetoStyle.ioTypeFaceDatosClase,
																lvvalFontSize,
																lioParetoDataGrupStyle.ioBrushTextoInteriorClase);
									lioFormattedText.TextAlignment = TextAlignment.Center;
									// When the text is still larger than the bar in a direction,
									// FormattedText is limited to the bar's size in that
									// direction.
									if (lvvalRatioY < 1) lioFormattedText.MaxTextHeight = lioRect.Height;
									if (lvvalRatioX < 1) lioFormattedText.MaxTextWidth = lioRect.Width;
									lioLocationInicial = new Point(lioRect.X + lioRect.Width / 2 - lioFormattedText.Width / 2, lioRect.Y + lioRect.Height / 2 - lioFormattedText.Height / 2);
									lioBrush = lioParetoDataGrupStyle.ioBrushTextoInteriorClase;
								}
								else
								{
									// For a vertical bar, small text goes above the bar, 1.2 text
									// heights over its top.
									lioLocationInicial = new Point(lioRect.X + lioRect.Width / 2, lioRect.Y - lioFormattedText.Height * 1.2);
								}
							}
							else
							{
								lioLocationInicial = new Point(lioRect.X + lioRect.Width / 2, lioRect.Y + lioRect.Height / 2 - lioFormattedText.Height / 2);
								lioBrush = lioParetoDataGrupStyle.ioBrushTextoInteriorClase;
							}
						}
						if (!string.IsNullOrEmpty(lioStrBuilder.ToString()))
						{
							lioDrText = new DrText(lioFormattedText, lioLocationInicial, mioParetoStyle.ioTypeFaceDatosClase, lvvalFontSize, lioBrush);
							mcoDrShapes.Add(lioDrText);
						}
					}
				}
			}
			// Later Arranges build static rectangles, so moving between views does not restart the
			// animation.
			mivblnPrimeraPasada = false;

			// The cumulative line needs a positive total. Each point sits at a class centre, at
			// the running percentage of the total. For example, bases 50, 30 and 20 give 50%, 80%
			// and 100%. Positions use the percentage axis scale, ivvalEscA + pct × ivvalEscB.
			if (mivvalDtSumaTotal > 0 && (ivblnMostrarLineaAcumulada || ivblnMostrarValoresPorcLineaAcumulada))
			{
				double lvposA = mioEjeXPorcentual.ivvalEscA;
				double lvposB = mioEjeXPorcentual.ivvalEscB;
				lioPenGridLine = mioParetoStyle.ioPenLineaAcumulada;
				double lvdt = 0;
				Point lioPointIni, lioPointFin;
				List<Rect> lcoRectTxtOcupadas = new List<Rect>();
				double lvypos = 0;
				if (ivblnBarrasHorizontales)
				{
					lvdt = 0;
					// For horizontal bars the walk runs from the last class to the first and
					// starts half a tick beyond the last class at 0%.
					lioPointIni = new Point(lvposA, mcoParetoClases[mcoParetoClases.Count - 1].ivvalPx - mioEjeY.ivvalPxEntreTicks / 2);
					for (var i = mcoParetoClases.Count - 1; i >= 0; i--)
					{
						var lioParetoClase = mcoParetoClases[i];
						lvdt = lvdt + (100 * lioParetoClase.ivvalDtBase) / mivvalDtSumaTotal;
						lioPointFin = new Point(lvposA + lvdt * lvposB, lioParetoClase.ivvalPx);
						if (ivblnMostrarLineaAcumulada)
						{
							mcoDrShapes.Add(new DrLine(lioPointIni, lioPointFin, mioParetoStyle.ioPenLineaAcumulada));
							// Circle markers are drawn only when percentage boxes are not drawn at
							// the points.
							if (!ivblnMostrarValoresPorcLineaAcumulada) mcoDrShapes.Add(new DrPoint(lioPointFin, eTipoDrPoint.Circulo, mioParetoStyle.ioPenLineaAcumulada, null, 10));
						}
						lioPointIni = lioPointFin;
					}
					if (ivblnMostrarValoresPorcLineaAcumulada)
					{
						// The percentages are recomputed in a second pass, and lcoRectTxtOcupadas
						// is shared by all these boxes so the helper sees the boxes placed before
						// each one.
						lvdt = 0;
						for (var i = mcoParetoClases.Count - 1; i >= 0; i--)
						{
							var lioParetoClase = mcoParetoClases[i];
							lvdt = lvdt + (100 * lioParetoClase.ivvalDtBase) / mivvalDtSumaTotal;
							lioPointFin = new Point(lvposA + lvdt * lvposB, lioParetoClase.ivvalPx);
							lvypos = lioPointFin.Y;
							lvstrTexto = lvdt.ToString("0.00") + " %";
							CyladorChartUtils.GraficarCuadroTexto(lvstrTexto, lioPointFin.X, TextAlignment.Center, mioParetoStyle.ioTypeFaceDatosClase, 10, mioParetoStyle.ioBrushTxtLineaAcumulada, mioParetoStyle.ioPenLineaAcumulada, mioParetoStyle.ioBrushTxtBgLineaAcumulada, ref lvypos, ref lcoRectTxtOcupadas, mcoDrShapes);
						}
					}
				}
				else
				{
					lvdt = 0;
					// For vertical bars the walk runs in list order and starts half a tick before
					// the first class at 0%.
					lioPointIni = new Point(mcoParetoClases[0].ivvalPx - mioEjeY.ivvalPxEntreTicks / 2, lvposA);
					foreach (var lioParetoClase in mcoParetoClases)
					{
						lvdt = lvdt + (100 * lioParetoClase.ivvalDtBase) / mivvalDtSumaTotal;
						lioPointFin = new Point(lioParetoClase.ivvalPx, lvposA + lvdt * lvposB);
						if (ivblnMostrarLineaAcumulada)
						{
							mcoDrShapes.Add(new DrLine(lioPointIni, lioPointFin, mioParetoStyle.ioPenLineaAcumulada));
							if (!ivblnMostrarValoresPorcLineaAcumulada) mcoDrShapes.Add(new DrPoint(lioPointFin, eTipoDrPoint.Circulo, mioParetoStyle.ioPenLineaAcumulada, null, 10));
						}
						lioPointIni = lioPointFin;
					}
					if (ivblnMostrarValoresPorcLineaAcumulada)
					{
						lvdt = 0;
						foreach (var lioParetoClase in mcoParetoClases)
						{
							lvdt = lvdt + (100 * lioParetoClase.ivvalDtBase) / mivvalDtSumaTotal;
							lioPointFin = new Point(lioParetoClase.ivvalPx, lvposA + lvdt * lvposB);
							lvypos = lioPointFin.Y;
							lvstrTexto = lvdt.ToString("0.00") + " %";
							CyladorChartUtils.GraficarCuadroTexto(lvstrTexto, lioPointFin.X, TextAlignment.Center, mioParetoStyle.ioTypeFaceDatosClase, 10, mioParetoStyle.ioBrushTxtLineaAcumulada, mioParetoStyle.ioPenLineaAcumulada, mioParetoStyle.ioBrushTxtBgLineaAcumulada, ref lvypos, ref lcoRectTxtOcupadas, mcoDrShapes);
						}
					}
				}
			}

			// Legend width comes from the longest title. Example for automatic placement with font
			// size 10, three ids and border 1: height is 3 × 14 + 2 + 2 = 46, and width is the
			// longest title plus 22. The box goes to the bottom right for horizontal bars and to
			// the top right for vertical bars.
			if (ivblnMostrarCuadroLabels && mcoIdStyleDeId.Count > 1)
			{
				double lvvalMaxTitulo = 0, lvvalAltoCuadro = 0, lvvalFontSize = ivvalFontSizeCuadroLabels;
				var lcoFormattedTitles = new List<FormattedText>();
				foreach (var lio in mcoIdStyleDeId.Values)
				{
					var lioFormattedText = new FormattedText(lio.ivstrTitulo,
						CultureInfo.InvariantCulture,
						FlowDirection.LeftToRight,
						mioParetoStyle.ioTypeFaceCuadroLabels,
						lvvalFontSize,
						mioParetoStyle.ioBrushFontCuadroLabels);
					if (lioFormattedText.Width > lvvalMaxTitulo) lvvalMaxTitulo = lioFormattedText.Width;
					lcoFormattedTitles.Add(lioFormattedText);
				}
				if (ivblnUbicCuadroLabelsAutomatico)
				{
					lvvalMaxTitulo += 2 * lvvalFontSize + 2 * ivvalAnchoBordeCuadroLabels;
					lvvalAltoCuadro = mcoIdStyleDeId.Count * (4 + lvvalFontSize) + 2 * ivvalAnchoBordeCuadroLabels + 2;
					if (ivblnBarrasHorizontales)
					{
						ivvalPxXCuadroLabels = mioRectRender.Right - lvvalMaxTitulo - lvvalFontSize;
						ivvalPxYCuadroLabels = mioRectRender.Bottom - mivvalPxEjeInferior - lvvalAltoCuadro - lvvalFontSize;
						ivvalPxAltoCuadroLabels = lvvalAltoCuadro;
						ivvalPxAnchoCuadroLabels = lvvalMaxTitulo;
					}
					else
					{
						ivvalPxXCuadroLabels = mioRectRender.Right - mivvalPxEjeDerecha - lvvalMaxTitulo - lvvalFontSize;
						ivvalPxYCuadroLabels = mioRectRender.Top + mivvalPxEjeSuperior + lvvalFontSize;
						ivvalPxAltoCuadroLabels = lvvalAltoCuadro;
						ivvalPxAnchoCuadroLabels = lvvalMaxTitulo;
					}
				}

				// fondo  
				lioDrRectangle = new DrRectangle(new Rect(ivvalPxXCuadroLabels, ivvalPxYCuadroLabels, ivvalPxAnchoCuadroLabels, ivvalPxAltoCuadroLabels), mioParetoStyle.ioPenBordeYTextoCuadroLabels, mioParetoStyle.ioBrushInteriorCuadroLabels);
				mcoDrShapes.Add(lioDrRectangle);
				// Each row steps by font size + 4. A square swatch of font size sits half a font
				// size in from the box edge, and the text starts at two font sizes in.
				var lvvalPxYActual = ivvalPxYCuadroLabels + 2;
				var lvi = 0;
				foreach (var lio in mcoIdStyleDeId.Values)
				{
					// Both loops enumerate the same unchanged dictionary, so lcoFormattedTitles
					// lines up with these rows.
					lioDrRectangle = new DrRectangle(new Rect(ivvalPxXCuadroLabels + lvvalFontSize / 2, lvvalPxYActual + 2, lvvalFontSize, lvvalFontSize), lio.ioParetoDataGrupStyle.ioPenBordeClase, lio.ioParetoDataGrupStyle.ioBrushInteriorClase);
					mcoDrShapes.Add(lioDrRectangle);

					var lioDrTitle = new DrText(lcoFormattedTitles[lvi++], new Point(ivvalPxXCuadroLabels + 2 * lvvalFontSize, lvvalPxYActual + 2), mioParetoStyle.ioTypeFaceCuadroLabels, lvvalFontSize, mioParetoStyle.ioBrushFontCuadroLabels);
					mcoDrShapes.Add(lioDrTitle);

					lvvalPxYActual += lvvalFontSize + 4;
				}
			}
		}

		/// <summary>
		/// Both hit tests use the whole arranged rectangle, not the individual bars.
		/// </summary>
		public bool RectPerteneciente(System.Windows.Rect vioRect)
		{
			return mioRectRender.IntersectsWith(vioRect);
		}

		public bool PointPerteneciente(System.Windows.Point vioPoint)
		{
			return mioRectRender.Contains(vioPoint);
		}

		public bool Seleccionar(System.Windows.Rect vioRect)
		{
			return false;
		}

		public void ResetSel()
		{
		}


		/// <summary>
		/// Returns the first segment, in display order, whose stored rectangle contains the point,
		/// or null when none does. The rectangles come from the last Arrange.
		/// </summary>
		internal ParetoClaseSegmento GetParetoClaseDePt(Point lioPt)
		{
			ParetoClase lioParetoclase;
			for (int i = 0; i < mcoParetoClases.Count; i++)
			{
				lioParetoclase = mcoParetoClases[i];
				foreach (var lioParetoClaseSegmento in lioParetoclase.coSegmentos)
				{
					if (lioParetoClaseSegmento.ioRect.Contains(lioPt))
					{
						return lioParetoClaseSegmento;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Sends the manager the class's input index and the indices of the groups summed into the
		/// segment. A Prepare answer triggers a full rebuild here, and the caller gets the action
		/// back to decide what to redraw.
		/// </summary>
		internal eTipoAccionRequeridaEnChart ParetoSegmentSelected(ParetoClaseSegmento vioParetoClaseSegmento)
		{
			var lvTipoAccionRequeridaEnChart = mioMgr.DataGrupSeleccionado(vioParetoClaseSegmento.ioParetoClase.ivnroIdxEnMcvstrClasesEnOrdenInicial, vioParetoClaseSegmento.cvnumIdxEnMcoParetoDataGrups);
			if (lvTipoAccionRequeridaEnChart == eTipoAccionRequeridaEnChart.Prepare)
			{
				Preparar();
			}
			return lvTipoAccionRequeridaEnChart;
		}
		#endregion

		#region Export

		/// <summary>
		/// Writes the chart as an EMF metafile in a temporary file and returns its path. Layout is
		/// redone for the given size with zero margins, so the measured margins decide the layout.
		/// Content is drawn in the same order as on screen. The drawing context and metafile are
		/// disposed before the device context is released.
		/// </summary>
		public string ivstrEMFDeCyladorDV(double vivvalWidth, double vivvalHeight)
		{
			var lvstrPath = TmpFileMgr.GetTmpFile() + ".emf";
			var lioForm = new System.Windows.Forms.Form();
			var lioGraphics = lioForm.CreateGraphics();
			var lioMetafile = new Metafile(lvstrPath, lioGraphics.GetHdc());
			System.Drawing.Graphics lioContext = System.Drawing.Graphics.FromImage(lioMetafile);
			lioContext.CompositingQuality = Drawing2d.CompositingQuality.HighQuality;
			lioContext.TextRenderingHint = TextRenderingHint.AntiAlias;
			lioContext.TextContrast = 1;

			((ICyladorChartData)this).Arrange(new Rect(0, 0, vivvalWidth, vivvalHeight), 0, 0, 0, 0);
			if (ivblnMostrarEscalaAbsoluta) mioEjeXAbsoluto.Render(lioContext);
			if (ivblnMostrarEscalaPorcentual) mioEjeXPorcentual.Render(lioContext);
			mioEjeY.Render(lioContext);
			foreach (var item in mcoDrShapes) item.Render(lioContext);

			lioContext.Dispose(); lioMetafile.Dispose();
			lioGraphics.ReleaseHdc(); lioGraphics.Dispose();
			return lvstrPath;
		}


		/// <summary>
		/// Paints the canvas background with the style's fill colour, then re-arranges to the given
		/// rectangle and draws in the on-screen order.
		/// </summary>
		public void Render(SiberixReport.ICanvas vioCanvas, Rect vioRect)
		{
			vioCanvas.Background.Brush =
			new SiberixGraph.SolidColorBrush(CyladorShape.GetSiberixColorDeWpfColor(mioParetoStyle.ioClrFondo));

			((ICyladorChartData)this).Arrange(vioRect, 0, 0, 0, 0);
			if (ivblnMostrarEscalaAbsoluta) mioEjeXAbsoluto.Render(vioCanvas);
			if (ivblnMostrarEscalaPorcentual) mioEjeXPorcentual.Render(vioCanvas);
			mioEjeY.Render(vioCanvas);
			foreach (var item in mcoDrShapes) item.Render(vioCanvas);
		}

		/// <summary>
		/// Re-arranges to the given rectangle and writes the axes and shapes to XML in the same
		/// order as the other Render overloads.
		/// </summary>
		public void Render(XmlWriter vioXml, Rect vioRect)
		{
			((ICyladorChartData)this).Arrange(vioRect, 0, 0, 0, 0);
			if (ivblnMostrarEscalaAbsoluta) mioEjeXAbsoluto.Render(vioXml);
			if (ivblnMostrarEscalaPorcentual) mioEjeXPorcentual.Render(vioXml);
			mioEjeY.Render(vioXml);
			foreach (var item in mcoDrShapes) item.Render(vioXml);
		}


		#endregion
		#endregion
	}
}
