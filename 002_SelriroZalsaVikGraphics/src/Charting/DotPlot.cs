/*
 * Draws a dot plot of one UniSet as a WPF element, and can replay the same drawing onto a GDI+
 * Graphics, a report ICanvas, an XmlWriter or an EMF file. The constructor and AsignarUniSet
 * resolve optional dictionaries that the UniSet carries under configured keys: one gives each
 * SGKey a date or a number for a second axis, and the others restyle points per SGKey. Medir sizes
 * the owned axes; Arrange then hands a rectangle to CrearShape, which rebuilds the mcoDrShapes
 * list of lines, points and labels. Every Render overload only draws the axes and that list, so an
 * Arrange must come first. Without a Y dictionary, points whose X values fall within one point
 * width are stacked into columns kept in mcvvalXaPilon; with one, each point sits at its own X and
 * Y. Seleccionar maps a rectangle back to data indices using the axis scales and, in the stacked
 * case, the columns left by the last CrearShape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using Selriro.ZalsaVik.Graphics.Shapes;
using Selriro.MileVex.UiBrDc.Stat;
using Selriro.MileVex.UiBrDc.Stat.Spc;
using System.Windows.Media.Animation;
using Selriro.ZalsaVik.Wpf;
using System.ComponentModel;
using System.Xml;
using System.Windows.Documents;

using S = Selriro.MileVex.UiBrDc.Stat.StatResources;

namespace Selriro.ZalsaVik.Graphics.Charting
{
  /// <summary>
  /// Implements the style and preference interfaces by forwarding to mioDotPlotStyle and
  /// mioDotPlotPref, and the chart-data interfaces through CorregirExtremos, Arrange and the Render
  /// overloads. Its own WPF layout passes call Medir from MeasureOverride and Arrange from
  /// ArrangeOverride, so the shapes follow the element's size. Hosts that draw elsewhere call
  /// Arrange with their own rectangle and margins before calling Render.
  /// </summary>
  public class DotPlot : FrameworkElement, IDotPlotStyle, IDotPlotPref,
                            ICyladorDV, ICyladorChartData, INotifyPropertyChanged, ICyladorChart                       
  {

    #region Typedefs
    
    #region eTipoEjeY
    /// <summary>
    /// Chooses how CrearShape and Seleccionar place points. SinEje means there is no Y dictionary,
    /// so points are stacked into columns. Dtm and Val mean a Y axis exists and each point's Y
    /// comes from a Dictionary&lt;int, DateTime&gt; or a Dictionary&lt;int, double&gt; keyed by
    /// SGKey. VerificarFactibilidadDeDictEjeY sets the value from the runtime type of the stored
    /// dictionary, and the ivcodDictEjeY setter resets it to SinEje when the key is cleared.
    /// </summary>
    private enum eTipoEjeY
    {
      SinEje,
      /// <summary>
      /// Dates are turned into doubles with ToOADate, both for the axis range and for each point,
      /// so the Y axis always works in OLE date numbers.
      /// </summary>
      Dtm,
      Val
    };
    #endregion

    #endregion

    #region Private Fields

    #region Configuration -------------------------------

    //
    //  AXIS
    //
    private EjeContinuo mioEjeX;
    /// <summary>
    /// Null until a Y dictionary is resolved. VerificarFactibilidadDeDictEjeY creates this axis and
    /// adds it as a visual child, and the ivcodDictEjeY setter drops the reference when the key is
    /// cleared. Code that reads its scale or orientation first checks mieTipoEjeY or tests for
    /// null.
    /// </summary>
    private EjeContinuo mioEjeY;

    //
    //  DATOS
    //
    private Selriro.MileVex.UiBrDc.Stat.UniV.UniSet mioUniSet;
    /// <summary>
    /// Rectangle last given to Arrange. RectPerteneciente and PointPerteneciente test against it,
    /// and CrearShape reads it for the base line when the X axis is hidden. Until the first Arrange
    /// it is a zero-sized rectangle at the origin.
    /// </summary>
    private Rect mioRectRender;

    //  Consultar DV_DICCIONARIO.sql: DICTENTRY.vivbnYDt, DICTENTRY.vivlnYNum, DICTENTRY.viveYVal  
    // ===========
    private Dictionary<int, DateTime> mcvdtmEjeY = null;
    /// <summary>
    /// Holds the number variant of the Y dictionary, keyed by SGKey.
    /// VerificarFactibilidadDeDictEjeY keeps at most one of this and mcvdtmEjeY non-null, matching
    /// mieTipoEjeY. A datum whose SGKey is missing here is neither drawn nor selectable in the
    /// scatter layout.
    /// </summary>
    private Dictionary<int, double> mcvvalEjeY = null;

    /// <summary>
    /// Stays SinEje until a Y dictionary of a supported type is resolved.
    /// </summary>
    private eTipoEjeY mieTipoEjeY = eTipoEjeY.SinEje;
    /// <summary>
    /// Y range in data units, or in OLE date numbers for dates. Both start at the opposite extremes
    /// so that the first value scanned in VerificarFactibilidadDeDictEjeY replaces them; a number
    /// dictionary with no entries leaves them at these sentinels. Medir passes them to the Y axis,
    /// and CorregirExtremos widens a shared Y range with them, which changes nothing while no Y
    /// dictionary is loaded.
    /// </summary>
    private double mivvalDtMinY = double.MaxValue;
    private double mivvalDtMaxY = double.MinValue;

    //  Matriz SGaValX -> IdxOriginalLs
    //  [Valor del eje X,         [IdxOriginalLs en ese lugar del eje X]]    
    private Dictionary<double, List<int>> mcvvalXaPilon = null;

    //  Para guardar las cosas de facilitadoras visuales (para variable numerica y SGKey) Clave es SGKey
    //  Son opcionales, si son null NO corresponde estilizar
    private Dictionary<int, System.Windows.Media.Color> mcvnumSGaClrInteriorPunto = null;
    /// <summary>
    /// These per-SGKey styling dictionaries are filled only when the matching key in mioDotPlotPref
    /// names an entry of the UniSet. A null dictionary means that attribute is not styled per
    /// point, and a key missing from a non-null dictionary falls back to the style default for that
    /// point. mcvnumSGaAnchoTotalPunto also changes stacking, because column lengths are then
    /// summed from each point's own size.
    /// </summary>
    private Dictionary<int, System.Windows.Media.Color> mcvnumSGaClrBordePunto = null;
    private Dictionary<int, System.Double> mcvnumSGaGrosorBordePunto = null;
    private Dictionary<int, eTipoDrPoint> mcvnumSGaTipoDrPoint = null;
    private Dictionary<int, double> mcvnumSGaAnchoTotalPunto = null;                       

    #endregion

    #region Dinamicas
    #region Lo setea Medir  ________
    /// <summary>
    /// Pixel space the axes asked for in Medir, split into the band across each axis (Transversal)
    /// and the margins at its two ends. The ref calls to EjeContinuo.Medir update them, and
    /// CrearShape compares each with the caller's matching margin and keeps the larger.
    /// </summary>
    private double mivvalPxEspacioEjeYIzquierda = 0.0;
    private double mivvalPxEspacioEjeYDerecha = 0.0;
    private double mivvalPxEspacioEjeYTransversal = 0.0;
    private double mivvalPxEspacioEjeXIzquierda = 0.0;
    private double mivvalPxEspacioEjeXDerecha = 0.0;
    private double mivvalPxEspacioEjeXTransversal = 0.0;

    #endregion

    #region Lo setea ArrangeOverride
    /// <summary>
    /// Pixel line from which points are laid out: a y coordinate in horizontal mode and an x
    /// coordinate in vertical mode. CrearShape sets it on every pass, to the middle of the free
    /// band when points are centred, to the edge beside the X axis otherwise, or to the rectangle
    /// top or left when a Y axis exists. Seleccionar reuses it to locate the columns.
    /// </summary>
    private double mivvalYBase = 0.0;
    /// <summary>
    /// Scale applied to point sizes when the tallest column does not fit. CrearShape sets it to 1
    /// or to free length divided by needed length; 200 px free and a 400 px column give 0.5, so 10
    /// px points become 5 px. Seleccionar multiplies by it to rebuild the same point rectangles. It
    /// is only updated in the stacked layout.
    /// </summary>
    private double mivvalPxFactorAchicamientoDePunto = 0;
    #endregion

    #endregion

    #region Shapes para Graphics, ICanvas y DrawingContext
    /// <summary>
    /// Everything CrearShape draws except the axes themselves. It is cleared and refilled on each
    /// call, and every Render overload walks it after drawing the axes, so points and lines paint
    /// over the axes.
    /// </summary>
    private List<CyladorShape> mcoDrShapes = new List<CyladorShape>();
    /// <summary>
    /// Full-size background built in ArrangeOverride and painted first in OnRender. In WPF a
    /// Transparent brush, unlike a null one, still makes the area hit-testable, so mouse input
    /// anywhere on the element reaches it.
    /// </summary>
    private DrRectangle mioDrFondo = null;

    #endregion

    #region io, mio  para objetos simples
    /// <summary>
    /// The constructor creates defaults when it receives null. Most public properties forward
    /// straight to these two objects.
    /// </summary>
    private DotPlotPref mioDotPlotPref = null; 
    private DotPlotStyle mioDotPlotStyle = null;

    #endregion

    #region Private RenderFlags
    /// <summary>
    /// True until the first CrearShape finishes. Only on that pass, and only with fewer than 500
    /// data, points get a one-second PointAnimation; later rebuilds draw them without it.
    /// </summary>
    private bool mivblnPrimeraPasada = true;
    #endregion

    #endregion  // End Private Fields

    #region Constructors
    /// <summary>
    /// Uses default preferences and style, and lets the plot create and own its X axis.
    /// </summary>
    public DotPlot(Selriro.MileVex.UiBrDc.Stat.UniV.UniSet vioUniSet) :
        this(vioUniSet, null, null, null)
    {
    }

    /// <summary>
    /// Preferences and style must exist before the axis orientation and the dictionaries are
    /// resolved, so they are set first and AsignarUniSet runs last. A supplied X axis is treated as
    /// shared: ivblnMostrarEjeX is turned off, so this plot neither measures nor draws it and only
    /// reads its scale and orientation. The UniSet is not checked for null here, and AsignarUniSet
    /// reads its cos entries at once.
    /// </summary>
    public DotPlot(Selriro.MileVex.UiBrDc.Stat.UniV.UniSet vioUniSet, EjeContinuo vioEjeX, DotPlotPref vioDotPlotPref, DotPlotStyle vioDotPlotStyle)
    {
      mioDotPlotPref = vioDotPlotPref ?? new DotPlotPref(true);
      mioDotPlotStyle = vioDotPlotStyle ?? new DotPlotStyle(true);

      // Si no hay EjeContinuo crea uno
      if (vioEjeX == null)
      {
        mioEjeX = new EjeContinuo(null, null);
        
        // An axis created here follows the plot direction: at the bottom for a horizontal plot, at
        // the left for a vertical one.
        if (mioDotPlotPref.ivblnHorizontal)
          mioEjeX.ieEjeOrientacion = eEjeOrientacion.HorizontalInferior;
        else
          mioEjeX.ieEjeOrientacion = eEjeOrientacion.VerticalIzquierdo;

        // Only an axis created here becomes a visual child. Medir, CrearShape and AsignarSchema
        // use IsDescendantOf to tell this owned axis apart from a shared one.
        AddVisualChild(mioEjeX);
      }
      else
      {
        mioEjeX = vioEjeX;
        mioDotPlotPref.ivblnMostrarEjeX = false; 
      }

      mioUniSet = vioUniSet;
      AsignarUniSet();
    }
    #endregion

    #region Private AsignarUniSet()
    /// <summary>
    /// Resolves every dictionary key currently set in mioDotPlotPref against mioUniSet.cos. A
    /// UniSet holding an entry named DictEjeY overrides any configured Y key with that name. The Y
    /// key goes through VerificarFactibilidadDeDictEjeY, which throws ApplicationException when the
    /// UniSet or the entry does not fit and builds the Y axis. Each styling key goes through
    /// CyladorChartUtils.VerificarFactibilidadDeDictStyle with the dictionary type expected, and
    /// the result is cast to that type. Keys left empty leave their dictionaries as they were.
    /// </summary>
    private void AsignarUniSet()
    {
      //
      //  Si el UniSet trae el diccionario del eje Y, lo asigna
      //
      if (mioUniSet.cos.ContainsKey("DictEjeY")) mioDotPlotPref.ivcodDictEjeY = "DictEjeY";

      //
      //  Verifica que los diccionarios configurados existan en UniSet
      //
      if (!string.IsNullOrEmpty(mioDotPlotPref.ivcodDictEjeY)) {
        VerificarFactibilidadDeDictEjeY(mioDotPlotPref.ivcodDictEjeY);
      }

      if (!string.IsNullOrEmpty(mioDotPlotPref.ivcodDictStylerClrInteriorPunto))
      {
        mcvnumSGaClrInteriorPunto = (Dictionary<int, System.Windows.Media.Color>)CyladorChartUtils.VerificarFactibilidadDeDictStyle(mioUniSet, mioDotPlotPref.ivcodDictStylerClrInteriorPunto, typeof(Dictionary<int, System.Windows.Media.Color>));
      }

      if (!string.IsNullOrEmpty(mioDotPlotPref.ivcodDictStylerClrBordePunto))
      {
        mcvnumSGaClrBordePunto = (Dictionary<int, System.Windows.Media.Color>)CyladorChartUtils.VerificarFactibilidadDeDictStyle(mioUniSet, mioDotPlotPref.ivcodDictStylerClrBordePunto, typeof(Dictionary<int, System.Windows.Media.Color>));
      }

      if (!string.IsNullOrEmpty(mioDotPlotPref.ivcodDictStylerTipoDrPoint))
      {
        mcvnumSGaTipoDrPoint = (Dictionary<int, eTipoDrPoint>)CyladorChartUtils.VerificarFactibilidadDeDictStyle(mioUniSet, mioDotPlotPref.ivcodDictStylerTipoDrPoint, typeof(Dictionary<int, eTipoDrPoint>));
      }

      if (!string.IsNullOrEmpty(mioDotPlotPref.ivcodDictStylerGrosorBordePunto))
      {
        mcvnumSGaGrosorBordePunto = (Dictionary<int,double>)CyladorChartUtils.VerificarFactibilidadDeDictStyle(mioUniSet, mioDotPlotPref.ivcodDictStylerGrosorBordePunto, typeof(Dictionary<int,double>));
      }

      if (!string.IsNullOrEmpty(mioDotPlotPref.ivcodDictStylerAnchoTotalPunto))
      {
        mcvnumSGaAnchoTotalPunto = (Dictionary<int,double>)CyladorChartUtils.VerificarFactibilidadDeDictStyle(mioUniSet, mioDotPlotPref.ivcodDictStylerAnchoTotalPunto, typeof(Dictionary<int,double>));
      }

    }
    #endregion

    #region Public Measure(), Render()

    /// <summary>
    /// Asks each owned, shown axis for its pixel needs and reports them through two ref values that
    /// are only raised, never lowered, so several charts can share one pair. The Y axis is measured
    /// first because its band across feeds the X axis margin, and the X range comes from
    /// CorregirExtremos. Last, when the 3-sigma line sets the end of the X axis, the right margin
    /// grows so the label centred on that line fits.
    /// </summary>
    public void Medir(ref double rivvalPxALaDerecha, ref double rivvalPxALaIzquierda)
    {
      //
      //  Medición del eje Y
      //  ==================
      if (mioDotPlotPref.ivblnMostrarEjeY && mioEjeY != null)
      {
        //
        //  Sólo si el eje Y pertenece a esta gráfica
        //
        if (mioEjeY.IsDescendantOf(this))
        {
            // A left or top Y axis reserves space on the left; right and bottom ones reserve it on
            // the right. Both branches make the same Medir call and differ only in which ref value
            // they raise.
            if ((mioEjeY.ieEjeOrientacion == eEjeOrientacion.VerticalIzquierdo) ||
                (mioEjeY.ieEjeOrientacion == eEjeOrientacion.HorizontalSuperior))
            {
                mioEjeY.Medir(true, mivvalDtMinY, mivvalDtMaxY, null, ref mivvalPxEspacioEjeYTransversal, 
                    ref mivvalPxEspacioEjeYDerecha, ref mivvalPxEspacioEjeYIzquierda);
                if (mivvalPxEspacioEjeYTransversal > rivvalPxALaIzquierda)
                    rivvalPxALaIzquierda = mivvalPxEspacioEjeYTransversal;
            }
            else
            {
                mioEjeY.Medir(true, mivvalDtMinY, mivvalDtMaxY, null, ref mivvalPxEspacioEjeYTransversal,
                    ref mivvalPxEspacioEjeYDerecha, ref mivvalPxEspacioEjeYIzquierda);
                if (mivvalPxEspacioEjeYTransversal > rivvalPxALaDerecha)
                    rivvalPxALaDerecha = mivvalPxEspacioEjeYTransversal;
            }

        }
      }

      //
      //  Medición del eje X
      //  ==================
      if (mioDotPlotPref.ivblnMostrarEjeX)
      {
        // A shared X axis is measured by whoever owns it, so nothing is done for it here.
        if (mioEjeX.IsDescendantOf(this))
        {
          // Starting from infinities lets CorregirExtremos set the range purely from the data and
          // the enabled lines; if an end comes back untouched, the fallback 0 to 1 keeps the axis
          // finite. For example data from 8 to 11.5 with the 3-sigma lines at 7 and 13 gives the
          // range 7 to 13.
          double ivvalDtIni = double.PositiveInfinity;
          double ivvalDtFin = double.NegativeInfinity; 
          ((ICyladorChartData)this).CorregirExtremos(eCoordenadaCartesiana.X, ref ivvalDtIni, ref ivvalDtFin);

          if (ivvalDtIni == double.PositiveInfinity) ivvalDtIni = 0;
          if (ivvalDtFin == double.NegativeInfinity) ivvalDtFin = 1;

          // The band across the X axis is seeded with the Y axis's measured left margin before the
          // X axis's own Medir receives it by ref.
          mivvalPxEspacioEjeXTransversal = mivvalPxEspacioEjeYIzquierda;

          // With a Y axis, its band across is handed to the X axis as the margin at the same end,
          // left for a left or top Y axis and right otherwise.
          if (mieTipoEjeY != eTipoEjeY.SinEje)
          {
            if ((mioEjeY.ieEjeOrientacion == eEjeOrientacion.VerticalIzquierdo) ||
              (mioEjeY.ieEjeOrientacion == eEjeOrientacion.HorizontalSuperior))
            {
              mivvalPxEspacioEjeXIzquierda = mivvalPxEspacioEjeYTransversal;
            }
            else
            {
              mivvalPxEspacioEjeXDerecha = mivvalPxEspacioEjeYTransversal;
            }
          }

          // The UniSet's data transformation goes along, unlike the Y axis call, which passes
          // null.
          mioEjeX.Medir(true, ivvalDtIni, ivvalDtFin, mioUniSet.ioTrfDatos,
            ref mivvalPxEspacioEjeXTransversal,
            ref mivvalPxEspacioEjeXDerecha,
            ref mivvalPxEspacioEjeXIzquierda);
        }
      }

      //
      //  Medición del string superpuesto de 3sigma
      //  =========================================
      //
      //  Verifica que el cuadro de texto superpuesto no supere el espacio a la derecha
      //
      short c = 0; if (mioUniSet.ioEspeCVActual != null) c = (short)mioUniSet.ioEspeCVActual.ivnroDecimales;
      // The decimal count comes from the current spec, 0 without one, and the 3-sigma text below
      // uses two more.
      string strUnidad = mioUniSet.ivcodUnid;

      #region 3sigma      
      // The text is only measured when mean plus 3 deviations is exactly the X axis end, that is,
      // when that line set the range. The label is centred on the line, so half its width plus 5
      // px may reach past the plot; an 80 px wide label asks for 45 px on the right.
      if (mioDotPlotPref.ivblnMostrarXm3Sigma)
      {
        double ivvalPromedio = mioUniSet.ivvalPromedio;
        double ivvalExtremoDeLaSigma = 3 * mioUniSet.ivvalDesvioEstandarLP;
        double ivvalQConSigmaPositiva = ivvalPromedio + ivvalExtremoDeLaSigma;
        
        if (mioEjeX.ivvalDtFin == ivvalQConSigmaPositiva)
        {
          string ivstrGraf_Sigma3 = String.Format("{0} {1}",
          Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(ivvalQConSigmaPositiva, (short)(c + 2)), strUnidad);

          FormattedText ivfmtTxtSigma3 = new FormattedText(ivstrGraf_Sigma3, System.Globalization.CultureInfo.InvariantCulture,
            FlowDirection.LeftToRight, mioDotPlotStyle.ioTypeFace, mioDotPlotStyle.ivvalFontSize, null);

          if (ivfmtTxtSigma3.Width / 2 + 5 > rivvalPxALaDerecha)
            rivvalPxALaDerecha = ivfmtTxtSigma3.Width / 2 + 5;

        }
      }
      #endregion
    }

    /// <summary>
    /// GDI+ output: axes first, then the shapes of the last Arrange. Nothing is rebuilt here, so
    /// Arrange must already have run with the wanted rectangle.
    /// </summary>
    public void Render(System.Drawing.Graphics vioG)
    {
        //
        //  Dibuja el Eje X e Y
        //
        if (mioDotPlotPref.ivblnMostrarEjeX) mioEjeX.Render(vioG);
        if (mioDotPlotPref.ivblnMostrarEjeY && mioEjeY != null) mioEjeY.Render(vioG);

        //
        //  Dibuja todos los CyladorShapes en la colección
        //
        foreach (CyladorShape ioShape in mcoDrShapes) ioShape.Render(vioG);
    }

    /// <summary>
    /// Same order as the other overloads, for a report ICanvas; Render(ICanvas, Rect) arranges
    /// before calling it.
    /// </summary>
    public void Render(Siberix.Report.ICanvas vioCanvas)
    {
        //
        //  Dibuja el Eje X e Y
        //
        if (mioDotPlotPref.ivblnMostrarEjeX) mioEjeX.Render(vioCanvas);
        if (mioDotPlotPref.ivblnMostrarEjeY && mioEjeY != null) mioEjeY.Render(vioCanvas);

        //
        //  Dibuja todos los CyladorShapes en la colección
        //
        foreach (CyladorShape ioShape in mcoDrShapes) ioShape.Render(vioCanvas);
    }


    /// <summary>
    /// Called by OnRender, which paints the background rectangle before this runs.
    /// </summary>
    public void Render(System.Windows.Media.DrawingContext drawingContext)
    {
        //
        //  Dibuja el Eje X e Y
        //
        if (mioDotPlotPref.ivblnMostrarEjeX) mioEjeX.Render(drawingContext);
        if (mioDotPlotPref.ivblnMostrarEjeY && mioEjeY != null) mioEjeY.Render(drawingContext);

        //
        //  Dibuja todos los CyladorShapes en la colección
        //
        foreach (CyladorShape ioShape in mcoDrShapes) ioShape.Render(drawingContext);
    }
    #endregion

    #region OnRender, MeasureOverride  (para DrawingContext)

    /// <summary>
    /// Runs Medir only for its effect on the measurement fields that CrearShape reads later. The
    /// same local is passed for both ref arguments, so they alias and the reported margins are
    /// thrown away. The size returned is FrameworkElement's default, which does not depend on the
    /// plot content.
    /// </summary>
    protected override Size MeasureOverride(Size availableSize)
    {
      //
      //  No usa availableSize... mide y devuelve lo que vaya pidiendo
      //
      double a = 0.0;
      Medir(ref a, ref a);
      return base.MeasureOverride(availableSize);
    }

    /// <summary>
    /// The background always matches the final size. With no data the method returns before
    /// rebuilding any shape; otherwise the whole final rectangle goes to Arrange with zero external
    /// margins, so only the measured axis sizes shape the layout.
    /// </summary>
    protected override System.Windows.Size ArrangeOverride(System.Windows.Size finalSize)
    {
      mioDrFondo = new DrRectangle(new Rect(0, 0, finalSize.Width, finalSize.Height), null, Brushes.Transparent);
      if (mioUniSet.ivnumDatos == 0) return finalSize;

      ((ICyladorChartData)this).Arrange(new Rect(finalSize), 0.0, 0.0, 0.0, 0.0);

      return base.ArrangeOverride(finalSize);
    }


    /// <summary>
    /// WPF arranges an element before it renders it, so mioDrFondo has been built by
    /// ArrangeOverride when this runs.
    /// </summary>
    protected override void OnRender(DrawingContext drawingContext)
    {
      mioDrFondo.Render(drawingContext);
      Render(drawingContext);
    }
    #endregion  // End OnRender, MeasureOverride
    
    #region Public Pim Methods


    #region CorregirExtremos() y Arrange()
    /// <summary>
    /// Only widens the range the caller passes in, so several charts can agree on shared axes. For
    /// X it takes the data minimum and maximum, then each enabled line: mean plus and minus 3 and 2
    /// deviations, Q1 and Q3, and the spec ivvalMin and ivvalMax. With mean 10 and deviation 1, the
    /// 3-sigma option pushes the ends out to at least 7 and 13. For Y it merges the Y dictionary
    /// range.
    /// </summary>
    void ICyladorChartData.CorregirExtremos(eCoordenadaCartesiana vieCoordenada, ref double rivvalDtIni, ref double rivvalDtFin)
    {
      switch (vieCoordenada)
      {
        case eCoordenadaCartesiana.X:
          if (mioUniSet.ivvalMaxSoloDatos > rivvalDtFin) rivvalDtFin = mioUniSet.ivvalMaxSoloDatos;
          if (mioUniSet.ivvalMinSoloDatos < rivvalDtIni) rivvalDtIni = mioUniSet.ivvalMinSoloDatos;

          if (mioDotPlotPref.ivblnMostrarXm3Sigma)
          {
            double ivvalPromedio = mioUniSet.ivvalPromedio;
            double ivvalExtremoDeLaSigma = 3 * mioUniSet.ivvalDesvioEstandarLP;

            if (ivvalPromedio + ivvalExtremoDeLaSigma > rivvalDtFin) rivvalDtFin = ivvalPromedio + ivvalExtremoDeLaSigma;
            if (ivvalPromedio - ivvalExtremoDeLaSigma < rivvalDtIni) rivvalDtIni = ivvalPromedio - ivvalExtremoDeLaSigma;
          }

          if (mioDotPlotPref.ivblnMostrarXm2Sigma)
          {
            double ivvalPromedio = mioUniSet.ivvalPromedio;
            double ivvalExtremoDeLaSigma = 2 * mioUniSet.ivvalDesvioEstandarLP;

            if (ivvalPromedio + ivvalExtremoDeLaSigma > rivvalDtFin) rivvalDtFin = ivvalPromedio + ivvalExtremoDeLaSigma;
            if (ivvalPromedio - ivvalExtremoDeLaSigma < rivvalDtIni) rivvalDtIni = ivvalPromedio - ivvalExtremoDeLaSigma;
          }

          if (mioDotPlotPref.ivblnMostrarMedianaQ1Q3)
          {
            if (mioUniSet.ivvalQ3 > rivvalDtFin) rivvalDtFin = mioUniSet.ivvalQ3;
            if (mioUniSet.ivvalQ1 < rivvalDtIni) rivvalDtIni = mioUniSet.ivvalQ1;
          }

          // The spec widens the range only when it is both shown and present; its bounds are cast
          // to double before comparing.
          if (mioDotPlotPref.ivblnMostrarEspe && mioUniSet.ioEspeCVActual != null)
          {
            EspeCV ioEspe = mioUniSet.ioEspeCVActual;
            rivvalDtIni = Math.Min(rivvalDtIni, (double)ioEspe.ivvalMin);
            rivvalDtFin = Math.Max(rivvalDtFin, (double)ioEspe.ivvalMax);
          }
          break;

        case eCoordenadaCartesiana.Y:
          if (rivvalDtIni > mivvalDtMinY) rivvalDtIni = mivvalDtMinY;
          if (mivvalDtMaxY > rivvalDtFin) rivvalDtFin = mivvalDtMaxY;
          break;
      }


    }

    /// <summary>
    /// Stores the target rectangle for hit tests and rebuilds all shapes. The four values are the
    /// caller's margins, and CrearShape combines each with the matching measured value by taking
    /// the larger.
    /// </summary>
    void ICyladorChartData.Arrange(Rect vioRect, double vivvalEspacioEjeYIzquierda, double vivvalEspacioEjeYDerecha, 
        double vivvalEspacioEjeXInferior, double vivvalEspacioEjeXSuperior)
    {
      mioRectRender = vioRect;
      //
      //  Crea los shapes correspondientes
      //

      CrearShape(vioRect, vivvalEspacioEjeYIzquierda, vivvalEspacioEjeYDerecha, vivvalEspacioEjeXInferior, vivvalEspacioEjeXSuperior); // Ejes, grilla y puntos
      
 
    }
    #endregion

    
    #region Private CrearShape
    //
    //  vioRect es el Rect disponible en donde debe renderizarse. ArrangeOverride() llama a esta función y por lo tanto los shapes se actualizan
    //  ante cualquier Arrange().
    //
    private void CrearShape(Rect vioRect, 
        double vivvalEspacioEjeYIzquierda, double vivvalEspacioEjeYDerecha, double vivvalEspacioEjeXInferior, 
        double vivvalEspacioEjeXSuperior)
    {

      //
      //  ArrangeOverride puede llamarse n veces. Siempre resetea los DrawingShapes
      //
      mcoDrShapes.Clear();
      // A Y axis counts as present only if this plot owns it. haveEjeY starts true, but it is read
      // only after checking that a Y type exists, and then mioEjeY is not null.
      bool haveEjeY = true; if (mieTipoEjeY != eTipoEjeY.SinEje) haveEjeY = mioEjeY.IsDescendantOf(this);

      bool haveEjeX = mioEjeX.IsDescendantOf(this);


      bool blnHorizontal = mioDotPlotPref.ivblnHorizontal;

      // Shared by the X and Y placement below: Desde and Hasta are the margins at the two ends of
      // the axis being placed, and EspacioUsadoPorEjeTransversal is the band across it, later
      // reused for the point base line and the free length for stacking.
      double ivvalEspacioUsadoPorAmbosEjesDesde = 0;
      double ivvalEspacioUsadoPorAmbosEjesHasta = 0;
      double ivvalEspacioUsadoPorEjeTransversal = 0;

      if (mioDotPlotPref.ivblnMostrarEjeX)
      {
        if (haveEjeX)
        {
          // Each margin is the larger of the caller's value and what Medir measured, so both a
          // neighbouring chart's needs and this plot's own are respected.
          ivvalEspacioUsadoPorAmbosEjesDesde = Math.Max(vivvalEspacioEjeYIzquierda, mivvalPxEspacioEjeXIzquierda);
          ivvalEspacioUsadoPorAmbosEjesHasta = Math.Max(vivvalEspacioEjeYDerecha, mivvalPxEspacioEjeXDerecha);

          //  Determina si vale ubicar abajo o a la izquierda
          if (mioEjeX.ieEjeOrientacion == eEjeOrientacion.HorizontalInferior ||
            mioEjeX.ieEjeOrientacion == eEjeOrientacion.VerticalIzquierdo)
          {
            // A bottom or left X axis uses the caller's bottom margin as its minimum thickness.
            ivvalEspacioUsadoPorEjeTransversal = Math.Max(vivvalEspacioEjeXInferior, mivvalPxEspacioEjeXTransversal);

            if (blnHorizontal)
            {
                // If the band is thicker than the rectangle reaches, it is cut to Bottom so it
                // does not start above zero; Bottom 30 and thickness 40 give a 30 px band starting
                // at 0.
                if (vioRect.Bottom - ivvalEspacioUsadoPorEjeTransversal < 0)
                {
                    ivvalEspacioUsadoPorEjeTransversal = vioRect.Bottom;
                }
                Rect ioRectTransversal = new Rect(vioRect.Left, vioRect.Bottom - ivvalEspacioUsadoPorEjeTransversal, vioRect.Width, ivvalEspacioUsadoPorEjeTransversal);
                mioEjeX.Arrange(true, ioRectTransversal, ivvalEspacioUsadoPorAmbosEjesDesde, ivvalEspacioUsadoPorAmbosEjesHasta);
            }
            else
            {
                // In vertical mode the band is a full-height strip at the left, and the two end
                // margins are passed in swapped order compared with the horizontal call.
                Rect ioRectTransversal = new Rect(vioRect.Left, vioRect.Top, ivvalEspacioUsadoPorEjeTransversal, vioRect.Height);
                mioEjeX.Arrange(true, ioRectTransversal, ivvalEspacioUsadoPorAmbosEjesHasta, ivvalEspacioUsadoPorAmbosEjesDesde);
            }

          }
          else
          {
            // A top or right X axis uses the caller's top margin as its minimum thickness.
            ivvalEspacioUsadoPorEjeTransversal = Math.Max(vivvalEspacioEjeXSuperior, mivvalPxEspacioEjeXTransversal);

            if (blnHorizontal)
            {
                Rect ioRectTransversal = new Rect(vioRect.Left, vioRect.Top, vioRect.Width, ivvalEspacioUsadoPorEjeTransversal);
                mioEjeX.Arrange(true, ioRectTransversal, ivvalEspacioUsadoPorAmbosEjesDesde, ivvalEspacioUsadoPorAmbosEjesHasta);

            }
            else
            {
                // Same cut as at the bottom, against the right edge.
                if (vioRect.Right - ivvalEspacioUsadoPorEjeTransversal < 0)
                {
                    ivvalEspacioUsadoPorEjeTransversal = vioRect.Right;
                }
                Rect ioRectTransversal = new Rect(vioRect.Right - ivvalEspacioUsadoPorEjeTransversal, vioRect.Top, ivvalEspacioUsadoPorEjeTransversal, vioRect.Height);
                mioEjeX.Arrange(true, ioRectTransversal, ivvalEspacioUsadoPorAmbosEjesHasta, ivvalEspacioUsadoPorAmbosEjesDesde);
            }

          }
        }
      }

      //
      //  EJE Y SI CORRESPONDE Y ES HIJO DE ESTA PISTA
      //  ==============================================
      if (mioDotPlotPref.ivblnMostrarEjeY && mieTipoEjeY != eTipoEjeY.SinEje)
      {
        if (haveEjeY)
        {
          // Margins along the Y axis come from the X placement: with no shown X axis, the caller's
          // X margins; otherwise the X band is added on its own side, to Desde for a bottom or
          // left X axis and to Hasta for a top or right one.
          if (!mioDotPlotPref.ivblnMostrarEjeX)
          {
            ivvalEspacioUsadoPorAmbosEjesDesde = vivvalEspacioEjeXInferior;
            ivvalEspacioUsadoPorAmbosEjesHasta = vivvalEspacioEjeXSuperior;
          }
          else
          {
            //
            //  Determina si el eje X está abajo o a la izquierda
            //

            if (mioEjeX.ieEjeOrientacion == eEjeOrientacion.HorizontalInferior ||
              mioEjeX.ieEjeOrientacion == eEjeOrientacion.VerticalIzquierdo)
            {
              ivvalEspacioUsadoPorAmbosEjesDesde = Math.Max(vivvalEspacioEjeXInferior, mivvalPxEspacioEjeXTransversal);
              ivvalEspacioUsadoPorAmbosEjesHasta = vivvalEspacioEjeXSuperior;
            }
            else
            {
              ivvalEspacioUsadoPorAmbosEjesDesde = vivvalEspacioEjeXInferior;
              ivvalEspacioUsadoPorAmbosEjesHasta = Math.Max(vivvalEspacioEjeXSuperior, mivvalPxEspacioEjeXTransversal);
            }
          }

          // The Y axis's own measured end margins replace these when larger.
          if (mivvalPxEspacioEjeYDerecha > ivvalEspacioUsadoPorAmbosEjesHasta) 
              ivvalEspacioUsadoPorAmbosEjesHasta = mivvalPxEspacioEjeYDerecha;

          if (mivvalPxEspacioEjeYIzquierda > ivvalEspacioUsadoPorAmbosEjesDesde) 
              ivvalEspacioUsadoPorAmbosEjesDesde = mivvalPxEspacioEjeYIzquierda;

          //  Determina si vale ubicar a la derecha o abajo
          if (mioEjeY.ieEjeOrientacion == eEjeOrientacion.VerticalDerecho || 
            mioEjeY.ieEjeOrientacion == eEjeOrientacion.HorizontalInferior)
          {
            // A right or bottom Y axis takes a band at the right in horizontal mode or along the
            // bottom in vertical mode, cut like the X band so it never starts before zero.
            ivvalEspacioUsadoPorEjeTransversal = Math.Max(vivvalEspacioEjeYDerecha, mivvalPxEspacioEjeYTransversal);

            Rect ioRect;
            if (blnHorizontal)
            {
                if (vioRect.Right - ivvalEspacioUsadoPorEjeTransversal < 0)
                {
                    ivvalEspacioUsadoPorEjeTransversal = vioRect.Right;
                }
                ioRect = new Rect(vioRect.Right - ivvalEspacioUsadoPorEjeTransversal, vioRect.Top, 
                        ivvalEspacioUsadoPorEjeTransversal, vioRect.Height);
            }
            else
            {
                if (vioRect.Bottom - ivvalEspacioUsadoPorEjeTransversal < 0)
                {
                    ivvalEspacioUsadoPorEjeTransversal = vioRect.Bottom;
                }
                ioRect = new Rect(vioRect.Left, vioRect.Bottom - ivvalEspacioUsadoPorEjeTransversal, 
                        vioRect.Width, ivvalEspacioUsadoPorEjeTransversal);
            }

            mioEjeY.Arrange(true, ioRect, ivvalEspacioUsadoPorAmbosEjesDesde, ivvalEspacioUsadoPorAmbosEjesHasta);
          }
          else
          {
            // A left or top Y axis takes a band at the left or along the top, starting at the
            // rectangle origin.
            ivvalEspacioUsadoPorEjeTransversal = Math.Max(vivvalEspacioEjeYIzquierda, mivvalPxEspacioEjeYTransversal);
            Rect ioRect;
            if (blnHorizontal)
            {
              ioRect = new Rect(vioRect.Left, vioRect.Top, ivvalEspacioUsadoPorEjeTransversal, vioRect.Height);
            }
            else
            {
              ioRect = new Rect(vioRect.Left, vioRect.Top, vioRect.Width, ivvalEspacioUsadoPorEjeTransversal);
            }

            mioEjeY.Arrange(true, ioRect, ivvalEspacioUsadoPorAmbosEjesDesde, ivvalEspacioUsadoPorAmbosEjesHasta);
          }
        }
      }



      //
      //  Línea base cuando no se muestra el eje X
      //
      if (!mioDotPlotPref.ivblnMostrarEjeX)
      {
        // With the X axis hidden, a base line is drawn with the X axis pen along the bottom edge
        // in horizontal mode or the left edge in vertical mode, shortened by the caller's Y
        // margins. Arrange set mioRectRender to vioRect just before, so both branches use the same
        // rectangle.
        DrLine ln;
        if (mieTipoEjeY != eTipoEjeY.SinEje)
        {
          if (blnHorizontal)
          {
            ln = new DrLine(new Point(vivvalEspacioEjeYIzquierda, mioRectRender.Bottom), 
              new Point(vioRect.Right - vivvalEspacioEjeYDerecha, mioRectRender.Bottom), mioEjeX.ioPenLines);
          }
          else
          {
             ln = new DrLine(new Point(mioRectRender.Left, vivvalEspacioEjeYIzquierda), 
               new Point(mioRectRender.Left, vioRect.Bottom - vivvalEspacioEjeYDerecha), mioEjeX.ioPenLines);
          }
        }
        else
        {
          if (blnHorizontal)
          {
            ln = new DrLine(new Point(vivvalEspacioEjeYIzquierda, vioRect.Bottom), 
              new Point(vioRect.Right - vivvalEspacioEjeYDerecha, vioRect.Bottom), mioEjeX.ioPenLines);
          }
          else
          {
             ln = new DrLine(new Point(vioRect.Left, vivvalEspacioEjeYIzquierda), 
               new Point(vioRect.Left, vioRect.Bottom - vivvalEspacioEjeYDerecha), mioEjeX.ioPenLines);
          }
        }
        mcoDrShapes.Add(ln);
      }


      //
      //  Medios para obtener pixel en los ejes:
      //

      double ax = mioEjeX.ivvalEscA;
      // Each axis maps a data value v to the pixel a + b * v, and Seleccionar inverts the same
      // formula. With a = 50 and b = 10, the value 3 lands on pixel 80. ay and by stay 0 when
      // there is no Y axis.
      double bx = mioEjeX.ivvalEscB;
      double ay = 0;
      double by = 0;
      
      if (mieTipoEjeY  != eTipoEjeY.SinEje)
      {
        ay = mioEjeY.ivvalEscA;
        by = mioEjeY.ivvalEscB;
      }

      //
      //  Preparaciones para el paso siguiente:
      //

      Pen ioPen = null;
      Pen ioPenNegro = null;
      DrLine ioDrLine = null;

      //
      //  GRILLAS DE FONDO ------------------------------------------------
      //  Eje X
      //

      if (((IEjePref)mioEjeX).ivblnGridLineas)
      {
        // avvalPxGridLines already holds pixels along the X direction. With the axis shown, each
        // line spans the plot up to the axis band on its side; with it hidden, the line crosses
        // the whole rectangle.
        ioPen = mioEjeX.ioPenGridLines;
        foreach (double ivvaE in mioEjeX.avvalPxGridLines)
        {
          if (mioDotPlotPref.ivblnMostrarEjeX)
          {
            switch (mioEjeX.ieEjeOrientacion)
            {
              case eEjeOrientacion.HorizontalInferior:
                ioDrLine = new DrLine(new Point(ivvaE, vivvalEspacioEjeXSuperior), 
                    new Point(ivvaE, vioRect.Bottom - Math.Max(vivvalEspacioEjeXInferior, mivvalPxEspacioEjeXTransversal)), ioPen);
                break;
              case eEjeOrientacion.HorizontalSuperior:
                ioDrLine = new DrLine(new Point(ivvaE, Math.Max(vivvalEspacioEjeXSuperior, mivvalPxEspacioEjeXTransversal)), 
                    new Point(ivvaE, vioRect.Bottom - vivvalEspacioEjeXInferior), ioPen);
                break;
              case eEjeOrientacion.VerticalIzquierdo:
                ioDrLine = new DrLine(new Point(Math.Max(vivvalEspacioEjeXSuperior, mivvalPxEspacioEjeXTransversal), ivvaE),
                    new Point(vioRect.Right - vivvalEspacioEjeXInferior, ivvaE), ioPen);
                break;
              case eEjeOrientacion.VerticalDerecho:
                ioDrLine = new DrLine(new Point(vivvalEspacioEjeXSuperior, ivvaE),
                 new Point(vioRect.Right - Math.Max(vivvalEspacioEjeXInferior, mivvalPxEspacioEjeXTransversal), ivvaE), ioPen);
                break;
            }
          }
          else
          {
            if (blnHorizontal) 
                ioDrLine = new DrLine(new Point(ivvaE, vioRect.Top), new Point(ivvaE, vioRect.Bottom), ioPen);
            else 
                ioDrLine = new DrLine(new Point(vioRect.Left, ivvaE), new Point(vioRect.Right, ivvaE), ioPen);
          }

          mcoDrShapes.Add(ioDrLine);
        }
      }


      //  Eje Y si corresponde
      if (mieTipoEjeY  != eTipoEjeY.SinEje)
      {
        // Y grid lines follow the same rule, limited by the Y band and by the Hasta margin
        // computed during Y placement.
        if (((IEjePref)mioEjeY).ivblnGridLineas)
        {

          ioPen = mioEjeY.ioPenGridLines;
          foreach (double ivvaE in mioEjeY.avvalPxGridLines)
          {
            if (mioDotPlotPref.ivblnMostrarEjeY)
            {
              switch (mioEjeY.ieEjeOrientacion)
              {
                case eEjeOrientacion.HorizontalInferior:
                  ioDrLine = new DrLine(new Point(ivvaE, vioRect.Top + ivvalEspacioUsadoPorAmbosEjesHasta), 
                      new Point(ivvaE, vioRect.Bottom - Math.Max(vivvalEspacioEjeYIzquierda, mivvalPxEspacioEjeYTransversal)), ioPen);
                  break;
                case eEjeOrientacion.HorizontalSuperior:
                  ioDrLine = new DrLine(new Point(ivvaE, vioRect.Top + Math.Max(vivvalEspacioEjeYIzquierda,mivvalPxEspacioEjeYTransversal)), 
                      new Point(ivvaE, vioRect.Bottom - ivvalEspacioUsadoPorAmbosEjesHasta), ioPen);
                  break;
                case eEjeOrientacion.VerticalIzquierdo:
                  ioDrLine = new DrLine(new Point(vioRect.Left + Math.Max(vivvalEspacioEjeYIzquierda, mivvalPxEspacioEjeYTransversal), ivvaE), 
                      new Point(vioRect.Right - vivvalEspacioEjeYDerecha, ivvaE), ioPen);
                  break;
                case eEjeOrientacion.VerticalDerecho:
                  ioDrLine = new DrLine(new Point(vioRect.Left + ivvalEspacioUsadoPorAmbosEjesHasta, ivvaE),
                  new Point(vioRect.Right - Math.Max(vivvalEspacioEjeYIzquierda, mivvalPxEspacioEjeYTransversal), ivvaE), ioPen);
                  break;
              }
            }
            else
            {
              if (blnHorizontal) 
                  ioDrLine = new DrLine(new Point(vioRect.Left, ivvaE), new Point(vioRect.Right, ivvaE), ioPen);
              else 
                  ioDrLine = new DrLine(new Point(ivvaE, vioRect.Top), new Point(ivvaE, vioRect.Bottom), ioPen);
            }     

            mcoDrShapes.Add(ioDrLine);
          }
        }
      }

      // Read once; when true, each point checks cvnumIdxSel for its unsorted index to pick the
      // selected brush.
      bool blnHaySel = mioUniSet.ivblnHayDatosSel;

      // Last SGKey looked up; it is refreshed per point only when some per-point styling is
      // active.
      int ivnumSGKeyActual = 0;

      //
      // Variables propias del ciclo de puntos
      //
      bool blnEstilizarClrInterior = (mcvnumSGaClrInteriorPunto != null);
      
      /*  Puntero de Brush, porque sea que estilice o no va a cambiar el brush */
      System.Windows.Media.Brush pntbrushPuntoScatter = null;

      // Without per-point fill the default brush is set here, although the point loops below still
      // assign a brush to every point.
      if (!blnEstilizarClrInterior)
        pntbrushPuntoScatter = mioDotPlotStyle.ioBrushInteriorPunto;

      bool blnEstilizarClrBorde = (mcvnumSGaClrBordePunto != null);

      bool blnEstilizarTipoDrPoint = (mcvnumSGaTipoDrPoint != null);
      // The point type starts at the style default and is replaced per SGKey when
      // mcvnumSGaTipoDrPoint exists.
      eTipoDrPoint ieTipoDrPointActual = ieTipoDrPoint;

      // The size handed to every DrPoint; it starts at the style's full point width and is later
      // scaled or replaced per SGKey.
      double ivvalRadio = ivvalAnchoTotalPunto;
      bool blnEstilizarGrosorBorde = (mcvnumSGaGrosorBordePunto != null);

      // Tamaños individuales siempre estilizan incluso si es uno solo
      bool blnEstilizarAnchoTotalPunto = (mcvnumSGaAnchoTotalPunto != null);

      // When any per-point dictionary exists, each point's SGKey is fetched once so all lookups
      // for that point share it.
      bool blnEstilizarAlMenosUnValorIndividual = (blnEstilizarTipoDrPoint || blnEstilizarClrInterior || blnEstilizarGrosorBorde || blnEstilizarClrBorde || blnEstilizarAnchoTotalPunto);

      PointAnimation ioDrFigPointAnimation = null;
      // Animation is limited to sets under 500 data and, further down, to the first pass.
      bool blnAnimarDrFig = (mioUniSet.ivnumDatos < 500);

      //
      //  Un Pen para el borde sea que estilice o no
      //
      if (!blnEstilizarClrBorde && !blnEstilizarGrosorBorde) ioPen = mioDotPlotStyle.ioPenBordePunto;

      ioPenNegro = mioDotPlotStyle.ioPenBordePuntoSeleccionado;

      // Stacked layout: with no Y dictionary, points with near X values pile up in columns.
      if (mieTipoEjeY == eTipoEjeY.SinEje)
      {
        //
        //  Según X, apilando los puntos cercanos
        //
        if (ivblnPuntosApiladosEnMedio)
        {
            // Centred stacks grow both ways from the middle of the space the X axis leaves free.
            // In horizontal mode with Top 0, Bottom 300, a 40 px bottom X band and no top margin,
            // the base line is (260 + 0) / 2 = 130.
            if (blnHorizontal)
            {
                if (ivblnMostrarEjeX)
                {
                    double dblDesde = vioRect.Top; 
                    if (mioEjeX.ieEjeOrientacion == eEjeOrientacion.HorizontalSuperior)
                        dblDesde += ivvalEspacioUsadoPorEjeTransversal;
                    else
                        dblDesde += vivvalEspacioEjeXSuperior;
                    double dblHasta = vioRect.Bottom;
                    if (mioEjeX.ieEjeOrientacion == eEjeOrientacion.HorizontalInferior)
                        dblHasta -= ivvalEspacioUsadoPorEjeTransversal;
                    else
                        dblHasta -= vivvalEspacioEjeXInferior;
                    mivvalYBase = 0.5 * (dblHasta + dblDesde);
                }
                else
                {                    
                    mivvalYBase = 0.5 * (vioRect.Top + vivvalEspacioEjeXSuperior + vioRect.Bottom - vivvalEspacioEjeXInferior);
                }
            }
            else
            {
                if (ivblnMostrarEjeX)
                {
                    double dblDesde = vioRect.Left;
                    if (mioEjeX.ieEjeOrientacion == eEjeOrientacion.VerticalIzquierdo)
                        dblDesde += ivvalEspacioUsadoPorEjeTransversal;
                    else
                        dblDesde += vivvalEspacioEjeYIzquierda;
                    double dblHasta = vioRect.Right;
                    if (mioEjeX.ieEjeOrientacion == eEjeOrientacion.VerticalDerecho)
                        dblHasta -= ivvalEspacioUsadoPorEjeTransversal;
                    else
                        dblHasta -= vivvalEspacioEjeYDerecha;
                    mivvalYBase = 0.5 * (dblHasta + dblDesde);
                }
                else
                {
                    mivvalYBase = 0.5 * (vioRect.Left + vivvalEspacioEjeYIzquierda + vioRect.Right - vivvalEspacioEjeYDerecha);
                }
            }
        }
        else
        {
            // Non-centred stacks start at the edge next to the X axis: the bottom minus a bottom
            // axis band in horizontal mode, or the left plus a left axis band in vertical mode.
            if (blnHorizontal)
            {
                mivvalYBase = vioRect.Bottom; 
                if (mioDotPlotPref.ivblnMostrarEjeX && mioEjeX.ieEjeOrientacion == eEjeOrientacion.HorizontalInferior)
                {
                    mivvalYBase -= ivvalEspacioUsadoPorEjeTransversal;
                }
            }
            else
            {
                mivvalYBase = vioRect.Left;
                if (mioDotPlotPref.ivblnMostrarEjeX && mioEjeX.ieEjeOrientacion == eEjeOrientacion.VerticalIzquierdo)
                {
                    mivvalYBase += ivvalEspacioUsadoPorEjeTransversal;
                }
            }
        }

        // Parallel arrays: the X values in ascending order and, at the same position, each value's
        // unsorted index, which is what SGKey lookups and selection use.
        double[] ioAvvalX = mioUniSet.avvalXOrdenadas;
        int[] ioAvnumX = mioUniSet.avnumIdxOriginalesDeXOrdenadas;

        int x = 0; // Índice en los datos ordenados, avanza siempre

        mivvalPxFactorAchicamientoDePunto = ivvalAnchoTotalPunto;

        //
        //   Agrupa los datos ordenados en pilones dentro de mcvvalXaPilon
        //
        mcvvalXaPilon = new Dictionary<double, List<int>>();

        // Pixel length of the tallest column, compared with the free space once grouping ends.
        double ivvalHeightLongestPilon = 0;
        double ivvalRadioPilon = ivvalRadio;

        // Each outer pass starts a column at the first value not yet used and takes every
        // following value up to one point width past it, converted to data units as width / bx.
        // With bx = 20 px per unit and 10 px points the reach is 0.5: sorted 1.0, 1.3, 1.6 give
        // the column {1.0, 1.3} with limit 1.5, and 1.6 starts the next one. The limit is fixed
        // from the column's first value, not from the last one added.
        while (x < mioUniSet.ivnumDatos)
        {
            //
            // Cada iteración es un pilón distinto
            //
            double ivvalHeightPilon = 0;

            List<int> listIdxOriginalsDelPilon = new List<int>();

            //
            //  Determina cuanto vale el ptoX actual
            //
            double ivvalPuntoX = ioAvvalX[x];
            listIdxOriginalsDelPilon.Add(ioAvnumX[x]);

            //
            //  El mayor valor de datos de eje X incluido en este pilón
            //
            double current_ValorEjeX = ivvalPuntoX;

            // With per-point sizes, the column's first point contributes its own size, and the
            // reach is recomputed from the next point's size; otherwise every point adds
            // ivvalAnchoTotalPunto.
            if (blnEstilizarAnchoTotalPunto)
            {
              ivnumSGKeyActual = mioUniSet.ivnumSGKeyDeIdx(ioAvnumX[x]);
              if (!mcvnumSGaAnchoTotalPunto.TryGetValue(ivnumSGKeyActual, out ivvalRadioPilon)) ivvalRadioPilon = ivvalAnchoTotalPunto;
            }

            ivvalHeightPilon = ivvalRadioPilon;

            //
            //  Pues, a partir del siguiente dato de los ordenados
            //
            x++;

            // The last value in the array forms a column of its own, with nothing further to
            // compare.
            if (x < ioAvvalX.Length)
            {
                if (blnEstilizarAnchoTotalPunto)
                {
                  ivnumSGKeyActual = mioUniSet.ivnumSGKeyDeIdx(ioAvnumX[x]);
                  if (!mcvnumSGaAnchoTotalPunto.TryGetValue(ivnumSGKeyActual, out ivvalRadioPilon)) ivvalRadioPilon = ivvalAnchoTotalPunto;
                }

                //
                //  El pilón abarca los datos que caen dentro del ancho de un punto, expresado en unidades del eje X
                //
                double ivvalLimitePilon;
                // Vertical mode subtracts the same reach instead of adding it.
                if (blnHorizontal) ivvalLimitePilon = ivvalPuntoX + ivvalRadioPilon / bx;
                else ivvalLimitePilon = ivvalPuntoX - ivvalRadioPilon / bx;

                // The inner loop stops at the first value past the limit or at the end of the
                // array; the break keeps it from indexing past the last element.
                while (ioAvvalX[x] <= ivvalLimitePilon)
                {
                    current_ValorEjeX = ioAvvalX[x];
                    listIdxOriginalsDelPilon.Add(ioAvnumX[x]);
                    ivvalHeightPilon += ivvalRadioPilon;

                    x++; if (x == ioAvvalX.Length) break; // No hay nada más adelante q analizar
                }
            }

            //  El pilón se ubica en el centro de los valores que agrupa
            double ivvalDatoEjeX = (ivvalPuntoX + current_ValorEjeX) / 2;

            // The key is the midpoint of the column's first and last values, so {1.0, 1.3} is
            // placed at 1.15. Dictionary.Add throws on a repeated key, so every column needs a
            // distinct midpoint. Seleccionar later binary-searches these keys in enumeration
            // order, which relies on columns being added in ascending X.
            mcvvalXaPilon.Add(ivvalDatoEjeX, listIdxOriginalsDelPilon);

            if (ivvalHeightPilon > ivvalHeightLongestPilon) ivvalHeightLongestPilon = ivvalHeightPilon;
        }

        //
        //  Si el pilón más alto no entra en el espacio disponible, achica los puntos
        //
        mivvalPxFactorAchicamientoDePunto = 1;
        // Free length across the axis is the rectangle height, or width in vertical mode, minus
        // the X band; when the tallest column needs more, all points shrink by the ratio, so 220
        // px free and a 440 px column give 0.5.
        if (ivblnHorizontal)
        {
          if (vioRect.Height - ivvalEspacioUsadoPorEjeTransversal < ivvalHeightLongestPilon)
            mivvalPxFactorAchicamientoDePunto = (vioRect.Height - ivvalEspacioUsadoPorEjeTransversal) / ivvalHeightLongestPilon;
        }
        else
        {
          if (vioRect.Width - ivvalEspacioUsadoPorEjeTransversal < ivvalHeightLongestPilon)
            mivvalPxFactorAchicamientoDePunto = (vioRect.Width - ivvalEspacioUsadoPorEjeTransversal) / ivvalHeightLongestPilon;
        }

        // Uniform point size after shrinking; in per-point mode the sizes looked up below come
        // straight from the dictionary without this factor.
        ivvalRadio = ivvalAnchoTotalPunto * mivvalPxFactorAchicamientoDePunto;
        double ivvalAnchoTotalPuntoTemp = ivvalRadio;
        double valorCentralX;
        
        // Second pass over the columns: each gets its pixel length, a starting position and one
        // DrPoint per member, in the order the members were grouped.
        foreach (KeyValuePair<double, List<int>> ivvalOriginalIdx in mcvvalXaPilon)
        {
            double ivvalHeightPilon;
            if (!blnEstilizarAnchoTotalPunto)
            {
              ivvalHeightPilon = ivvalRadio * ivvalOriginalIdx.Value.Count;
            }
            else
            {
              // Per-point mode sums each member's own size and records the first member's size,
              // which is needed to centre the first point.
              ivvalHeightPilon = 0;

              for (int i = 0; i < ivvalOriginalIdx.Value.Count; i++)
              {
                ivnumSGKeyActual = mioUniSet.ivnumSGKeyDeIdx(ivvalOriginalIdx.Value[i]);                
                if (!mcvnumSGaAnchoTotalPunto.TryGetValue(ivnumSGKeyActual, out ivvalRadio)) ivvalRadio = ivvalAnchoTotalPunto;

                ivvalHeightPilon += ivvalRadio;
                if (i == 0) ivvalAnchoTotalPuntoTemp = ivvalRadio;
              }
            }

            double ivvalDesde; 

            if (ivblnPuntosApiladosEnMedio)
              if (blnHorizontal) ivvalDesde = mivvalYBase + ivvalHeightPilon / 2 - ivvalAnchoTotalPuntoTemp / 2; 
              else ivvalDesde = mivvalYBase - ivvalHeightPilon / 2 + ivvalAnchoTotalPuntoTemp / 2; 
            else
              if (blnHorizontal) ivvalDesde = mivvalYBase - ivvalAnchoTotalPunto / 2;
              else ivvalDesde = mivvalYBase + ivvalAnchoTotalPunto / 2;

            // Pixel position of the column along the X direction, from its midpoint key.
            valorCentralX = ax + bx * ivvalOriginalIdx.Key;

            for (int i = 0; i < ivvalOriginalIdx.Value.Count; i++)
            {
                // After the first point, uniform mode moves one whole point size; per-point mode
                // moves half of this point's size here and half again after drawing, so
                // neighbouring centres sit half of each size apart.
                if (i > 0)
                {
                  if (!blnEstilizarAnchoTotalPunto)
                  {
                    if (blnHorizontal)
                      ivvalDesde -= ivvalRadio; // Estos se mueven el grosor como unidad básica de desplazamiento
                    else
                      ivvalDesde += ivvalRadio; // Estos se mueven el grosor como unidad básica de desplazamiento
                  }
                  else
                  {
                    ivnumSGKeyActual = mioUniSet.ivnumSGKeyDeIdx(ivvalOriginalIdx.Value[i]);
                    if (!mcvnumSGaAnchoTotalPunto.TryGetValue(ivnumSGKeyActual, out ivvalRadio)) ivvalRadio = ivvalAnchoTotalPunto;

                    if (blnHorizontal)
                      ivvalDesde -= ivvalRadio / 2; // Estos se centran distanciados en la mitad de cada uno
                    else
                      ivvalDesde += ivvalRadio / 2; // Estos se centran distanciados en la mitad de cada uno
                  }
                }
                else
                {
                  // The first member of a per-point column takes its own size without moving.
                  if (blnEstilizarAnchoTotalPunto) // Tamaños individuales siempre estilizan incluso si es uno solo
                  {
                    ivnumSGKeyActual = mioUniSet.ivnumSGKeyDeIdx(ivvalOriginalIdx.Value[i]);
                    if (!mcvnumSGaAnchoTotalPunto.TryGetValue(ivnumSGKeyActual, out ivvalRadio)) ivvalRadio = ivvalAnchoTotalPunto;
                  }
                }

                Point ioProcPoint;
                Point ioExtremoParaDrFigLine;

                // In horizontal mode X runs along the screen x; in vertical mode the coordinates
                // swap. The second point lies on the base line at the same X and is passed to
                // DrPoint only when the point is animated.
                if (blnHorizontal)
                {
                  ioProcPoint = new Point(valorCentralX, ivvalDesde);
                  ioExtremoParaDrFigLine = new Point(valorCentralX, mivvalYBase);
                }
                else
                {
                  ioProcPoint = new Point(ivvalDesde, valorCentralX);
                  ioExtremoParaDrFigLine = new Point(mivvalYBase, valorCentralX);
                }
              

                //
                //  Busca los individuales si corresponde
                //
                if (blnEstilizarAlMenosUnValorIndividual) 
                  ivnumSGKeyActual = mioUniSet.ivnumSGKeyDeIdx(ivvalOriginalIdx.Value[i]);
                
                // Fill choice: a per-SGKey colour becomes a brush built by CyladorChartUtils, in
                // its selected form when this point is in the selection; a point with no colour
                // entry, or with no per-point colour at all, uses the style's normal or selected
                // brush.
                if (blnEstilizarClrInterior)
                {
                  System.Windows.Media.Color ioColor;
                  if (mcvnumSGaClrInteriorPunto.TryGetValue(ivnumSGKeyActual, out ioColor))
                  {
                    if (blnHaySel)
                    {
                      if (mioUniSet.cvnumIdxSel.Contains(ivvalOriginalIdx.Value[i]))
                      {
                        pntbrushPuntoScatter = CyladorChartUtils.ioBrushSelDeClr(ioColor);
                      }
                      else pntbrushPuntoScatter = CyladorChartUtils.ioBrushDeClr(ioColor);
                    }
                    else pntbrushPuntoScatter = CyladorChartUtils.ioBrushDeClr(ioColor);
                  }
                  else
                  {
                    if (blnHaySel)
                    {
                      if (mioUniSet.cvnumIdxSel.Contains(ivvalOriginalIdx.Value[i]))
                      {
                        pntbrushPuntoScatter = mioDotPlotStyle.ioBrushInteriorPuntoSeleccionado;
                      }
                      else pntbrushPuntoScatter = mioDotPlotStyle.ioBrushInteriorPunto;
                    }
                    else pntbrushPuntoScatter = mioDotPlotStyle.ioBrushInteriorPunto;
                  }
                }
                else
                {
                  if (blnHaySel)
                  {
                    if (mioUniSet.cvnumIdxSel.Contains(ivvalOriginalIdx.Value[i]))
                    {
                      pntbrushPuntoScatter = mioDotPlotStyle.ioBrushInteriorPuntoSeleccionado;
                    }
                    else pntbrushPuntoScatter = mioDotPlotStyle.ioBrushInteriorPunto;
                  }
                  else pntbrushPuntoScatter = mioDotPlotStyle.ioBrushInteriorPunto;
                }


                if (blnEstilizarTipoDrPoint)
                {
                  if (!mcvnumSGaTipoDrPoint.TryGetValue(ivnumSGKeyActual, out ieTipoDrPointActual))
                  {
                    ieTipoDrPointActual = ieTipoDrPoint;
                  }
                }

                // A new pen is built per point only when border colour or thickness is styled,
                // each missing attribute falling back to the style value. Otherwise ioPen keeps
                // the style's border pen set before the loops.
                if ((blnEstilizarClrBorde || blnEstilizarGrosorBorde))
                {                 

                  System.Windows.Media.Color ioColorBorder;
                  if (blnEstilizarClrBorde)
                  {
                    if (!mcvnumSGaClrBordePunto.TryGetValue(ivnumSGKeyActual, out ioColorBorder)) ioColorBorder = ioClrBordePunto;
                  }
                  else ioColorBorder = ioClrBordePunto;

                  double ivvalGrosorBorde;
                  if (blnEstilizarGrosorBorde)
                  {
                    if (!mcvnumSGaGrosorBordePunto.TryGetValue(ivnumSGKeyActual, out ivvalGrosorBorde)) ivvalGrosorBorde = this.ivvalGrosorBordePunto;
                  }
                  else ivvalGrosorBorde = this.ivvalGrosorBordePunto;

                  ioPen = CyladorChartUtils.ioPenDeColorYGrosor(ioColorBorder, ivvalGrosorBorde);
                  
                }

                // On the first pass with fewer than 500 data, the point also gets a one-second
                // PointAnimation and the base line point; every other pass builds a plain DrPoint.
                if (mivblnPrimeraPasada && blnAnimarDrFig)
                {
                  ioDrFigPointAnimation = new PointAnimation(ioProcPoint, new Duration(TimeSpan.FromSeconds(1.0d)));
                  DrPoint dr = new DrPoint(ioProcPoint, ieTipoDrPointActual, ioPen, pntbrushPuntoScatter, ivvalRadio, ioDrFigPointAnimation, ioExtremoParaDrFigLine);
                  mcoDrShapes.Add(dr);
                }
                else
                {
                  DrPoint dr = new DrPoint(ioProcPoint, ieTipoDrPointActual, ioPen, pntbrushPuntoScatter, ivvalRadio);
                  mcoDrShapes.Add(dr);
                }

                // Second half step of the per-point spacing described before drawing.
                if (blnEstilizarAnchoTotalPunto)
                {
                  if (blnHorizontal)
                    ivvalDesde -= ivvalRadio / 2; // Estos se centran distanciados en la mitad de cada uno
                  else
                    ivvalDesde += ivvalRadio / 2; // Estos se centran distanciados en la mitad de cada uno
                }

            }        
        }
      }
      else
      {
        //
        //  Según X y Según Y
        //  Y es una fecha o un valor numérico
        //

        if (blnHorizontal) mivvalYBase = vioRect.Top; else mivvalYBase = vioRect.Left;

        // Scatter layout: each datum i is placed at its own X and at the Y its SGKey maps to. The
        // base line here is the rectangle top or left and serves only as the animation start
        // point.
        for (int i = 0; i < mioUniSet.ivnumDatos; i++)
        {
          //
          //  Determina la X y la Y de un punto en particular
          //
          double ptoX = ax + bx * mioUniSet[i];
          double ptoY = mivvalYBase;

          //
          //  Ubica la posición en el eje Y según el tipo de eje
          //
          switch (mieTipoEjeY)
          {
            // A datum whose SGKey has no Y entry is skipped; continue inside the switch moves on
            // to the next i, so that datum is not drawn.
            case eTipoEjeY.Dtm:
              DateTime ivvaldtm;
              if (mcvdtmEjeY.TryGetValue(mioUniSet.ivnumSGKeyDeIdx(i), out ivvaldtm))
                ptoY = ay + by * ivvaldtm.ToOADate(); // <- Calcula la posición en eje Y
              else continue;
              break;

            case eTipoEjeY.Val:
              double ivvalPuntoY;
              if (mcvvalEjeY.TryGetValue(mioUniSet.ivnumSGKeyDeIdx(i), out ivvalPuntoY))
                ptoY = ay + by * ivvalPuntoY; // <- Calcula la posición en eje Y
              else continue;
              break;
          }

          Point ioProcPoint;
          Point ioExtremoParaDrFigLine;

          if (blnHorizontal)
          {
            ioProcPoint = new Point(ptoX, ptoY);
            ioExtremoParaDrFigLine = new Point(ptoX, mivvalYBase);
          }
          else
          {
            ioProcPoint = new Point(ptoY, ptoX);
            ioExtremoParaDrFigLine = new Point(mivvalYBase, ptoX);
          }

          //
          //  Busca los individuales si corresponde
          //
          if (blnEstilizarAlMenosUnValorIndividual)
            ivnumSGKeyActual = mioUniSet.ivnumSGKeyDeIdx(i);

          // Same fill rules as the stacked loop, except that a per-point colour table without this
          // SGKey gives the normal brush even for a selected point.
          if (blnEstilizarClrInterior)
          {
            System.Windows.Media.Color ioColor;
            if (mcvnumSGaClrInteriorPunto.TryGetValue(ivnumSGKeyActual, out ioColor))
            {
              if (blnHaySel)
              {
                if (mioUniSet.cvnumIdxSel.Contains(i))
                {
                  pntbrushPuntoScatter = CyladorChartUtils.ioBrushSelDeClr(ioColor);
                }
                else pntbrushPuntoScatter = CyladorChartUtils.ioBrushDeClr(ioColor);
              }
              else pntbrushPuntoScatter = CyladorChartUtils.ioBrushDeClr(ioColor);
            }
            else
            {
              pntbrushPuntoScatter = mioDotPlotStyle.ioBrushInteriorPunto;
            }
          }
          else
          {
            if (blnHaySel)
            {
              if (mioUniSet.cvnumIdxSel.Contains(i))
              {
                pntbrushPuntoScatter = mioDotPlotStyle.ioBrushInteriorPuntoSeleccionado;
              }
              else pntbrushPuntoScatter = mioDotPlotStyle.ioBrushInteriorPunto;
            }
            else pntbrushPuntoScatter = mioDotPlotStyle.ioBrushInteriorPunto;
          }


          if (blnEstilizarTipoDrPoint)
          {
            if (!mcvnumSGaTipoDrPoint.TryGetValue(ivnumSGKeyActual, out ieTipoDrPointActual))
            {
              ieTipoDrPointActual = ieTipoDrPoint;
            }
          }

          if ((blnEstilizarClrBorde || blnEstilizarGrosorBorde))
          {

            System.Windows.Media.Color ioColorBorder;
            if (blnEstilizarClrBorde)
            {
              if (!mcvnumSGaClrBordePunto.TryGetValue(ivnumSGKeyActual, out ioColorBorder)) ioColorBorder = ioClrBordePunto;
            }
            else ioColorBorder = ioClrBordePunto;

            double ivvalGrosorBorde;
            if (blnEstilizarGrosorBorde)
            {
              if (!mcvnumSGaGrosorBordePunto.TryGetValue(ivnumSGKeyActual, out ivvalGrosorBorde)) ivvalGrosorBorde = this.ivvalGrosorBordePunto;
            }
            else ivvalGrosorBorde = this.ivvalGrosorBordePunto;

            ioPen = CyladorChartUtils.ioPenDeColorYGrosor(ioColorBorder, ivvalGrosorBorde);

          }

          // A per-point size replaces ivvalRadio for this point, or the style width is used when
          // there is no entry; no shrink factor applies in this layout.
          if (blnEstilizarAnchoTotalPunto)
          {
            if (!mcvnumSGaAnchoTotalPunto.TryGetValue(ivnumSGKeyActual, out ivvalRadio)) ivvalRadio = ivvalAnchoTotalPunto;
          }

          if (mivblnPrimeraPasada && blnAnimarDrFig)
          {
            ioDrFigPointAnimation = new PointAnimation(ioProcPoint, new Duration(TimeSpan.FromSeconds(1.0d)));
            DrPoint dr = new DrPoint(ioProcPoint, ieTipoDrPointActual, ioPen, pntbrushPuntoScatter, ivvalRadio, ioDrFigPointAnimation, ioExtremoParaDrFigLine);
            mcoDrShapes.Add(dr);
          }
          else
          {
            DrPoint dr = new DrPoint(ioProcPoint, ieTipoDrPointActual, ioPen, pntbrushPuntoScatter, ivvalRadio);
            mcoDrShapes.Add(dr);
          }

        }

      }

      
      // From here on, rebuilds caused by resizing or selection no longer animate points.
      mivblnPrimeraPasada = false;

      //
      //  ESTIMADORES SOBRE LINEA
      //
      EspeCV ioEspe = mioUniSet.ioEspeCVActual;

      // Estimator lines cross the whole rectangle at the mean and at mean plus and minus 3 and 2
      // deviations, in pixels. The mean line is drawn when either sigma option is on. Offsets are
      // bx * k * deviation: with bx = 20 and a deviation of 0.5, the 3-sigma lines lie 30 px each
      // side of the mean.
      if (mioDotPlotPref.ivblnMostrarXm3Sigma || mioDotPlotPref.ivblnMostrarXm2Sigma)
      {
        ioPen = mioDotPlotStyle.ioPenLineasEstimadores;

        double ivvalPromedio = ax + bx * mioUniSet.ivvalPromedio;

        if (blnHorizontal) ioDrLine = new DrLine(new Point(ivvalPromedio, vioRect.Top), new Point(ivvalPromedio, vioRect.Bottom), ioPen);
        else ioDrLine = new DrLine(new Point(vioRect.Left, ivvalPromedio), new Point(vioRect.Right, ivvalPromedio), ioPen);

        mcoDrShapes.Add(ioDrLine);

        if (mioDotPlotPref.ivblnMostrarXm3Sigma)
        {
          double ivvalExtremoDeLaSigma = bx * 3 * mioUniSet.ivvalDesvioEstandarLP;

          if (blnHorizontal) ioDrLine = new DrLine(new Point(ivvalPromedio - ivvalExtremoDeLaSigma, vioRect.Top), new Point(ivvalPromedio - ivvalExtremoDeLaSigma, vioRect.Bottom), ioPen);
          else ioDrLine = new DrLine(new Point(vioRect.Left, ivvalPromedio - ivvalExtremoDeLaSigma), new Point(vioRect.Right, ivvalPromedio - ivvalExtremoDeLaSigma), ioPen);

          mcoDrShapes.Add(ioDrLine);

          if (blnHorizontal) ioDrLine = new DrLine(new Point(ivvalPromedio + ivvalExtremoDeLaSigma, vioRect.Top), new Point(ivvalPromedio + ivvalExtremoDeLaSigma, vioRect.Bottom), ioPen);
          else ioDrLine = new DrLine(new Point(vioRect.Left, ivvalPromedio + ivvalExtremoDeLaSigma), new Point(vioRect.Right, ivvalPromedio + ivvalExtremoDeLaSigma), ioPen);

          mcoDrShapes.Add(ioDrLine);
        }
        if (mioDotPlotPref.ivblnMostrarXm2Sigma)
        {
          double ivvalExtremoDeLaSigma = bx * 2 * mioUniSet.ivvalDesvioEstandarLP;

          if (blnHorizontal) ioDrLine = new DrLine(new Point(ivvalPromedio - ivvalExtremoDeLaSigma, vioRect.Top), new Point(ivvalPromedio - ivvalExtremoDeLaSigma, vioRect.Bottom), ioPen);
          else ioDrLine = new DrLine(new Point(vioRect.Left, ivvalPromedio - ivvalExtremoDeLaSigma), new Point(vioRect.Right, ivvalPromedio - ivvalExtremoDeLaSigma), ioPen);

          mcoDrShapes.Add(ioDrLine);

          if (blnHorizontal) ioDrLine = new DrLine(new Point(ivvalPromedio + ivvalExtremoDeLaSigma, vioRect.Top), new Point(ivvalPromedio + ivvalExtremoDeLaSigma, vioRect.Bottom), ioPen);
          else ioDrLine = new DrLine(new Point(vioRect.Left, ivvalPromedio + ivvalExtremoDeLaSigma), new Point(vioRect.Right, ivvalPromedio + ivvalExtremoDeLaSigma), ioPen);

          mcoDrShapes.Add(ioDrLine);
        }
        
      }

      // Median, Q1 and Q3 lines share the estimator pen and use the same X scale.
      if (mioDotPlotPref.ivblnMostrarMedianaQ1Q3)
      {
        ioPen = mioDotPlotStyle.ioPenLineasEstimadores;

        double ivvalMediana = ax + bx * mioUniSet.ivvalMediana;

        if (blnHorizontal) ioDrLine = new DrLine(new Point(ivvalMediana, vioRect.Top), new Point(ivvalMediana, vioRect.Bottom), ioPen);
        else ioDrLine = new DrLine(new Point(vioRect.Left, ivvalMediana), new Point(vioRect.Right, ivvalMediana), ioPen);

        mcoDrShapes.Add(ioDrLine);


        double ivvalQ1 = ax + bx * mioUniSet.ivvalQ1;

        if (blnHorizontal) ioDrLine = new DrLine(new Point(ivvalQ1, vioRect.Top), new Point(ivvalQ1, vioRect.Bottom), ioPen);
        else ioDrLine = new DrLine(new Point(vioRect.Left, ivvalQ1), new Point(vioRect.Right, ivvalQ1), ioPen);

        mcoDrShapes.Add(ioDrLine);

        double ivvalQ3 = ax + bx * mioUniSet.ivvalQ3;

        if (blnHorizontal) ioDrLine = new DrLine(new Point(ivvalQ3, vioRect.Top), new Point(ivvalQ3, vioRect.Bottom), ioPen);
        else ioDrLine = new DrLine(new Point(vioRect.Left, ivvalQ3), new Point(vioRect.Right, ivvalQ3), ioPen);

        mcoDrShapes.Add(ioDrLine);
      }

      // Spec lines use the current spec in the plot's own scale; each of ivvalLIE, ivvalVN and
      // ivvalLSE is drawn only when it has a value.
      if (mioDotPlotPref.ivblnMostrarEspe && mioUniSet.ioEspeCVActual != null)
      {
        ioPen = mioDotPlotStyle.ioPenLineasEspe;

        EspeCV ioEspeSinTrf; ioEspeSinTrf = mioUniSet.ioEspeCVActualSinTrf;

        if (ioEspe.ivvalLIE.HasValue)
        {
          double ivvalLIE = ax + bx * ioEspe.ivvalLIE.Value;

          if (blnHorizontal) ioDrLine = new DrLine(new Point(ivvalLIE, vioRect.Top), new Point(ivvalLIE, vioRect.Bottom), ioPen);
          else ioDrLine = new DrLine(new Point(vioRect.Left, ivvalLIE), new Point(vioRect.Right, ivvalLIE), ioPen);

          mcoDrShapes.Add(ioDrLine);
        }

        if (ioEspe.ivvalVN.HasValue)
        {
          double ivvalVN = ax + bx * ioEspe.ivvalVN.Value;

          if (blnHorizontal) ioDrLine = new DrLine(new Point(ivvalVN, vioRect.Top), new Point(ivvalVN, vioRect.Bottom), ioPen);
          else ioDrLine = new DrLine(new Point(vioRect.Left, ivvalVN), new Point(vioRect.Right, ivvalVN), ioPen);

          mcoDrShapes.Add(ioDrLine);
        }

        if (ioEspe.ivvalLSE.HasValue)
        {
          double ivvalLSE = ax + bx * ioEspe.ivvalLSE.Value;

          if (blnHorizontal) ioDrLine = new DrLine(new Point(ivvalLSE, vioRect.Top), new Point(ivvalLSE, vioRect.Bottom), ioPen);
          else ioDrLine = new DrLine(new Point(vioRect.Left, ivvalLSE), new Point(vioRect.Right, ivvalLSE), ioPen);

          mcoDrShapes.Add(ioDrLine);
        }


      }

      //
      //  ETIQUETAS DE LOS ESTIMADORES
      //


      string ivstrGraf_Promedio = null;
      // One list passed by ref to every GraficarCuadroTexto call in this method, together with the
      // running position ivvalEspacioEnPxAUsarEnC.
      List<Rect> ivarioRectsOcupados = new List<Rect>();

      double ivvalEspacioEnPxAUsarEnC;

      // Label slot across the X direction: 2 px below the top in horizontal mode; in vertical mode
      // 50 px inside the right edge, moved further left by the band of a right-side X axis.
      if (blnHorizontal)
        ivvalEspacioEnPxAUsarEnC = vioRect.Top + 2;
      else
      {
        ivvalEspacioEnPxAUsarEnC = vioRect.Right - 50;
        if (mioEjeX.ieEjeOrientacion == eEjeOrientacion.VerticalDerecho)
          ivvalEspacioEnPxAUsarEnC -= mivvalPxEspacioEjeXTransversal;
      }

      #region Sigma ETIQUETAS

      // Labels depend only on their own label options, not on the line options. Values are printed
      // with one decimal more than the spec's count, or 3 without a spec. When the data are
      // transformed, AntiTransformar turns the value back for the text while the label still sits
      // at the transformed pixel position; the unit comes from the X axis.
      if (mioDotPlotPref.ivblnMostrarLabelsXm3Sigma || mioDotPlotPref.ivblnMostrarLabelsXm2Sigma)
      {        
        System.Windows.Media.SolidColorBrush ioSolidClrLines = new System.Windows.Media.SolidColorBrush(mioDotPlotStyle.ioClrLineasEstimadores);
        System.Windows.Media.Pen ioPenLines = new System.Windows.Media.Pen(ioSolidClrLines, 1.0);

        double ivvalPromedio = ax + bx * mioUniSet.ivvalPromedio;

        short c = 2;
        if (mioUniSet.ioEspeCVActual != null) c = mioUniSet.ioEspeCVActual.ivnroDecimales;
        if (mioUniSet.ioTrfDatos.ieTipoTrf != eTipoTrf.SinTransformacion)
          ivstrGraf_Promedio =
            string.Format("Xm{0}{1} {2}", Environment.NewLine, Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(mioUniSet.ioTrfDatos.AntiTransformar(mioUniSet.ivvalPromedio), (short)(c + 1)), ((IEjeContinuoPref)mioEjeX).ivcodUnid);
        else ivstrGraf_Promedio =
          string.Format("Xm{0}{1} {2}", Environment.NewLine, Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(mioUniSet.ivvalPromedio, (short)(c + 1)), ((IEjeContinuoPref)mioEjeX).ivcodUnid);
        
        // In horizontal mode the pixel X is the label position and the shared slot goes by ref. In
        // vertical mode the roles swap: the slot becomes the fixed position and a copy of the
        // pixel value, moved up by one font size, goes by ref; for the mean and median labels the
        // slot is also moved by one font size.
        if (blnHorizontal) CyladorChartUtils.GraficarCuadroTexto(ivstrGraf_Promedio, ivvalPromedio, TextAlignment.Center, mioDotPlotStyle.ioTypeFace, mioDotPlotStyle.ivvalFontSize, ioSolidClrLines, ioPenLines, System.Windows.Media.Brushes.White, ref ivvalEspacioEnPxAUsarEnC, ref ivarioRectsOcupados, mcoDrShapes);
        else
        {
          double ivvalAuxiliar = ivvalPromedio - mioDotPlotStyle.ivvalFontSize;
          CyladorChartUtils.GraficarCuadroTexto(ivstrGraf_Promedio, ivvalEspacioEnPxAUsarEnC - mioDotPlotStyle.ivvalFontSize, TextAlignment.Center, mioDotPlotStyle.ioTypeFace, mioDotPlotStyle.ivvalFontSize, ioSolidClrLines, ioPenLines, System.Windows.Media.Brushes.White, ref ivvalAuxiliar, ref ivarioRectsOcupados, mcoDrShapes);
        }


        // << LBL 3SIGMA, 2SIGMA >>

        if (mioDotPlotPref.ivblnMostrarLabelsXm3Sigma)
        {
          // The same pixel offset serves both the plus and minus 3-sigma labels, whose texts come
          // from mean plus and minus 3 deviations.
          double ivvalExtremoDeLaSigma = bx * 3 * mioUniSet.ivvalDesvioEstandarLP;
          
          if (mioUniSet.ioTrfDatos.ieTipoTrf != eTipoTrf.SinTransformacion)
            ivstrGraf_Promedio =
              String.Format("Xm+3s{0}{1} {2}", Environment.NewLine, Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(mioUniSet.ioTrfDatos.AntiTransformar(mioUniSet.ivvalPromedio + 3 * mioUniSet.ivvalDesvioEstandarLP), (short)(c + 1)), ((IEjeContinuoPref)mioEjeX).ivcodUnid);
          else ivstrGraf_Promedio =
                  String.Format("Xm+3s{0}{1} {2}", Environment.NewLine, Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(mioUniSet.ivvalPromedio + 3 * mioUniSet.ivvalDesvioEstandarLP, (short)(c + 1)), ((IEjeContinuoPref)mioEjeX).ivcodUnid);
          

          if (blnHorizontal) CyladorChartUtils.GraficarCuadroTexto(ivstrGraf_Promedio, ivvalPromedio + ivvalExtremoDeLaSigma, TextAlignment.Center, mioDotPlotStyle.ioTypeFace, mioDotPlotStyle.ivvalFontSize, ioSolidClrLines, ioPenLines, System.Windows.Media.Brushes.White, ref ivvalEspacioEnPxAUsarEnC, ref ivarioRectsOcupados, mcoDrShapes);
          else
          {
            double ivvalAuxiliar = ivvalPromedio + ivvalExtremoDeLaSigma - mioDotPlotStyle.ivvalFontSize;
            CyladorChartUtils.GraficarCuadroTexto(ivstrGraf_Promedio, ivvalEspacioEnPxAUsarEnC, TextAlignment.Center, mioDotPlotStyle.ioTypeFace, mioDotPlotStyle.ivvalFontSize, ioSolidClrLines, ioPenLines, System.Windows.Media.Brushes.White, ref ivvalAuxiliar, ref ivarioRectsOcupados, mcoDrShapes);
          }


          if (mioUniSet.ioTrfDatos.ieTipoTrf != eTipoTrf.SinTransformacion)
            ivstrGraf_Promedio =
              String.Format("Xm-3s{0}{1} {2}", Environment.NewLine, Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(mioUniSet.ioTrfDatos.AntiTransformar(mioUniSet.ivvalPromedio - 3 * mioUniSet.ivvalDesvioEstandarLP), (short)(c + 1)), ((IEjeContinuoPref)mioEjeX).ivcodUnid);
          else ivstrGraf_Promedio =
                  String.Format("Xm-3s{0}{1} {2}", Environment.NewLine, Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(mioUniSet.ivvalPromedio - 3 * mioUniSet.ivvalDesvioEstandarLP, (short)(c + 1)), ((IEjeContinuoPref)mioEjeX).ivcodUnid);


          if (blnHorizontal) CyladorChartUtils.GraficarCuadroTexto(ivstrGraf_Promedio, ivvalPromedio - ivvalExtremoDeLaSigma, TextAlignment.Center, mioDotPlotStyle.ioTypeFace, mioDotPlotStyle.ivvalFontSize, ioSolidClrLines, ioPenLines, System.Windows.Media.Brushes.White, ref ivvalEspacioEnPxAUsarEnC, ref ivarioRectsOcupados, mcoDrShapes);
          else
          {
            double ivvalAuxiliar = ivvalPromedio - ivvalExtremoDeLaSigma - mioDotPlotStyle.ivvalFontSize;
            CyladorChartUtils.GraficarCuadroTexto(ivstrGraf_Promedio, ivvalEspacioEnPxAUsarEnC, TextAlignment.Center, mioDotPlotStyle.ioTypeFace, mioDotPlotStyle.ivvalFontSize, ioSolidClrLines, ioPenLines, System.Windows.Media.Brushes.White, ref ivvalAuxiliar, ref ivarioRectsOcupados, mcoDrShapes);
          }


        }


        // Same pattern for the 2-sigma labels.
        if (mioDotPlotPref.ivblnMostrarLabelsXm2Sigma)
        {          
          double ivvalExtremoDeLaDosSigma = bx * 2 * mioUniSet.ivvalDesvioEstandarLP;
          
          if (mioUniSet.ioTrfDatos.ieTipoTrf != eTipoTrf.SinTransformacion)
            ivstrGraf_Promedio = 
              String.Format("Xm+2s{0}{1} {2}", Environment.NewLine, Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(mioUniSet.ioTrfDatos.AntiTransformar(mioUniSet.ivvalPromedio + 2 * mioUniSet.ivvalDesvioEstandarLP), (short)(c + 1)), ((IEjeContinuoPref)mioEjeX).ivcodUnid);
          else ivstrGraf_Promedio =
                  String.Format("Xm+2s{0}{1} {2}", Environment.NewLine, Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(mioUniSet.ivvalPromedio + 2 * mioUniSet.ivvalDesvioEstandarLP, (short)(c + 1)), ((IEjeContinuoPref)mioEjeX).ivcodUnid);
          
          
          if (blnHorizontal) CyladorChartUtils.GraficarCuadroTexto(ivstrGraf_Promedio, ivvalPromedio + ivvalExtremoDeLaDosSigma, TextAlignment.Center, mioDotPlotStyle.ioTypeFace, mioDotPlotStyle.ivvalFontSize, ioSolidClrLines, ioPenLines, System.Windows.Media.Brushes.White, ref ivvalEspacioEnPxAUsarEnC, ref ivarioRectsOcupados, mcoDrShapes);
          else
          {
            double ivvalAuxiliar = ivvalPromedio + ivvalExtremoDeLaDosSigma - mioDotPlotStyle.ivvalFontSize;
            CyladorChartUtils.GraficarCuadroTexto(ivstrGraf_Promedio, ivvalEspacioEnPxAUsarEnC, TextAlignment.Center, mioDotPlotStyle.ioTypeFace, mioDotPlotStyle.ivvalFontSize, ioSolidClrLines, ioPenLines, System.Windows.Media.Brushes.White, ref ivvalAuxiliar, ref ivarioRectsOcupados, mcoDrShapes);
          }


          if (mioUniSet.ioTrfDatos.ieTipoTrf != eTipoTrf.SinTransformacion)
            ivstrGraf_Promedio =
              String.Format("Xm-2s{0}{1} {2}", Environment.NewLine, Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(mioUniSet.ioTrfDatos.AntiTransformar(mioUniSet.ivvalPromedio - 2 * mioUniSet.ivvalDesvioEstandarLP), (short)(c + 1)), ((IEjeContinuoPref)mioEjeX).ivcodUnid);
          else ivstrGraf_Promedio =
                  String.Format("Xm-2s{0}{1} {2}", Environment.NewLine, Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(mioUniSet.ivvalPromedio - 2 * mioUniSet.ivvalDesvioEstandarLP, (short)(c + 1)), ((IEjeContinuoPref)mioEjeX).ivcodUnid);


          if (blnHorizontal) CyladorChartUtils.GraficarCuadroTexto(ivstrGraf_Promedio, ivvalPromedio - ivvalExtremoDeLaDosSigma, TextAlignment.Center, mioDotPlotStyle.ioTypeFace, mioDotPlotStyle.ivvalFontSize, ioSolidClrLines, ioPenLines, System.Windows.Media.Brushes.White, ref ivvalEspacioEnPxAUsarEnC, ref ivarioRectsOcupados, mcoDrShapes);
          else
          {
            double ivvalAuxiliar = ivvalPromedio - ivvalExtremoDeLaDosSigma - mioDotPlotStyle.ivvalFontSize;
            CyladorChartUtils.GraficarCuadroTexto(ivstrGraf_Promedio, ivvalEspacioEnPxAUsarEnC, TextAlignment.Center, mioDotPlotStyle.ioTypeFace, mioDotPlotStyle.ivvalFontSize, ioSolidClrLines, ioPenLines, System.Windows.Media.Brushes.White, ref ivvalAuxiliar, ref ivarioRectsOcupados, mcoDrShapes);
          }

        }
      }

      #endregion

      #region MediaEtiquetas
      // Median, Q1 and Q3 labels follow the same decimals and transform rules; ivvalMediana is
      // reused to hold the Q1 and Q3 pixel positions in turn.
      if (mioDotPlotPref.ivblnMostrarLabelsMedianaQ1Q3)
      {        
        System.Windows.Media.SolidColorBrush ioSolidClrLines = new System.Windows.Media.SolidColorBrush(mioDotPlotStyle.ioClrLineasEstimadores);
        System.Windows.Media.Pen ioPenLines = new System.Windows.Media.Pen(ioSolidClrLines, 1.0);

        double ivvalMediana = ax + bx * mioUniSet.ivvalMediana;
        
        short c = 2;
        if (mioUniSet.ioEspeCVActual != null) c = mioUniSet.ioEspeCVActual.ivnroDecimales;
        if (mioUniSet.ioTrfDatos.ieTipoTrf != eTipoTrf.SinTransformacion)
          ivstrGraf_Promedio =
            string.Format("{3}{0}{1} {2}", Environment.NewLine, Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(mioUniSet.ioTrfDatos.AntiTransformar(mioUniSet.ivvalMediana), (short)(c + 1)), ((IEjeContinuoPref)mioEjeX).ivcodUnid, S.Mediana);
        else ivstrGraf_Promedio =
            string.Format("{3}{0}{1} {2}", Environment.NewLine, Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(mioUniSet.ivvalMediana, (short)(c + 1)), ((IEjeContinuoPref)mioEjeX).ivcodUnid, S.Mediana);
        
        if (blnHorizontal) CyladorChartUtils.GraficarCuadroTexto(ivstrGraf_Promedio, ivvalMediana, TextAlignment.Center, mioDotPlotStyle.ioTypeFace, mioDotPlotStyle.ivvalFontSize, ioSolidClrLines, ioPenLines, System.Windows.Media.Brushes.White, ref ivvalEspacioEnPxAUsarEnC, ref ivarioRectsOcupados, mcoDrShapes);
        else
        {
          double ivvalAuxiliar = ivvalMediana - mioDotPlotStyle.ivvalFontSize;
          CyladorChartUtils.GraficarCuadroTexto(ivstrGraf_Promedio, ivvalEspacioEnPxAUsarEnC - mioDotPlotStyle.ivvalFontSize, TextAlignment.Center, mioDotPlotStyle.ioTypeFace, mioDotPlotStyle.ivvalFontSize, ioSolidClrLines, ioPenLines, System.Windows.Media.Brushes.White, ref ivvalAuxiliar, ref ivarioRectsOcupados, mcoDrShapes);
        }

        ivvalMediana = ax + bx * mioUniSet.ivvalQ1;
        if (mioUniSet.ioTrfDatos.ieTipoTrf != eTipoTrf.SinTransformacion)
          ivstrGraf_Promedio =
            string.Format("{3}{0}{1} {2}", Environment.NewLine, Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(mioUniSet.ioTrfDatos.AntiTransformar(mioUniSet.ivvalQ1), (short)(c + 1)), ((IEjeContinuoPref)mioEjeX).ivcodUnid, S.Q1);
        else ivstrGraf_Promedio =
            string.Format("{3}{0}{1} {2}", Environment.NewLine, Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(mioUniSet.ivvalQ1, (short)(c + 1)), ((IEjeContinuoPref)mioEjeX).ivcodUnid, S.Q1);
        
        if (blnHorizontal) CyladorChartUtils.GraficarCuadroTexto(ivstrGraf_Promedio, ivvalMediana, TextAlignment.Center, mioDotPlotStyle.ioTypeFace, mioDotPlotStyle.ivvalFontSize, ioSolidClrLines, ioPenLines, System.Windows.Media.Brushes.White, ref ivvalEspacioEnPxAUsarEnC, ref ivarioRectsOcupados, mcoDrShapes);
        else
        {
          double ivvalAuxiliar = ivvalMediana - mioDotPlotStyle.ivvalFontSize;
          CyladorChartUtils.GraficarCuadroTexto(ivstrGraf_Promedio, ivvalEspacioEnPxAUsarEnC - mioDotPlotStyle.ivvalFontSize, TextAlignment.Center, mioDotPlotStyle.ioTypeFace, mioDotPlotStyle.ivvalFontSize, ioSolidClrLines, ioPenLines, System.Windows.Media.Brushes.White, ref ivvalAuxiliar, ref ivarioRectsOcupados, mcoDrShapes);
        }

        ivvalMediana = ax + bx * mioUniSet.ivvalQ3;
        if (mioUniSet.ioTrfDatos.ieTipoTrf != eTipoTrf.SinTransformacion)
          ivstrGraf_Promedio =
            string.Format("{3}{0}{1} {2}", Environment.NewLine, Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(mioUniSet.ioTrfDatos.AntiTransformar(mioUniSet.ivvalQ3), (short)(c + 1)), ((IEjeContinuoPref)mioEjeX).ivcodUnid, S.Q3);
        else ivstrGraf_Promedio =
            string.Format("{3}{0}{1} {2}", Environment.NewLine, Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(mioUniSet.ivvalQ3, (short)(c + 1)), ((IEjeContinuoPref)mioEjeX).ivcodUnid, S.Q3);
        
        if (blnHorizontal) CyladorChartUtils.GraficarCuadroTexto(ivstrGraf_Promedio, ivvalMediana, TextAlignment.Center, mioDotPlotStyle.ioTypeFace, mioDotPlotStyle.ivvalFontSize, ioSolidClrLines, ioPenLines, System.Windows.Media.Brushes.White, ref ivvalEspacioEnPxAUsarEnC, ref ivarioRectsOcupados, mcoDrShapes);
        else
        {
          double ivvalAuxiliar = ivvalMediana - mioDotPlotStyle.ivvalFontSize;
          CyladorChartUtils.GraficarCuadroTexto(ivstrGraf_Promedio, ivvalEspacioEnPxAUsarEnC - mioDotPlotStyle.ivvalFontSize, TextAlignment.Center, mioDotPlotStyle.ioTypeFace, mioDotPlotStyle.ivvalFontSize, ioSolidClrLines, ioPenLines, System.Windows.Media.Brushes.White, ref ivvalAuxiliar, ref ivarioRectsOcupados, mcoDrShapes);
        }

      }
      #endregion

      #region ESPE
      // Spec labels print the untransformed spec values with that spec's own decimals, while their
      // positions come from the spec in the plot's scale. When ivblnUtilizarEspeCVDePrueba is set,
      // the caption comes from FenteTro instead of StatResources.
      if (mioDotPlotPref.ivblnMostrarLabelsEspe && mioUniSet.ioEspeCVActual != null)
      {                        
        ioPen = mioDotPlotStyle.ioPenLineasEspe;

        System.Windows.Media.SolidColorBrush ioSolidClrLines = new System.Windows.Media.SolidColorBrush(mioDotPlotStyle.ioClrLineasEspe);
        System.Windows.Media.Pen ioPenLines = new System.Windows.Media.Pen(ioSolidClrLines, 1.0);

        EspeCV ioEspeSinTrf = mioUniSet.ioEspeCVActualSinTrf;

        if (ioEspe.ivvalLIE.HasValue)
        {
          double ivvalLIE = ax + bx * ioEspe.ivvalLIE.Value;
          
          ivstrGraf_Promedio =
            String.Format("{3}{0}{1} {2}", Environment.NewLine, Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(ioEspeSinTrf.ivvalLIE.Value, ioEspeSinTrf.ivnroDecimales), ((IEjeContinuoPref)mioEjeX).ivcodUnid, (mioUniSet.ivblnUtilizarEspeCVDePrueba) ? FenteTro.Graf_LIEdePrueba : StatResources.LIE);
        

          if (blnHorizontal) CyladorChartUtils.GraficarCuadroTexto(ivstrGraf_Promedio, ivvalLIE, TextAlignment.Center, mioDotPlotStyle.ioTypeFace, mioDotPlotStyle.ivvalFontSize, ioSolidClrLines, ioPenLines, System.Windows.Media.Brushes.White, ref ivvalEspacioEnPxAUsarEnC, ref ivarioRectsOcupados, mcoDrShapes);
          else
          {
            ivvalLIE -= mioDotPlotStyle.ivvalFontSize;
            CyladorChartUtils.GraficarCuadroTexto(ivstrGraf_Promedio, ivvalEspacioEnPxAUsarEnC, TextAlignment.Center, mioDotPlotStyle.ioTypeFace, mioDotPlotStyle.ivvalFontSize, ioSolidClrLines, ioPenLines, System.Windows.Media.Brushes.White, ref ivvalLIE, ref ivarioRectsOcupados, mcoDrShapes);
          }
        }

        if (ioEspe.ivvalVN.HasValue)
        {
          double ivvalVN = ax + bx * ioEspe.ivvalVN.Value;

          ivstrGraf_Promedio =
            String.Format("{3}{0}{1} {2}", Environment.NewLine, Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(ioEspeSinTrf.ivvalVN.Value, ioEspeSinTrf.ivnroDecimales), ((IEjeContinuoPref)mioEjeX).ivcodUnid, (mioUniSet.ivblnUtilizarEspeCVDePrueba) ? FenteTro.Graf_VNdePrueba : StatResources.VN);

          if (blnHorizontal) CyladorChartUtils.GraficarCuadroTexto(ivstrGraf_Promedio, ivvalVN, TextAlignment.Center, mioDotPlotStyle.ioTypeFace, mioDotPlotStyle.ivvalFontSize, ioSolidClrLines, ioPenLines, System.Windows.Media.Brushes.White, ref ivvalEspacioEnPxAUsarEnC, ref ivarioRectsOcupados, mcoDrShapes);
          else
          {
            ivvalVN -= mioDotPlotStyle.ivvalFontSize;
            CyladorChartUtils.GraficarCuadroTexto(ivstrGraf_Promedio, ivvalEspacioEnPxAUsarEnC, TextAlignment.Center, mioDotPlotStyle.ioTypeFace, mioDotPlotStyle.ivvalFontSize, ioSolidClrLines, ioPenLines, System.Windows.Media.Brushes.White, ref ivvalVN, ref ivarioRectsOcupados, mcoDrShapes);
          }
        }

        if (ioEspe.ivvalLSE.HasValue)
        {
          double ivvalLSE = ax + bx * ioEspe.ivvalLSE.Value;

          ivstrGraf_Promedio =
            String.Format("{3}{0}{1} {2}", Environment.NewLine, Selriro.MileVex.UiBrDc.Math.MathAux.ivstrFormatDeciAbs(ioEspeSinTrf.ivvalLSE.Value, ioEspeSinTrf.ivnroDecimales), ((IEjeContinuoPref)mioEjeX).ivcodUnid, (mioUniSet.ivblnUtilizarEspeCVDePrueba) ? FenteTro.Graf_LSEdePrueba : StatResources.LSE);

          if (blnHorizontal) CyladorChartUtils.GraficarCuadroTexto(ivstrGraf_Promedio, ivvalLSE, TextAlignment.Center, mioDotPlotStyle.ioTypeFace, mioDotPlotStyle.ivvalFontSize, ioSolidClrLines, ioPenLines, System.Windows.Media.Brushes.White, ref ivvalEspacioEnPxAUsarEnC, ref ivarioRectsOcupados, mcoDrShapes);
          else
          {
            ivvalLSE -= mioDotPlotStyle.ivvalFontSize;
            CyladorChartUtils.GraficarCuadroTexto(ivstrGraf_Promedio, ivvalEspacioEnPxAUsarEnC, TextAlignment.Center, mioDotPlotStyle.ioTypeFace, mioDotPlotStyle.ivvalFontSize, ioSolidClrLines, ioPenLines, System.Windows.Media.Brushes.White, ref ivvalLSE, ref ivarioRectsOcupados, mcoDrShapes);
          }
        }
      }
      #endregion

    }
    #endregion

    #region Seleccion: RectPerteneciente(), Seleccionar(), ResetSel()
    /// <summary>
    /// True when the rectangle overlaps the area of the last Arrange.
    /// </summary>
    public bool RectPerteneciente(Rect vioRect)
    {

      return mioRectRender.IntersectsWith(vioRect);
      
    }

    public bool PointPerteneciente(Point vioPoint)
    {
      return mioRectRender.Contains(vioPoint);      
    }

    /// <summary>
    /// Replaces the selection with the data whose drawn points meet vioRect and reports whether any
    /// were found. The rectangle is turned into data units by inverting pixel = a + b * v, so v =
    /// (pixel - a) / b; with a = 50 and b = 10 a left edge at 80 means 3. In vertical mode the
    /// rectangle's Bottom gives the Desde bound and Top the Hasta bound.
    /// </summary>
    public bool Seleccionar(Rect vioRect)
    {
      bool ivblnFound = false;

      ResetSel();

      // Determinar la coordenada donde inicia y donde finaliza en el sistema de coordenadas del DotPlot

      double ivvalDatoDesde;
      double ivvalDatoHasta; 

      if (ivblnHorizontal)
      {
        ivvalDatoDesde = (vioRect.Left - mioEjeX.ivvalEscA) / mioEjeX.ivvalEscB;
        ivvalDatoHasta = (vioRect.Right - mioEjeX.ivvalEscA) / mioEjeX.ivvalEscB;
      }
      else
      {
        ivvalDatoHasta = (vioRect.Top - mioEjeX.ivvalEscA) / mioEjeX.ivvalEscB;
        ivvalDatoDesde = (vioRect.Bottom - mioEjeX.ivvalEscA) / mioEjeX.ivvalEscB;
      }

      // Scatter case: the X bounds become an index range into the sorted values, and each
      // candidate is then kept only if its Y value also falls inside the rectangle.
      if (mieTipoEjeY != eTipoEjeY.SinEje)
      {
        #region mieTipoEjeY != eTipoEjeY.SinEje
        double[] ivvalAvalores = mioUniSet.avvalXOrdenadas;
        int[] ivnumIdxOriginales = mioUniSet.avnumIdxOriginalesDeXOrdenadas;

        // Extremos del intervalo en índices de los datos ordenados
        int xDesde = Array.BinarySearch(ivvalAvalores, ivvalDatoDesde);

        // A negative result is the bitwise complement of the index of the first larger value. The
        // lower end snaps up to that value, and the range is left empty when the search runs
        // past the end.
        if (xDesde < 0)
        {
          int ivnumPivote = ~xDesde;

          if (ivnumPivote >= ivvalAvalores.Length)
            xDesde = ivvalAvalores.Length;
          else
            xDesde = ivnumPivote;
          
        }
        

        // A negative result snaps the upper end down to the last value not above the bound, or to
        // the last index when the bound lies past every value. With values 1, 2, 4 and an upper
        // bound of 3, the complement is 2 and xHasta becomes 1. When xHasta ends below xDesde the
        // loop does nothing.
        int xHasta = Array.BinarySearch(ivvalAvalores, ivvalDatoHasta);
        
        if (xHasta < 0)
        {
          int ivnumPivote = ~xHasta;

          if (ivnumPivote >= ivvalAvalores.Length)
            xHasta = ivvalAvalores.Length - 1;
          else
            xHasta = ivnumPivote - 1;
          
        }

        double ivvalDatoDesdeY;
        double ivvalDatoHastaY;

        // The Y bounds use the same inversion with the Y axis scale; the test below takes
        // ivvalDatoHastaY as the lower limit and ivvalDatoDesdeY as the upper one.
        if (ivblnHorizontal)
        {
          ivvalDatoDesdeY = (vioRect.Top - mioEjeY.ivvalEscA) / mioEjeY.ivvalEscB;
          ivvalDatoHastaY = (vioRect.Bottom - mioEjeY.ivvalEscA) / mioEjeY.ivvalEscB;
        }
        else
        {
          ivvalDatoHastaY = (vioRect.Left - mioEjeY.ivvalEscA) / mioEjeY.ivvalEscB;
          ivvalDatoDesdeY = (vioRect.Right - mioEjeY.ivvalEscA) / mioEjeY.ivvalEscB;
        }

        double dblVal = 0;

        // Sorted position i is turned into the unsorted index before looking up its SGKey and
        // before adding it to the selection; data without a Y entry are skipped.
        for (int i = xDesde; i <= xHasta; i++)
        {
          switch (mieTipoEjeY)
          {
            case eTipoEjeY.Dtm:
              DateTime ivvaldtm;
              if (mcvdtmEjeY.TryGetValue(mioUniSet.ivnumSGKeyDeIdx(ivnumIdxOriginales[i]), out ivvaldtm))
                dblVal = ivvaldtm.ToOADate();
              else continue;
              break;

            case eTipoEjeY.Val:
              double ivvalPuntoY;
              if (mcvvalEjeY.TryGetValue(mioUniSet.ivnumSGKeyDeIdx(ivnumIdxOriginales[i]), out ivvalPuntoY))
                dblVal = ivvalPuntoY;
              else continue;
              break;
          }

          if (dblVal >= ivvalDatoHastaY && dblVal <= ivvalDatoDesdeY)
          {
            mioUniSet.AddIdxSel(ivnumIdxOriginales[i]);
            ivblnFound = true;
          }
        }
        #endregion  // mieTipoEjeY != eTipoEjeY.SinEje
      }
      else  // mieTipoEjeY = eTipoEjeY.SinEje
      {
        // Stacked case: works on the columns left by the last CrearShape, so that pass must have
        // run without a Y axis. Keys and values come out in the same enumeration order, giving
        // parallel arrays.
        double[] ivvalX = mcvvalXaPilon.Keys.ToArray();
        List<int>[] ivnumIdxOriginalsDeLaColumnaActual = mcvvalXaPilon.Values.ToArray();

        int pilDesde = Array.BinarySearch(ivvalX, ivvalDatoDesde);
        int pilHasta;

        // Unlike the scatter case, a lower bound past the last column snaps to the last column
        // instead of giving an empty range, and an upper bound below the first column gives -1, so
        // the loop does not run.
        if (pilDesde < 0)
        {
          int ivnumPivote = ~pilDesde;

          if (ivnumPivote >= ivvalX.Length)
            pilDesde = ivvalX.Length - 1;
          else
            pilDesde = ivnumPivote;
        }        

        pilHasta = Array.BinarySearch(ivvalX, ivvalDatoHasta);
        
        if (pilHasta < 0)
        {
          int ivnumPivote = ~pilHasta;

          if (ivnumPivote >= ivvalX.Length)
            pilHasta = ivvalX.Length - 1;
          else
            pilHasta = ivnumPivote - 1;

        }

        // Size of a column's first point before shrinking, needed to place that point as
        // CrearShape did.
        double ivvalhMinDatos = 0;  // Ancho del primer punto del pilón

        for (int x = pilDesde; x <= pilHasta; x++)
        {

          //
          // Un pilón/columna
          //
          List<int> ivnumIdxOriginal = ivnumIdxOriginalsDeLaColumnaActual[x];

          double ivvalLargoDelPilonActual;
          double ivvalpos = 0;
          Rect ioRect;
          double ivvalValorEjeXenY;

          //
          // Determina el largo del pilón
          // 
          if (mcvnumSGaAnchoTotalPunto == null)
          {
            // Uniform sizes: the column length is the member count times the shrunk point size.
            ivvalLargoDelPilonActual = mivvalPxFactorAchicamientoDePunto * ivvalAnchoTotalPunto * (ivnumIdxOriginal.Count);
            ivvalhMinDatos = ivvalAnchoTotalPunto;
          }
          else
          {
            // Per-point sizes are summed as drawn, without the shrink factor.
            ivvalLargoDelPilonActual = 0;

            for (int i = 0; i < ivnumIdxOriginal.Count; i++)
            {              
              int ivnumSGKey_ = mioUniSet.ivnumSGKeyDeIdx(ivnumIdxOriginal[i]);
              double ValorUnitarioDelPunto;
              if (!mcvnumSGaAnchoTotalPunto.TryGetValue(ivnumSGKey_, out ValorUnitarioDelPunto)) ValorUnitarioDelPunto = ivvalAnchoTotalPunto;
              ivvalLargoDelPilonActual += ValorUnitarioDelPunto;
              if (i == 0) ivvalhMinDatos = ValorUnitarioDelPunto;
            }
          }

          //
          //  Posición del primer punto del pilón
          //
          if (ivblnPuntosApiladosEnMedio)
          {
            // The starting position follows the CrearShape formula for the first point, with the
            // shrink factor applied to that point's size.
            if (ivblnHorizontal) ivvalpos = mivvalYBase + ivvalLargoDelPilonActual / 2 - (mivvalPxFactorAchicamientoDePunto * ivvalhMinDatos) / 2;
            else ivvalpos = mivvalYBase - ivvalLargoDelPilonActual / 2 + (mivvalPxFactorAchicamientoDePunto * ivvalhMinDatos) / 2;
          }
          else
          {
            if (ivblnHorizontal) ivvalpos = mivvalYBase - ivvalhMinDatos / 2;
            else ivvalpos = mivvalYBase + ivvalhMinDatos / 2;
          }

          // Pixel position of the column along X.
          ivvalValorEjeXenY = mioEjeX.ivvalEscA + ivvalX[x] * mioEjeX.ivvalEscB;

          if (mcvnumSGaAnchoTotalPunto == null)
          {
            //
            //  Todos los puntos del mismo tamaño: primero verifica si el pilón entero toca el rectángulo
            //
            if (ivblnHorizontal)
            {
              // The whole column's rectangle is tested first, reaching from the first point's
              // centre back by the column length; only when it meets vioRect are the individual
              // points tested.
              ioRect = new Rect(ivvalValorEjeXenY - mivvalPxFactorAchicamientoDePunto * ivvalAnchoTotalPunto / 2, ivvalpos - ivvalLargoDelPilonActual,
                mivvalPxFactorAchicamientoDePunto * ivvalAnchoTotalPunto, ivvalLargoDelPilonActual);
            }
            else
            {
              ioRect = new Rect(ivvalpos, ivvalValorEjeXenY - mivvalPxFactorAchicamientoDePunto * ivvalAnchoTotalPunto / 2,
                ivvalLargoDelPilonActual, mivvalPxFactorAchicamientoDePunto * ivvalAnchoTotalPunto);
            }

            if (vioRect.IntersectsWith(ioRect))
            {
              int so = 0;
              // Each point is tested as a square of the shrunk size around its centre, the first
              // centre moved by so times that size; with 5 px points and a first centre at 140,
              // the third point (so = 2) is at 130 in horizontal mode.
              foreach (int ivIdxOriginal in ivnumIdxOriginal)
              {
                double ivvalPosPunto;
                if (ivblnHorizontal) ivvalPosPunto = ivvalpos - so * mivvalPxFactorAchicamientoDePunto * ivvalAnchoTotalPunto;
                else ivvalPosPunto = ivvalpos + so * mivvalPxFactorAchicamientoDePunto * ivvalAnchoTotalPunto;

                if (ivblnHorizontal)
                {
                  ioRect = new Rect(ivvalValorEjeXenY - mivvalPxFactorAchicamientoDePunto * ivvalAnchoTotalPunto / 2,
                                    ivvalPosPunto - mivvalPxFactorAchicamientoDePunto * ivvalAnchoTotalPunto / 2,
                                    mivvalPxFactorAchicamientoDePunto * ivvalAnchoTotalPunto,
                                    mivvalPxFactorAchicamientoDePunto * ivvalAnchoTotalPunto);
                }
                else
                {
                  ioRect = new Rect(ivvalPosPunto - mivvalPxFactorAchicamientoDePunto * ivvalAnchoTotalPunto / 2,
                                    ivvalValorEjeXenY - mivvalPxFactorAchicamientoDePunto * ivvalAnchoTotalPunto / 2,
                                    mivvalPxFactorAchicamientoDePunto * ivvalAnchoTotalPunto,
                                    mivvalPxFactorAchicamientoDePunto * ivvalAnchoTotalPunto);
                }

                if (vioRect.IntersectsWith(ioRect))
                {
                  mioUniSet.AddIdxSel(ivIdxOriginal);
                  ivblnFound = true;
                }

                so++;
              } // <- ForEach
            }
          }
          else
          {
            //
            //  Dotplot con puntos de distinto tamaño
            //
            int i = 0;
            // Per-point sizes use the same half-step spacing as CrearShape, each point tested as a
            // square of its own unshrunk size.
            double ivvalDesde = ivvalpos;
            double ivvalTemp;
            foreach (int ivIdxOriginal in ivnumIdxOriginal)
            {
              if (i > 0)
              {
                int ivnumSGKey_ = mioUniSet.ivnumSGKeyDeIdx(ivIdxOriginal);
                if (!mcvnumSGaAnchoTotalPunto.TryGetValue(ivnumSGKey_, out ivvalTemp)) ivvalTemp = ivvalAnchoTotalPunto;

                if (ivblnHorizontal) ivvalDesde -= ivvalTemp / 2; else ivvalDesde += ivvalTemp / 2; // <- Estos se centran distanciados en la mitad de cada uno
              }
              else
              {
                int ivnumSGKey_ = mioUniSet.ivnumSGKeyDeIdx(ivIdxOriginal);
                if (!mcvnumSGaAnchoTotalPunto.TryGetValue(ivnumSGKey_, out ivvalTemp)) ivvalTemp = ivvalAnchoTotalPunto;
              }

              if (ivblnHorizontal)
              {
                ioRect = new Rect(ivvalValorEjeXenY - ivvalTemp / 2, ivvalDesde - ivvalTemp / 2, ivvalTemp, ivvalTemp);
              }
              else
              {
                ioRect = new Rect(ivvalDesde - ivvalTemp / 2, ivvalValorEjeXenY - ivvalTemp / 2, ivvalTemp, ivvalTemp);
              }

              if (vioRect.IntersectsWith(ioRect))
              {
                mioUniSet.AddIdxSel(ivIdxOriginal);
                ivblnFound = true;
              }

              i++;

              if (mcvnumSGaAnchoTotalPunto != null)
              {
                if (ivblnHorizontal) ivvalDesde -= ivvalTemp / 2; else ivvalDesde += ivvalTemp / 2; // <- Estos se centran distanciados en la mitad de cada uno
              }

            } // <- ForEach
          }

        }

      }
      // In WPF InvalidateVisual also invalidates arrange, so ArrangeOverride rebuilds the shapes
      // with the new selection brushes before the next render.
      this.InvalidateVisual();
      return ivblnFound;
    }

    public void ResetSel()
    {
      // Clears the selection kept by the UniSet; no redraw is requested here.
      mioUniSet.ResetSel();
    }
    #endregion

    #endregion  // End of Public PimMethods

    #region Public PimProperties

    public EjeContinuo ioEjeY
    {
      get { return mioEjeY; }
    }

    public EjeContinuo ioEjeX
    {
      get { return mioEjeX; }
    }

    public Selriro.MileVex.UiBrDc.Stat.UniV.UniSet ioUniSet
    {
      get { return mioUniSet; }
      // Switching the data set re-resolves the configured dictionaries against it but does not
      // request a new layout.
      internal set
      {
        mioUniSet = value;
        AsignarUniSet();
      }
    }


    #region IDotPlotStyle Members

    public string ivcodSchema
    {
      get { return mioDotPlotStyle.ivcodSchema; }
    }

    /// <summary>
    /// Applies the colour scheme to the style and to each owned, shown axis, raises ivcodSchema,
    /// then asks for a new arrange and measure so the shapes are rebuilt with the new pens and
    /// brushes.
    /// </summary>
    public void AsignarSchema(ColorSchema vioColorSchema)
    {
      mioDotPlotStyle.AsignarSchema(vioColorSchema);
      
      if (mioDotPlotPref.ivblnMostrarEjeY)
      {
        if (mioEjeY != null)
          if (mioEjeY.IsDescendantOf(this))
          {
            mioEjeY.AsignarSchema(vioColorSchema);
          }
      }

      if (mioDotPlotPref.ivblnMostrarEjeX)
      {
        if (mioEjeX.IsDescendantOf(this))
        {
          mioEjeX.AsignarSchema(vioColorSchema);
        }
      }

      OnPropertyChanged("ivcodSchema");

      this.InvalidateArrange();
      this.InvalidateMeasure();
        
    }


    /// <summary>
    /// Style properties like this one write through to mioDotPlotStyle and raise PropertyChanged
    /// without invalidating the element, so the change shows at the next rebuild of the shapes.
    /// </summary>
    public System.Windows.Media.Color ioClrInteriorPunto
    {
      get { return mioDotPlotStyle.ioClrInteriorPunto; }
      set
      {
        mioDotPlotStyle.ioClrInteriorPunto = value;
        OnPropertyChanged("ioClrInteriorPunto");
      }
    }


    public System.Windows.Media.Color ioClrBordePunto
    {
      get { return mioDotPlotStyle.ioClrBordePunto; }
      set
      {
        mioDotPlotStyle.ioClrBordePunto = value;
        OnPropertyChanged("ioClrBordePunto");
      }
    }


    public System.Windows.Media.Color ioClrPuntoSeleccionado
    {
      get { return mioDotPlotStyle.ioClrPuntoSeleccionado; }
      set
      {
        mioDotPlotStyle.ioClrPuntoSeleccionado = value;
        OnPropertyChanged("ioClrPuntoSeleccionado");
      }
    }

    /// <summary>
    /// Base point size in pixels: the column reach in stacking, the default when a per-point size
    /// is missing, and the unit scaled by the shrink factor.
    /// </summary>
    public double ivvalAnchoTotalPunto
    {
      get { return mioDotPlotStyle.ivvalAnchoTotalPunto; }
      set
      {
        mioDotPlotStyle.ivvalAnchoTotalPunto = value;
        OnPropertyChanged("ivvalAnchoTotalPunto");
      }
    }

    public double ivvalGrosorBordePunto
    {
      get { return mioDotPlotStyle.ivvalGrosorBordePunto; }
      set
      {
        mioDotPlotStyle.ivvalGrosorBordePunto = value;
        OnPropertyChanged("ivvalGrosorBordePunto");
      }
    }


    public System.Windows.Media.Color ioClrLineasEspe
    {
      get { return mioDotPlotStyle.ioClrLineasEspe; }
      set
      {
        mioDotPlotStyle.ioClrLineasEspe = value;
        OnPropertyChanged("ioClrLineasEspe");
      }
    }

    public System.Windows.Media.Color ioClrLineasEstimadores
    {
      get { return mioDotPlotStyle.ioClrLineasEstimadores; }
      set
      {
        mioDotPlotStyle.ioClrLineasEstimadores = value;
        OnPropertyChanged("ioClrLineasEstimadores");
      }
    }


    public string ivstrFontFamily
    {
      get { return mioDotPlotStyle.ivstrFontFamily; }
      set
      {
        mioDotPlotStyle.ivstrFontFamily = value;
        OnPropertyChanged("ivstrFontFamily");
      }
    }

    /// <summary>
    /// Unlike the other style setters, an unchanged font size raises no event.
    /// </summary>
    public double ivvalFontSize
    {
      get { return mioDotPlotStyle.ivvalFontSize; }
      set
      {
        if (mioDotPlotStyle.ivvalFontSize == value) return;
        mioDotPlotStyle.ivvalFontSize = value;
        OnPropertyChanged("ivvalFontSize");
      }
    }


    public eTipoDrPoint ieTipoDrPoint
    {
      get { return mioDotPlotStyle.ieTipoDrPoint; }
      set
      {
        mioDotPlotStyle.ieTipoDrPoint = value;
        OnPropertyChanged("ieTipoDrPoint");
      }
    }

    #endregion


    #region IDotPlotPref Members

    /// <summary>
    /// An empty key turns the Y axis off; any other key is verified first, so a key that does not
    /// fit throws before the preference is stored. Either way the element measures, arranges and
    /// redraws again.
    /// </summary>
    public string ivcodDictEjeY
    {
      get { return mioDotPlotPref.ivcodDictEjeY; }
      set 
      {
        if (mioDotPlotPref.ivcodDictEjeY == value) return;
        //
        //  Determina el tipo del diccionario
        //
        if (string.IsNullOrEmpty(value))
        {
          //
          //  NO Usa las variables adicionales
          //
          mieTipoEjeY = eTipoEjeY.SinEje;
          mioEjeY = null;
          
        }
        else
        {
          VerificarFactibilidadDeDictEjeY(value);
        }

        mioDotPlotPref.ivcodDictEjeY = value;

        this.InvalidateMeasure();
        this.InvalidateArrange();
        this.InvalidateVisual();
        OnPropertyChanged("ivcodDictEjeY");
      }
    }

    /// <summary>
    /// Loads the Y dictionary stored under value in mioUniSet.cos and builds a new Y axis for it.
    /// It throws ApplicationException when the UniSet is null, has no SGKeys, lacks the key, or
    /// holds a type other than Dictionary&lt;int, double&gt; or Dictionary&lt;int, DateTime&gt;.
    /// The axis is oriented across the plot direction, and its range is scanned from the dictionary
    /// values.
    /// </summary>
    private void VerificarFactibilidadDeDictEjeY(string value)
    { 
        if (mioUniSet == null)
      {
        throw new ApplicationException(string.Format("DotPlot.ivcodDictEjeY: Key[{0}] UniSet NULL", value));
      }
      else
      {
        if (!mioUniSet.ivblnHaySGKeys) 
        {
          throw new ApplicationException(string.Format("DotPlot.ivcodDictEjeY: Key[{0}] UniSet does not support SGKeys", value));
        }
        else 
        {
          object ioObject = null;

          if (!mioUniSet.cos.TryGetValue(value, out ioObject))
          {
            throw new ApplicationException(string.Format("DotPlot.ivcodDictEjeY: Key[{0}] not found in UniSet.co.", value));
          }
          // A null entry leaves the previous Y type, dictionaries and axis as they were.
          if (ioObject == null) return;

          // The exact runtime type is compared, so a subclass of either dictionary type is
          // rejected.
          Type createdType = ioObject.GetType();

          if (createdType == typeof(Dictionary<int, DateTime>))
          {
            mieTipoEjeY = eTipoEjeY.Dtm;
            mcvdtmEjeY = (Dictionary<int, DateTime>)ioObject;
            mcvvalEjeY = null;
          }
          else if (createdType == typeof(Dictionary<int, double>))
          {
            mieTipoEjeY = eTipoEjeY.Val;
            mcvvalEjeY = (Dictionary<int, double>)ioObject;
            mcvdtmEjeY = null;
          }
          else
          {
            throw new ApplicationException(string.Format("DotPlot.ivcodDictEjeY: Key[{0}] can only be Dictionary <int, double> or <int, DateTime>.", value));
          }

          
          //
          //  Once the type is resolved, it constructs an axis if it´s needed
          //
          if (mieTipoEjeY == eTipoEjeY.SinEje)
          {
            if (mioEjeY != null)
            {
              this.RemoveVisualChild(mioEjeY);
            }
            mioEjeY = null;
            
          }
          else
          {
            // A horizontal plot gets a left vertical Y axis, and a vertical plot gets a bottom
            // horizontal one.
            mioEjeY = new EjeContinuo(null, null);

            if (mioDotPlotPref.ivblnHorizontal)
            {
              mioEjeY.ieEjeOrientacion = eEjeOrientacion.VerticalIzquierdo;
            }
            else
            {
              mioEjeY.ieEjeOrientacion = eEjeOrientacion.HorizontalInferior;
            }

            //
            //  According to the kind of axis, it gets the max and min values
            //
            mivvalDtMinY = double.MaxValue;
            mivvalDtMaxY = double.MinValue;


            switch (mieTipoEjeY)
            {
              case eTipoEjeY.Dtm:
                mioEjeY.ieTipoDatoTick = eTipoDatoTick.DateTime;
                // Dates are compared as DateTime and converted once at the end, giving the same
                // OLE date numbers that CrearShape and Seleccionar compute for each point.
                DateTime ivvalMinD = DateTime.MaxValue;
                DateTime ivvalMaxD = DateTime.MinValue;
                foreach (DateTime ivvaldtm in mcvdtmEjeY.Values)
                {
                  if (ivvaldtm < ivvalMinD) ivvalMinD = ivvaldtm;
                  if (ivvaldtm > ivvalMaxD) ivvalMaxD = ivvaldtm;
                }
                mivvalDtMinY = ivvalMinD.ToOADate();
                mivvalDtMaxY = ivvalMaxD.ToOADate();
                break;

              case eTipoEjeY.Val:

                mioEjeY.ieTipoDatoTick = eTipoDatoTick.PuntoFlotante;
                foreach (double ivvalValEjeY in mcvvalEjeY.Values)
                {
                  if (ivvalValEjeY < mivvalDtMinY) mivvalDtMinY = ivvalValEjeY;
                  if (ivvalValEjeY > mivvalDtMaxY) mivvalDtMaxY = ivvalValEjeY;
                }

                break;
            }

            // The axis becomes a visual child so the IsDescendantOf checks treat it as owned.
            AddVisualChild(mioEjeY);
          }
        }
      }
    }


    /// <summary>
    /// Styling keys share this setter pattern: the same value returns at once, an empty key drops
    /// the dictionary, and any other key is resolved against the UniSet as the expected dictionary
    /// type. InvalidateVisual then makes WPF arrange again, which rebuilds the points.
    /// </summary>
    public string ivcodDictStylerClrInteriorPunto
    {
      get { return mioDotPlotPref.ivcodDictStylerClrInteriorPunto; }
      set 
      {
        if (mioDotPlotPref.ivcodDictStylerClrInteriorPunto == value) return;
        //
        //  Determina el tipo del diccionario
        //
        if (!string.IsNullOrEmpty(value))
        {
          mcvnumSGaClrInteriorPunto = (Dictionary<int, System.Windows.Media.Color>)CyladorChartUtils.VerificarFactibilidadDeDictStyle(mioUniSet, value, typeof(Dictionary<int, System.Windows.Media.Color>));          

        }
        else
        {
          mcvnumSGaClrInteriorPunto = null;          
        }

        mioDotPlotPref.ivcodDictStylerClrInteriorPunto = value;

        this.InvalidateVisual();
        OnPropertyChanged("ivcodDictStylerClrInteriorPunto");
      }
    }

    public string ivcodDictStylerClrBordePunto
    {
      get { return mioDotPlotPref.ivcodDictStylerClrBordePunto; }
      set 
      {
        if (mioDotPlotPref.ivcodDictStylerClrBordePunto == value) return;
        //
        //  Determina el tipo del diccionario
        //
        if (!string.IsNullOrEmpty(value))
        {
          mcvnumSGaClrBordePunto = (Dictionary<int, System.Windows.Media.Color>)CyladorChartUtils.VerificarFactibilidadDeDictStyle(mioUniSet, value, typeof(Dictionary<int, System.Windows.Media.Color>));          
        }
        else
        {
          mcvnumSGaClrBordePunto = null;          
        }

        mioDotPlotPref.ivcodDictStylerClrBordePunto = value;

        this.InvalidateVisual();
        OnPropertyChanged("ivcodDictStylerClrBordePunto");
      }
    }

    public string ivcodDictStylerGrosorBordePunto
    {
      get { return mioDotPlotPref.ivcodDictStylerGrosorBordePunto; }
      set
      {
        if (mioDotPlotPref.ivcodDictStylerGrosorBordePunto == value) return;
        //
        //  Determina el tipo del diccionario
        //
        if (!string.IsNullOrEmpty(value))
        {
          mcvnumSGaGrosorBordePunto = (Dictionary<int, double>)CyladorChartUtils.VerificarFactibilidadDeDictStyle(mioUniSet, value, typeof(Dictionary<int, double>));     
        }
        else
        {
          mcvnumSGaGrosorBordePunto = null;         
        }

        mioDotPlotPref.ivcodDictStylerGrosorBordePunto = value;

        this.InvalidateVisual();
        OnPropertyChanged("ivcodDictStylerGrosorBordePunto");
      }
    }

    public string ivcodDictStylerAnchoTotalPunto
    {
      get { return mioDotPlotPref.ivcodDictStylerAnchoTotalPunto; }
      set
      {
        if (mioDotPlotPref.ivcodDictStylerAnchoTotalPunto == value) return;
        //
        //  Determina el tipo del diccionario
        //
        if (!string.IsNullOrEmpty(value))
        {
          mcvnumSGaAnchoTotalPunto = (Dictionary<int, double>)CyladorChartUtils.VerificarFactibilidadDeDictStyle(mioUniSet, value, typeof(Dictionary<int, double>));   
        }
        else
        {
          mcvnumSGaAnchoTotalPunto = null;
        }

        mioDotPlotPref.ivcodDictStylerAnchoTotalPunto = value;

        this.InvalidateVisual();
        OnPropertyChanged("ivcodDictStylerAnchoTotalPunto");
      }
    }


    public string ivcodDictStylerTipoDrPoint
    {
      get { return mioDotPlotPref.ivcodDictStylerTipoDrPoint; }
      set
      {
        if (mioDotPlotPref.ivcodDictStylerTipoDrPoint == value) return;
        //
        //  Determina el tipo del diccionario
        //
        if (!string.IsNullOrEmpty(value))
        {
          mcvnumSGaTipoDrPoint = (Dictionary<int, eTipoDrPoint>)CyladorChartUtils.VerificarFactibilidadDeDictStyle(mioUniSet, value, typeof(Dictionary<int, eTipoDrPoint>));   
        }
        else
        {
          mcvnumSGaTipoDrPoint = null;          
        }

        mioDotPlotPref.ivcodDictStylerTipoDrPoint = value;

        this.InvalidateVisual();
        OnPropertyChanged("ivcodDictStylerTipoDrPoint");
      }
    }

    /// <summary>
    /// Flips the plot direction and turns each axis to match: for X, right becomes top and left
    /// becomes bottom, or the reverse; for Y, bottom becomes right and top becomes left, or the
    /// reverse. Each pair of checks runs in sequence, but no result of the first check can match
    /// the second.
    /// </summary>
    public bool ivblnHorizontal
    {
        get { return mioDotPlotPref.ivblnHorizontal; }
        set
        {
            if (mioDotPlotPref.ivblnHorizontal == value) return;

            mioDotPlotPref.ivblnHorizontal = value;

            //
            //  Cambia con el eje en concordancia
            //
            if (value)
            {
                if (mioEjeX.ieEjeOrientacion == eEjeOrientacion.VerticalDerecho) 
                    mioEjeX.ieEjeOrientacion = eEjeOrientacion.HorizontalSuperior;

                if (mioEjeX.ieEjeOrientacion == eEjeOrientacion.VerticalIzquierdo) 
                    mioEjeX.ieEjeOrientacion = eEjeOrientacion.HorizontalInferior;

                if (mioEjeY != null)
                {
                    if (mioEjeY.ieEjeOrientacion == eEjeOrientacion.HorizontalInferior) 
                        mioEjeY.ieEjeOrientacion = eEjeOrientacion.VerticalDerecho;
                    if (mioEjeY.ieEjeOrientacion == eEjeOrientacion.HorizontalSuperior)
                        mioEjeY.ieEjeOrientacion = eEjeOrientacion.VerticalIzquierdo;
                }
            }
            else
            {
                if (mioEjeX.ieEjeOrientacion == eEjeOrientacion.HorizontalSuperior)
                    mioEjeX.ieEjeOrientacion = eEjeOrientacion.VerticalDerecho;

                if (mioEjeX.ieEjeOrientacion == eEjeOrientacion.HorizontalInferior) 
                    mioEjeX.ieEjeOrientacion = eEjeOrientacion.VerticalIzquierdo;

                if (mioEjeY != null)
                {
                    if (mioEjeY.ieEjeOrientacion == eEjeOrientacion.VerticalDerecho)
                        mioEjeY.ieEjeOrientacion = eEjeOrientacion.HorizontalInferior;

                    if (mioEjeY.ieEjeOrientacion == eEjeOrientacion.VerticalIzquierdo)
                        mioEjeY.ieEjeOrientacion = eEjeOrientacion.HorizontalSuperior;
                }
            }

            this.InvalidateMeasure();
            this.InvalidateArrange();
            this.InvalidateVisual();
            OnPropertyChanged("ivblnHorizontal");
        }
    }

    /// <summary>
    /// Preference flags like this one write through to mioDotPlotPref and raise PropertyChanged;
    /// they do not invalidate the element themselves.
    /// </summary>
    public bool ivblnPuntosApiladosEnMedio 
    {
      get { return mioDotPlotPref.ivblnPuntosApiladosEnMedio; }
      set 
      {
        mioDotPlotPref.ivblnPuntosApiladosEnMedio = value;
        OnPropertyChanged("ivblnPuntosApiladosEnMedio");
      }
    }

    public bool ivblnMostrarEjeX
    {
      get { return mioDotPlotPref.ivblnMostrarEjeX; }
      set
      {
        mioDotPlotPref.ivblnMostrarEjeX = value;
        OnPropertyChanged("ivblnMostrarEjeX");
      }
    }

    public bool ivblnMostrarEjeY
    {
      get { return mioDotPlotPref.ivblnMostrarEjeY; }
      set
      {
        mioDotPlotPref.ivblnMostrarEjeY = value;
        OnPropertyChanged("ivblnMostrarEjeY");
      }
    }

    public bool ivblnMostrarEspe
    {
      get { return mioDotPlotPref.ivblnMostrarEspe; }
      set
      {
        mioDotPlotPref.ivblnMostrarEspe = value;
        OnPropertyChanged("ivblnMostrarEspe");
      }
    }

    public bool ivblnMostrarXm3Sigma
    {
      get { return mioDotPlotPref.ivblnMostrarXm3Sigma; }
      set
      {
        mioDotPlotPref.ivblnMostrarXm3Sigma = value;
        OnPropertyChanged("ivblnMostrarXm3Sigma");
      }
    }

    public bool ivblnMostrarXm2Sigma
    {
      get { return mioDotPlotPref.ivblnMostrarXm2Sigma; }
      set
      {
        mioDotPlotPref.ivblnMostrarXm2Sigma = value;
        OnPropertyChanged("ivblnMostrarXm2Sigma");
      }
    }

    public bool ivblnMostrarMedianaQ1Q3
    {
      get { return mioDotPlotPref.ivblnMostrarMedianaQ1Q3; }
      set
      {
        mioDotPlotPref.ivblnMostrarMedianaQ1Q3 = value;
        OnPropertyChanged("ivblnMostrarMedianaQ1Q3");
      }
    }

    public bool ivblnMostrarLabelsEspe
    {
      get { return mioDotPlotPref.ivblnMostrarLabelsEspe; }
      set
      {
        mioDotPlotPref.ivblnMostrarLabelsEspe = value;
        OnPropertyChanged("ivblnMostrarLabelsEspe");
      }
    }


    public bool ivblnMostrarLabelsXm3Sigma
    {
      get { return mioDotPlotPref.ivblnMostrarLabelsXm3Sigma; }
      set
      {
        mioDotPlotPref.ivblnMostrarLabelsXm3Sigma = value;
        OnPropertyChanged("ivblnMostrarLabelsXm3Sigma");
      }
    }



    public bool ivblnMostrarLabelsXm2Sigma
    {
      get { return mioDotPlotPref.ivblnMostrarLabelsXm2Sigma; }
      set
      {
        mioDotPlotPref.ivblnMostrarLabelsXm2Sigma = value;
        OnPropertyChanged("ivblnMostrarLabelsXm2Sigma");
      }
    }

    public bool ivblnMostrarLabelsMedianaQ1Q3
    {
      get { return mioDotPlotPref.ivblnMostrarLabelsMedianaQ1Q3; }
      set
      {
        mioDotPlotPref.ivblnMostrarLabelsMedianaQ1Q3 = value;
        OnPropertyChanged("ivblnMostrarLabelsMedianaQ1Q3");
      }
    }

    #endregion


    #endregion  // End PimPublicProperties

    #region INotifyPropertyChanged Members

    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// Raises PropertyChanged only when there is a subscriber.
    /// </summary>
    private void OnPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }
    #endregion


    #region ICyladorChart

    /// <summary>
    /// Writes the plot to a new EMF file of the given size and returns its path, leaving the file
    /// for the caller. A Graphics from a new WinForms Form supplies the device context the metafile
    /// is referenced to; the plot is arranged to the requested rectangle, and axes and shapes are
    /// drawn into a Graphics opened on the metafile.
    /// </summary>
    public string ivstrEMFDeCyladorDV(double vivvalWidth, double vivvalHeight)
    {
        string ivarstrTempFile = Selriro.MileVex.UiBrDc.TmpFileMgr.GetTmpFile() + ".emf";

        System.Windows.Forms.Form frm = new System.Windows.Forms.Form();
        System.Drawing.Graphics ioG = frm.CreateGraphics();

        System.Drawing.Imaging.Metafile ioMetafile = new System.Drawing.Imaging.Metafile(ivarstrTempFile, ioG.GetHdc());
        System.Drawing.Graphics itioG = System.Drawing.Graphics.FromImage(ioMetafile);

        itioG.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
        itioG.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
        itioG.TextContrast = 1;

        ((ICyladorChartData)this).Arrange(new Rect(0, 0, vivvalWidth, vivvalHeight), 0.0, 0.0, 0.0, 0.0);
        
        if (mioDotPlotPref.ivblnMostrarEjeX) mioEjeX.Render(itioG);
        if (mioDotPlotPref.ivblnMostrarEjeY && mioEjeY != null) mioEjeY.Render(itioG);

        foreach (CyladorShape ioDrShape in mcoDrShapes) ioDrShape.Render(itioG);

        //
        //  Libera el Graphics antes que el metafile
        //
        itioG.Dispose();
        
        ioMetafile.Dispose();

        // The device context is released only after the metafile is closed, and before its
        // Graphics is disposed.
        ioG.ReleaseHdc();
        ioG.Dispose();

        return ivarstrTempFile;
    }

    /// <summary>
    /// Arranges to vioRect with no external margins before drawing, so it does not rely on an
    /// earlier layout.
    /// </summary>
    public void Render(Siberix.Report.ICanvas vioCanvas, Rect vioRect)
    {
      ((ICyladorChartData)this).Arrange(vioRect, 0.0, 0.0, 0.0, 0.0);
      Render(vioCanvas);
    }

    public void Render(System.Xml.XmlWriter vioXml, Rect vioRect)
    {
        ((ICyladorChartData)this).Arrange(vioRect, 0.0, 0.0, 0.0, 0.0);
        Render(vioXml);
    }

    /// <summary>
    /// Same draw order as the other Render overloads, writing each axis and shape to the XmlWriter.
    /// </summary>
    public void Render(System.Xml.XmlWriter vioXml)
    {
        if (mioDotPlotPref.ivblnMostrarEjeX) mioEjeX.Render(vioXml);
        if (mioDotPlotPref.ivblnMostrarEjeY && mioEjeY != null) mioEjeY.Render(vioXml);

        foreach (CyladorShape ioDrShape in mcoDrShapes) ioDrShape.Render(vioXml);
            
    }

    #endregion

  }
}
