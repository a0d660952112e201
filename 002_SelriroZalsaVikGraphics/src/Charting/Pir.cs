/*
 * Builds and draws a hierarchical chart of weighted segments in one of three layouts: stacked
 * pyramid bands, concentric pie rings, or a radar whose child points fan out around their parent's
 * data circle. The segment tree comes either ready-made to the first constructor or from a data
 * manager, whose Preparar call returns it for the chosen levels, indicator and filters. Arrange
 * turns the tree into a list of drawable shapes for a rectangle. Render, hit testing and the radar
 * label collision check all read that list, while the export methods build their own list for the
 * size they are given. Preference and style setters only store values and raise PropertyChanged,
 * so the drawing reflects them on the next Arrange.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Media;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Selriro.MileVex.UiBrDc;
using Selriro.MileVex.UiBrDc.Stat;
using Selriro.ZalsaVik;
using Selriro.MileVex.UiBr;
using Selriro.ZalsaVik.Graphics.Shapes;
using System.Xml;
using System.Dynamic;

namespace Selriro.ZalsaVik.Graphics.Charting
{
  public class Pir : IPirStyle, IPirPref, ICyladorChartData, INotifyPropertyChanged, ICyladorChart
  {
    /// <summary>
    /// Brushes handed out by ioBrushDeColor, one for each outcome of the same value scale that
    /// ioClrDeValor uses, so coloring by value reuses four brush objects instead of creating one
    /// per segment.
    /// </summary>
    private SolidColorBrush mioBrushBlanco = new SolidColorBrush(Colors.White);
    private SolidColorBrush mioBrushRojo = new SolidColorBrush(Color.FromRgb(229, 25, 9));
    private SolidColorBrush mioBrushAmarillo = new SolidColorBrush(Color.FromRgb(255, 255, 102));
    private SolidColorBrush mioBrushVerde = new SolidColorBrush(Color.FromRgb(129, 184, 97));

    /// <summary>
    /// Rectangle of the last Arrange. RectPerteneciente and PointPerteneciente test against it, and
    /// it stays empty until Arrange has run once.
    /// </summary>
    private Rect mioRectRender;
    /// <summary>
    /// Shapes built by the last Arrange, in drawing order. Render paints them in this order and
    /// GetPirSegmentInfoDePt hit-tests them in the same order, so the first matching shape wins.
    /// </summary>
    private List<CyladorShape> mcoDrShapes = new List<CyladorShape>();
    /// <summary>
    /// Preferences and style belong to this chart, and most public properties read and write
    /// straight through them.
    /// </summary>
    private PirPref mioPirPref = null;
    private PirStyle mioPirStyle = null;
    /// <summary>
    /// Segment tree being drawn. It stays null in the manager-based constructor until the manager's
    /// Preparar returns a set.
    /// </summary>
    private PirSegmentSet mioPirSegmentSet = null;
    /// <summary>
    /// Data manager, set only by the second constructor. Preparar and the pass-through properties
    /// dereference it without a null check.
    /// </summary>
    private IPirDataMgr mioMgr = null;
    /// <summary>
    /// Number of levels in the tree. Zero makes CrearShape return no shapes; otherwise it divides
    /// the height into pyramid bands and the radius into pie rings.
    /// </summary>
    private int mivnumProfundidad = 0;
    /// <summary>
    /// Per-segment-id overrides keyed by segment id. Null means no override, and the style's
    /// default brush, pen or preference radius is used instead.
    /// </summary>
    private Dictionary<int, Color> mcvnumSGaClrInteriorSegmento = null;
    private Dictionary<int, Color> mcvnumSGaClrBordeSegmento = null;
    /// <summary>
    /// Only the property setter for its code fills this radius dictionary; VerificarDictStylers
    /// does not rebuild it.
    /// </summary>
    private Dictionary<int, double> mcvnumSGaRadarDataCircleRadious = null;

    //
    //  PIR NIVELES
    //
    private ObservableCollection<PirNivel> mcoPirNivels = new ObservableCollection<PirNivel>();

    private bool mivblnPrimeraPasada = true;
    /// <summary>
    /// Selection list; ResetSel empties it, and Seleccionar empties it through ResetSel.
    /// </summary>
    private List<PirSegmentInfo> mcoPirSegmentInfoSel = new List<PirSegmentInfo>();

    //Ejemplos
    public Pir(PirSegmentSet vioPirSegmentSet, PirPref vioPirPref, PirStyle vioPirStyle)
    {
      // Missing preferences or style fall back to fresh defaults. The segment set must not be
      // null, because its depth is read on the next line.
      mioPirPref = vioPirPref ?? new PirPref(true);
      mioPirStyle = vioPirStyle ?? new PirStyle(true);
      mioPirSegmentSet = vioPirSegmentSet;
      mivnumProfundidad = vioPirSegmentSet.ivnumProfundidad;
      // The color dictionaries are built only after both the preferences holding their codes and
      // the segment set they are checked against are in place.
      VerificarDictStylers();
    }

    //Presentacion
    public Pir(IPirDataMgr vioMgr, IPirPref vioPirPref, IPirStyle vioPirStyle)
    {
      mioMgr = vioMgr;
      // The interface arguments are cast to the concrete classes, so another implementation of the
      // interfaces throws InvalidCastException; null still falls back to defaults.
      mioPirStyle = (PirStyle)vioPirStyle ?? new PirStyle(true);
      mioPirPref = (PirPref)vioPirPref ?? new PirPref(true);

      // Titles come from the manager here, and Preparar copies them again after every preparation.
      mioPirPref.ivstrTitulo = mioMgr.ivstrTitulo;
      mioPirPref.ivstrSubTitulo = mioMgr.ivstrSubTitulo;

      // Only filters whose popularity is Alta start out in the additional-filter collection.
      // Preparar later sends that collection to the manager.
      if (mioMgr.coFltsAdicionalesDisponibles != null)
      {
        foreach (IFlt lio in mioMgr.coFltsAdicionalesDisponibles)
        {
          if (lio.iePopularidadFlt == ePopularidadFlt.Alta)
          {
            coFltsAdicionales.Add(lio);
          }
        }
      }
      // Preparar runs last, because it reads the filter collection and indicator code that were
      // just stored in the preferences.
      Preparar();
    }

    /// <summary>
    /// Rebuilds the two color dictionaries from the codes in the preferences, validated against the
    /// current segment set. An empty or null code skips the assignment, so an earlier dictionary
    /// for that code is kept rather than cleared.
    /// </summary>
    private void VerificarDictStylers()
    {
      if (!string.IsNullOrEmpty(mioPirPref.ivcodDictStylerClrInteriorSegmento))
      {
        mcvnumSGaClrInteriorSegmento = (Dictionary<int, Color>)CyladorChartUtils.VerificarFactibilidadDeDictStyle(mioPirSegmentSet,
          mioPirPref.ivcodDictStylerClrInteriorSegmento, typeof(Dictionary<int, Color>));

      }
      if (!string.IsNullOrEmpty(mioPirPref.ivcodDictStylerClrBordeSegmento))
      {
        mcvnumSGaClrBordeSegmento = (Dictionary<int, Color>)CyladorChartUtils.VerificarFactibilidadDeDictStyle(mioPirSegmentSet,
          mioPirPref.ivcodDictStylerClrBordeSegmento, typeof(Dictionary<int, Color>));
      }
    }

    /// <summary>
    /// Asks the data manager for a segment set for the current levels, indicator and filters, then
    /// adopts what it returns. The indicator goes by ref and the level codes come back as an out
    /// value, so the manager can change both. A null result leaves every field and the level list
    /// as they were and raises no notification.
    /// </summary>
    internal void Preparar()
    {
      string[] lavcodAperturasPorNivel;

      List<string> lcoAperturasAUsar = new List<string>();
      // The current level codes, in order, are what the manager prepares; on the call from the
      // constructor this list is still empty.
      foreach (PirNivel lioNivel in mcoPirNivels)
      {
        lcoAperturasAUsar.Add(lioNivel.ivcod);
      }

      String lcodIndicador = ivcodIndicadorCalculado;
      IFlt[] lcoFlts= null;
      // A null filter collection is passed on as null, not as an empty array.
      if (mioPirPref.coFltsAdicionales != null)
      {
        lcoFlts = mioPirPref.coFltsAdicionales.ToArray();
      }

      PirSegmentSet lioPirSegmentSet = mioMgr.Preparar(
        lcoFlts,
        lcoAperturasAUsar.ToArray(),
        ref lcodIndicador, out lavcodAperturasPorNivel);
      if (lioPirSegmentSet == null) return;
      mioPirSegmentSet = lioPirSegmentSet;

      // The manager's answers are stored before the levels are rebuilt, because the loop below
      // reads the level codes back from the preferences.
      mioPirPref.avcodAperturasPorNivel = lavcodAperturasPorNivel;
      mioPirPref.ivcodIndicadorCalculado = lcodIndicador;

      mioPirPref.ivstrTitulo = mioMgr.ivstrTitulo;
      mioPirPref.ivstrSubTitulo = mioMgr.ivstrSubTitulo;

      // The same collection instance is cleared and refilled with one level per returned code.
      // Each new level is subscribed, so editing it triggers another preparation; a level that
      // raised such an event is itself replaced here.
      mcoPirNivels.Clear();
      for (int ii = 0; ii < mioPirPref.avcodAperturasPorNivel.Length; ii++)
      {
        String lcodApertura = avcodAperturasPorNivel[ii];
        PirNivel lioNivel = new PirNivel(lcodApertura);
        lioNivel.PropertyChanged += LioPirNivel_PropertyChanged;
        mcoPirNivels.Add(lioNivel);
      }

      // Depth and color dictionaries are refreshed from the new set, so CrearShape sizes bands by
      // it and matches override ids against it.
      mivnumProfundidad = mioPirSegmentSet.ivnumProfundidad;

      VerificarDictStylers();


      // Notifications go out only after all state has been replaced, so listeners read consistent
      // values.
      OnPropertyChanged("ivcodIndicadorCalculado");
      OnPropertyChanged("ivstrTitulo");
      OnPropertyChanged("ivstrSubTitulo");
    }

    /// <summary>
    /// Any property change on a level reruns the whole preparation and then announces the rebuilt
    /// level collection.
    /// </summary>
    private void LioPirNivel_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      Preparar();
      OnPropertyChanged("coPirNivels");
    }

    public PirSegmentSet ioPirSegmentSet
    {
      get
      {
        return mioPirSegmentSet;
      }
    }

    /// <summary>
    /// Leaves both extremes unchanged for every coordinate; no case of the switch alters the range.
    /// </summary>
    void ICyladorChartData.CorregirExtremos(eCoordenadaCartesiana vieCoordenada, ref double rivvalDtIni, ref double rivvalDtFin)
    {
      switch (vieCoordenada)
      {
        case eCoordenadaCartesiana.X:
          break;
        case eCoordenadaCartesiana.Y:
          break;
        default:
          break;
      }
    }

    /// <summary>
    /// Stores the rectangle for hit tests and replaces the shape list that Render and
    /// GetPirSegmentInfoDePt use.
    /// </summary>
    void ICyladorChartData.Arrange(Rect vioRect, Double vivvalEspacioEjeYIzquierda, Double vivvalEspacioEjeYDerecha, Double vivvalEspacioEjeXInferior, Double vivvalEspacioEjeXSuperior)
    {
      mioRectRender = vioRect;
      mcoDrShapes = CrearShape(vioRect, vivvalEspacioEjeYIzquierda, vivvalEspacioEjeYDerecha, vivvalEspacioEjeXInferior, vivvalEspacioEjeXSuperior);
    }

    /// <summary>
    /// Produces the shapes for the current layout inside the rectangle and returns them, without
    /// touching the stored shape list, so the export methods can call it for other sizes. A zero
    /// width or height, or a depth of zero, yields an empty list.
    /// </summary>
    private List<CyladorShape> CrearShape(Rect vioRect, Double vivvalEspacioEjeYIzquierda, Double vivvalEspacioEjeYDerecha, Double vivvalEspacioEjeXInferior, Double vivvalEspacioEjeXSuperior)
    {
      Dictionary<int, double> lcvvalRadioTexto = new Dictionary<int, double>();
      List<CyladorShape> lcoDrShapes = new List<CyladorShape>();

      if (!((vioRect.Height != 0) && (vioRect.Width != 0)) || mivnumProfundidad == 0) return lcoDrShapes;


      // The default angular range is a full turn; each layout below replaces it.
      Double lvalFiIni = 0;
      Double lvalFiFin = 2 * Math.PI;

      Double lvalAltoNivel = 0;     //Cuantos pixeles ocupará cada nivel de profundidad

      switch (mioPirPref.iePirTipo)
      {
        case ePirTipo.Piramide:
          // Pyramid: each level gets an equal share of the height, so a height of 300 with depth 3
          // gives bands of 100 pixels.
          lvalAltoNivel = vioRect.Height / mivnumProfundidad;

          // The apex defaults to the top center of the rectangle.
          Point lioPtPyramidFoco = new Point(vioRect.Left + vioRect.Width / 2, vioRect.Top);
          double lvalFiPir = Math.PI / 4;

          // A manual apex outside the rectangle cancels the drawing, and no shapes are returned.
          if (mioPirPref.ivblnPirPiramideFocoManual)
          {
            if (!vioRect.Contains(mioPirPref.ioPirPiramideFoco)) return lcoDrShapes;
            lioPtPyramidFoco = mioPirPref.ioPirPiramideFoco;
          }
          else
          {
            if (!mioPirPref.ivblnPirPiramideAnguloOrientacionManual)
            {
              lioPtPyramidFoco = new Point();
              lioPtPyramidFoco.X = vioRect.Left + vioRect.Width / 2;
              lioPtPyramidFoco.Y = vioRect.Top;
            }
          }

          if (mioPirPref.ivblnPirPiramideAnguloAperturaManual)
            lvalFiPir = mioPirPref.ivvalPirPiramideAnguloApertura;


          // The side angles are measured from the vertical through the apex and follow the
          // rectangle's proportions. For 200 wide by 100 high, atan(100/100) gives ±π/4, so with
          // the apex at the top center the outer edges meet the bottom corners.
          lvalFiIni = 0;
          lvalFiFin = 0;

          //Trapz
          lvalFiIni = -Math.Atan(vioRect.Width / 2 / vioRect.Height);
          lvalFiFin = Math.Atan(vioRect.Width / 2 / vioRect.Height);
          lvalAltoNivel = vioRect.Height / mivnumProfundidad;

          // Bands are added first and the text passes afterwards, so labels come later in the
          // shape list and paint over the bands.
          GraficarPirPiramide(lcoDrShapes, mioPirSegmentSet.coPirSegmentInfos, lioPtPyramidFoco, 0, lvalFiIni, lvalFiFin, lvalAltoNivel, 1, vioRect);

          // Text is done in two passes. The first fits every label and records the smallest
          // fitting font per level; the second draws each level's labels with that size.
          if (ivblnMostrarTextos)
          {
            CalcularTxtPiramide(0, lcvvalRadioTexto, mioPirSegmentSet.coPirSegmentInfos, lioPtPyramidFoco, lvalFiIni, lvalFiFin, lvalAltoNivel, vioRect);
            GraficarTxtPiramide(lcoDrShapes, 0, lcvvalRadioTexto, mioPirSegmentSet.coPirSegmentInfos, lioPtPyramidFoco, lvalFiIni, lvalFiFin, lvalAltoNivel, vioRect);
          }
          break;
        case ePirTipo.Torta:
          double lvalDiametroTorta = 0;
          // Pie: the diameter is the shorter side, and each ring is an equal share of the radius.
          // A 300×200 area with depth 2 gives a ring from 0 to 50 pixels and one from 50 to 100
          // pixels around the center.
          lvalDiametroTorta = Math.Min(vioRect.Width, vioRect.Height);
          lioPtPyramidFoco = new Point(vioRect.Left + vioRect.Width / 2, (vioRect.Top + vioRect.Bottom) / 2);
          lvalAltoNivel = lvalDiametroTorta / 2 / mivnumProfundidad;

          lvalFiIni = 0;
          lvalFiFin = 2 * Math.PI;
          // The rect's top is read as the inner radius of the first ring, so it starts at 0.
          Rect lioRectTorta = new Rect(vioRect.X, 0, vioRect.Width, vioRect.Height);

          GraficarPirPiramide(lcoDrShapes, mioPirSegmentSet.coPirSegmentInfos, lioPtPyramidFoco, 0, lvalFiIni, lvalFiFin, lvalAltoNivel, 1, lioRectTorta);

          if (ivblnMostrarTextos)
          {
            CalcularTxtPiramide(0, lcvvalRadioTexto, mioPirSegmentSet.coPirSegmentInfos, lioPtPyramidFoco, lvalFiIni, lvalFiFin, lvalAltoNivel, lioRectTorta);
            GraficarTxtPiramide(lcoDrShapes, 0, lcvvalRadioTexto, mioPirSegmentSet.coPirSegmentInfos, lioPtPyramidFoco, lvalFiIni, lvalFiFin, lvalAltoNivel, lioRectTorta);
          }
          break;
        case ePirTipo.Radar:
          // Radar: when titles are shown, the title takes its font size plus 4 from the top and
          // the subtitle its size plus 3. The radar is centered in what is left.
          Rect lioRect1 = vioRect;
          if (ivblnMostrarTitulos)
          {

            if (!string.IsNullOrEmpty(ivstrTitulo))
            {
              lioRect1 = new Rect(vioRect.X, vioRect.Y + mioPirStyle.ivvalFontSizeTitulo + 4,
                vioRect.Width, vioRect.Height - (mioPirStyle.ivvalFontSizeTitulo + 4));
            }

            if (!string.IsNullOrEmpty(ivstrSubTitulo))
            {
              lioRect1 = new Rect(lioRect1.X, lioRect1.Y + mioPirStyle.ivvalFontSizeSubTitulo + 3,
                lioRect1.Width, lioRect1.Height - (mioPirStyle.ivvalFontSizeSubTitulo + 3));
            }
          }


          lioPtPyramidFoco = new Point(lioRect1.Left + lioRect1.Width / 2, (lioRect1.Top + lioRect1.Bottom) / 2);
          int lnumDivisión = 4; //4 es lo mas habitual
          // Angles use screen coordinates with y growing downward, so −π/2 points straight up. The
          // first top-level segment sits at −π/4, and the range runs one full turn from there.
          lvalFiIni = -Math.PI / 2 + (Math.PI / lnumDivisión);
          lvalFiFin = lvalFiIni + (2 * Math.PI);

          // These track the largest horizontal and vertical reach of any data point, as a fraction
          // of the radius, together with the circle offset of that point and, for X, its label
          // text.
          double lvalMaxX = 0;
          double lvalMaxY = 0;
          double lvalMaxRX = 0;
          double lvalMaxRY = 0;
          string lstrIDMaxX = "";


          Dictionary<PirSegmentInfo, FactorRadioRadar> lcoFactoresPorPSI = new Dictionary<PirSegmentInfo, FactorRadioRadar>();

          // Fill the factor map for the whole tree before any drawing, so the radius can be chosen
          // to fit every point.
          CalcularFactorRadioRadar(mioPirSegmentSet.coPirSegmentInfos, 0, 0, lvalFiIni, lvalFiFin, 1, lcoFactoresPorPSI);

          //Determinamos el cálculo para ver si entra todo el radar.

          foreach (FactorRadioRadar lioFactorRadioRadar in lcoFactoresPorPSI.Values)
          {
            if ((Math.Abs(lioFactorRadioRadar.ivvalX)) > lvalMaxX)
            {
              lvalMaxX = Math.Abs(lioFactorRadioRadar.ivvalX);
              lvalMaxRX = Math.Abs(lioFactorRadioRadar.ivvalRX);
              lstrIDMaxX = lioFactorRadioRadar.ioPirSegmentInfo.ivstr;
            }
            if ((Math.Abs(lioFactorRadioRadar.ivvalY)) > lvalMaxY)
            {
              lvalMaxY = Math.Abs(lioFactorRadioRadar.ivvalY);
              lvalMaxRY = Math.Abs(lioFactorRadioRadar.ivvalRY);
            }
          }

          // When every point lies on the center, for example when all weights are zero, there is
          // nothing to scale and no shapes are returned.
          if (lvalMaxX == 0 && lvalMaxY == 0) return lcoDrShapes;

          // Start from half the shorter side, then shrink per axis when the farthest point plus
          // its circle offset and its label would spill over. Example: a 400×300 area with MaxX
          // 1.2, RX 10 and a label 60 wide gives 150·1.2 + 10 + 30 = 220, which exceeds 200, so X
          // allows (200 − 10 − 30) / 1.2 ≈ 133.3 px.
          double lvalALima = Math.Min(lioRect1.Width, lioRect1.Height) / 2;

          double lvalXCalculado = lvalALima;
          double lvalYCalculado = lvalALima;
          lvalAltoNivel = lvalALima;
          //Validación de que el rectangulo aloje la medida del trazo con las máximas dimensiones
          Rect lioRectTextMaxX = DrText.ioRectTexto(lstrIDMaxX, TextAlignment.Left, mioPirStyle.ioTypeFace, mioPirStyle.ivvalFontSizeLabel);
          // The X test also leaves room for half of the widest point's label; the Y test leaves
          // room for one label font height.
          if (lvalMaxX > 0 && lvalALima * lvalMaxX + lvalMaxRX + (lioRectTextMaxX.Width / 2) > lioRect1.Width / 2)
          {
            lvalXCalculado = ((lioRect1.Width / 2) - lvalMaxRX - (lioRectTextMaxX.Width / 2)) / lvalMaxX;
          }
          if (lvalMaxY > 0 && lvalALima * lvalMaxY + lvalMaxRY + mioPirStyle.ivvalFontSizeLabel > lioRect1.Height / 2)
          {
            lvalYCalculado = ((lioRect1.Height / 2) - lvalMaxRY - mioPirStyle.ivvalFontSizeLabel) / lvalMaxY;
          }
          // The tighter axis decides the radius. When offsets and labels alone already exceed the
          // area, the result is not positive and is forced to 1 pixel so the drawing still
          // proceeds.
          lvalAltoNivel = Math.Min(lvalYCalculado, lvalXCalculado);
          if (lvalAltoNivel <= 0) lvalAltoNivel = 1;

          GraficarPirPiramide(lcoDrShapes, mioPirSegmentSet.coPirSegmentInfos, lioPtPyramidFoco, 0, lvalFiIni, lvalFiFin, lvalAltoNivel, 1, lioRect1);

          // Labels are placed after every radar shape exists, so the collision test below sees all
          // circles and lines.
          if (ivblnMostrarTextos)
          {
            List<DrEllipse> lcoEllipseAEvaluar = new List<DrEllipse>();
            // Only ellipses tagged with a segment are candidates; the concentric ring ellipses are
            // created without a tag in this class.
            foreach (CyladorShape lioDr in lcoDrShapes)
            {
              if (!(lioDr is DrEllipse)) continue;
              if (!(lioDr.ioTag is PirSegmentInfo)) continue;

              lcoEllipseAEvaluar.Add((DrEllipse)lioDr);
            }

            foreach (DrEllipse lioDrEllipse in lcoEllipseAEvaluar)
            {
              PirSegmentInfo lioPSI = (PirSegmentInfo)lioDrEllipse.ioTag;

              //Solo ponemos los textos de los lobulos sin hijos
              if (this.coPirSegmentoInfoValidos(lioPSI.coPirSegmentInfos).Count > 0) continue;


              // Each label starts from the full text at the style label size, centered above its
              // circle.
              TextAlignment lieTipoAlineacion = TextAlignment.Center;
              String lstr = lioPSI.ivstr;
              Point lioPointTextRectBase = lioDrEllipse.ioPointCenter;
              Double lvalFontSize = mioPirStyle.ivvalFontSizeLabel;
              Rect lioRectText = DrText.ioRectTexto(lstr, lieTipoAlineacion, mioPirStyle.ioTypeFace, lvalFontSize);

              // Up to 16 placements are tried, cycling above, below, right and left of the circle.
              // Tries 1–4 use the text as is, 5–8 wrap it, 9–12 return to the unwrapped text at
              // 70% size, and 13–16 wrap that smaller text. The first candidate inside the area
              // that touches no shape except radar-axis strokes wins; if none does, the last try,
              // to the left with wrapped small text, is kept.
              for (int ii = 1; ii <= 16; ii++)
              {
                if (ii == 5 || ii == 13)
                {
                  //Probamos separar en dos lineas

                  lstr = DrText.ivstrWrapped(lstr, mioPirStyle.ioTypeFace, lvalFontSize, 1);
                  lioRectText = DrText.ioRectTexto(lstr, lieTipoAlineacion, mioPirStyle.ioTypeFace, lvalFontSize);
                }

                if (ii == 9)
                {
                  //Probamos con letra un poco mas chica
                  lstr = lioPSI.ivstr;
                  lvalFontSize *= 0.7;
                  lioRectText = DrText.ioRectTexto(lstr, lieTipoAlineacion, mioPirStyle.ioTypeFace, lvalFontSize);
                }

                Rect lioTestRect = new Rect();

                switch (ii)
                {
                  case 1:
                  case 5:
                  case 9:
                  case 13:
                    //Arriba
                    lieTipoAlineacion = TextAlignment.Center;
                    // Above: the test box's top edge lies one pixel plus one text height above the
                    // top of the circle.
                    lioPointTextRectBase = new Point(lioDrEllipse.ioPointCenter.X,
                              lioDrEllipse.ioPointCenter.Y - lioDrEllipse.ivvalRadiousY - lioRectText.Height - 1);

                    lioTestRect = new Rect(lioPointTextRectBase.X - lioRectText.Width / 2, lioPointTextRectBase.Y,
                                                lioRectText.Width, lioRectText.Height);
                    break;
                  case 2:
                  case 6:
                  case 10:
                  case 14:
                    //Abajo
                    lieTipoAlineacion = TextAlignment.Center;
                    // Below: the base point is the vertical center of the text, so the test box is
                    // shifted up by half the text height.
                    lioPointTextRectBase = new Point(lioDrEllipse.ioPointCenter.X,
                              lioDrEllipse.ioPointCenter.Y + lioDrEllipse.ivvalRadiousY + lioRectText.Height / 2 + 1);

                    lioTestRect = new Rect(lioPointTextRectBase.X - lioRectText.Width / 2, lioPointTextRectBase.Y - lioRectText.Height / 2,
                                                  lioRectText.Width, lioRectText.Height);
                    break;
                  case 3:
                  case 7:
                  case 11:
                  case 15:
                    //Derecha
                    lieTipoAlineacion = TextAlignment.Left;
                    // Right and left keep a 5-pixel gap from the circle and center the text
                    // vertically on it.
                    lioPointTextRectBase = new Point(lioDrEllipse.ioPointCenter.X + lioDrEllipse.ivvalRadiousX + 5,
                              lioDrEllipse.ioPointCenter.Y - lioRectText.Height / 2);

                    lioTestRect = new Rect(lioPointTextRectBase.X, lioPointTextRectBase.Y,
                                                  lioRectText.Width, lioRectText.Height);
                    break;
                  case 4:
                  case 8:
                  case 12:
                  case 16:
                    //Izquierda
                    lieTipoAlineacion = TextAlignment.Right;
                    lioPointTextRectBase = new Point(lioDrEllipse.ioPointCenter.X - lioDrEllipse.ivvalRadiousX - 5,
                              lioDrEllipse.ioPointCenter.Y - lioRectText.Height / 2);

                    lioTestRect = new Rect(lioPointTextRectBase.X - lioRectText.Width, lioPointTextRectBase.Y,
                                                  lioRectText.Width, lioRectText.Height);
                    break;


                }
                // A candidate that leaves the area is rejected. The left edge test is strict, so a
                // box that merely touches the left border is rejected too.
                if (lioTestRect.Top < lioRect1.Top ||
                    lioTestRect.Bottom > lioRect1.Bottom ||
                    lioTestRect.Left <= lioRect1.Left ||
                    lioTestRect.Right > lioRect1.Right) continue;

                //Bien, ahora chequeamos q no intersecte con otros dr shapes existentes más que el ejeRadar
                if (!ivblnRectIntersectWith(lioTestRect, lcoDrShapes, this.mioPirStyle.ioPenEjeRadar))
                  break;
              }

              DrText lioDrText = new DrText(lstr, lioPointTextRectBase, mioPirStyle.ioTypeFace, mioPirStyle.ivvalFontSizeLabel, mioPirStyle.ioBrushFont, lieTipoAlineacion);
              if (lieTipoAlineacion == TextAlignment.Center)
              {
                lioDrText.iePointOrigenVerticalAlignment = VerticalAlignment.Center;
                lioDrText.iePointOrigenVerticalAlignment = VerticalAlignment.Center;
              }



              lcoDrShapes.Add(lioDrText);
            }
          }
          // The title is centered over the radar area at the very top of the original rectangle.
          // The subtitle sits below it by the title size plus 4, or at the top when there is no
          // title.
          if (ivblnMostrarTitulos)
          {
            if (!string.IsNullOrEmpty(ivstrTitulo))
            {
              DrText lioDrText = new DrText(
                          ivstrTitulo,
                          new Point(lioRect1.Left + lioRect1.Width / 2, vioRect.Top)
                          , mioPirStyle.ioTypeFace, mioPirStyle.ivvalFontSizeTitulo, mioPirStyle.ioBrushFont, TextAlignment.Center);

              lcoDrShapes.Add(lioDrText);
            }

            if (!string.IsNullOrEmpty(ivstrSubTitulo))
            {
              double lvalYcabeceraBase = vioRect.Top;
              if (!string.IsNullOrEmpty(ivstrTitulo)) lvalYcabeceraBase += mioPirStyle.ivvalFontSizeTitulo + 4;
              DrText lioDrText = new DrText(ivstrSubTitulo
                , new Point(lioRect1.Left + lioRect1.Width / 2
                , lvalYcabeceraBase)
                , mioPirStyle.ioTypeFace, mioPirStyle.ivvalFontSizeSubTitulo, mioPirStyle.ioBrushFont, TextAlignment.Center);

              lcoDrShapes.Add(lioDrText);
            }
          }
          break;
        default:
          break;
      }




      return lcoDrShapes;
    }

    /// <summary>
    /// Returns the angle between neighboring segments. At depth 1 the segments share a full turn,
    /// so 4 segments are π/2 apart. Deeper, they span the given range with count minus one gaps, so
    /// the first and last sit on its ends. A single child gets a step of 0 and stays at the start
    /// angle.
    /// </summary>
    private double ivvalSectorCircular(int vivnumProfundidadActual, int vivnumSegmentos, double vivvalFiInicial, double vivvalFiFinal)
    {
      double lvalDesvioAngular;
      if (vivnumProfundidadActual == 1)
      {
        lvalDesvioAngular = 2 * Math.PI / vivnumSegmentos;
      }
      else
      {
        if (vivnumSegmentos == 1)
        {
          vivvalFiFinal = vivvalFiInicial + (vivvalFiFinal - vivvalFiInicial) / 2;
          vivvalFiInicial = vivvalFiFinal;
          lvalDesvioAngular = 0;
        }
        else
        {
          lvalDesvioAngular = (vivvalFiFinal - vivvalFiInicial) / (vivnumSegmentos - 1);
        }
      }

      return lvalDesvioAngular;
    }

    /// <summary>
    /// Returns the segments that should be drawn, keeping their order. A segment is hidden only
    /// when its values hold the key ivblnVer with false. A missing key means visible, and the
    /// stored value must be a bool for the cast to succeed.
    /// </summary>
    private List<PirSegmentInfo> coPirSegmentoInfoValidos(IEnumerable<PirSegmentInfo> vcoPirSegmentInfos)
    {
      List<PirSegmentInfo> lcoPSIValidos = new List<PirSegmentInfo>();

      foreach (PirSegmentInfo loPSI in vcoPirSegmentInfos)
      {
        bool lblnVer = true;
        if (loPSI.cos.ContainsKey("ivblnVer"))
        {
          lblnVer = (bool)loPSI.cos["ivblnVer"];
        }

        if (lblnVer) lcoPSIValidos.Add(loPSI);
      }

      return lcoPSIValidos;
    }

    /// <summary>
    /// Offset of one radar data point. X and Y are its position as a fraction of the full radius,
    /// summed along its parents. RX and RY are the extra pixel offset that the data circles add.
    /// </summary>
    private struct FactorRadioRadar
    {
      public double ivvalX;
      public double ivvalY;
      public double ivvalRX;
      public double ivvalRY;
      public PirSegmentInfo ioPirSegmentInfo;
    }

    /// <summary>
    /// Walks the visible tree in the same angular order as the radar drawing and records one factor
    /// per segment. Each child adds its own offsets to its parent's entry, so that entry must be
    /// recorded before the children are visited, which this method does.
    /// </summary>
    private void CalcularFactorRadioRadar(IEnumerable<PirSegmentInfo> vcoPirSegmentInfos, 
      Double vivvalRadioPadre, Double vivvalFiPadre, Double vivvalFiInicial, double vivvalFiFinal, 
      int vivnumProfundidadActual, Dictionary<PirSegmentInfo, FactorRadioRadar> vcoFactoresPorPSI)
    {
      List<PirSegmentInfo> lcoPSIValidos =coPirSegmentoInfoValidos(vcoPirSegmentInfos);
      if (lcoPSIValidos.Count == 0) return;
      double lvalDesvioAngular = ivvalSectorCircular(vivnumProfundidadActual, lcoPSIValidos.Count,  vivvalFiInicial, vivvalFiFinal);
      double lvalFiActual = vivvalFiInicial;

      // A weight of 100 reaches the full radius. A weight of 50 at angle 0 gives X 0.5 and Y 0.
      double lvalMaxPesoRelativo = 100;
      
      foreach (PirSegmentInfo loPSI in lcoPSIValidos)
      {

        // With a radius dictionary, a missing id falls back to the undivided preference radius.
        // Without one, the preference radius shrinks with depth: a radius of 12 gives 12 at depth
        // 1 and 6 at depth 2.
        double lvalRadioCirc;
        if (mcvnumSGaRadarDataCircleRadious != null)
        {
          if (!mcvnumSGaRadarDataCircleRadious.TryGetValue(loPSI.ivnumId, out lvalRadioCirc))
          {
            lvalRadioCirc = mioPirPref.ivvalPirRadarDataCircleRadious;
          }
        }
        else
        {
          lvalRadioCirc = mioPirPref.ivvalPirRadarDataCircleRadious / vivnumProfundidadActual;
        }


        FactorRadioRadar lioFC;
        lioFC.ivvalX = (loPSI.ivvalPesoRelativo * Math.Cos(lvalFiActual)) / lvalMaxPesoRelativo;
        lioFC.ivvalY = (loPSI.ivvalPesoRelativo * Math.Sin(lvalFiActual)) / lvalMaxPesoRelativo;
        lioFC.ioPirSegmentInfo = loPSI;

        if (vivnumProfundidadActual > 1)
        {
          // The parent's entry must already be in the map; a segment whose parent is missing makes
          // the indexer throw KeyNotFoundException.
          FactorRadioRadar lioFAnterior = vcoFactoresPorPSI[loPSI.ioPirSegmentInfoPadre];

          lioFC.ivvalX += lioFAnterior.ivvalX;
          lioFC.ivvalY += lioFAnterior.ivvalY;

          // The deeper pixel offset adds, to the parent's offset, the parent circle's radius along
          // the parent's angle and twice this circle's radius along its own angle.
          lioFC.ivvalRX = lioFAnterior.ivvalRX +
            (vivvalRadioPadre * Math.Cos(vivvalFiPadre)) +
            (2 * lvalRadioCirc * Math.Cos(lvalFiActual));
          lioFC.ivvalRY = lioFAnterior.ivvalRY +
            (vivvalRadioPadre * Math.Sin(vivvalFiPadre)) +
            (2 * lvalRadioCirc * Math.Sin(lvalFiActual));
        }
        else
        {
          // Top-level offsets use the preference radius directly, whatever the dictionary holds.
          lioFC.ivvalRX = mioPirPref.ivvalPirRadarDataCircleRadious * Math.Cos(lvalFiActual);
          lioFC.ivvalRY = mioPirPref.ivvalPirRadarDataCircleRadious * Math.Sin(lvalFiActual);
        }


        // Adding the same segment object twice throws ArgumentException.
        vcoFactoresPorPSI.Add(loPSI, lioFC);


        if (loPSI.coPirSegmentInfos.Count > 0)
        {
          // Children fan out symmetrically around the parent's angle, and the fan widens with
          // their number. For 3 children D is 0.3125, so they run from +0.3125π to −0.3125π around
          // the parent and sit at +0.3125π, 0 and −0.3125π. One child gets D 0.1875 and sits at
          // +0.1875π.
          double lvalD = 0.25 + (0.0625) * (loPSI.coPirSegmentInfos.Count - 2);

          double lvalFiIni = lvalFiActual + Math.PI * lvalD;
          double lvalFiFin = lvalFiActual - Math.PI * lvalD;

          CalcularFactorRadioRadar(loPSI.coPirSegmentInfos, lvalRadioCirc, lvalFiActual, lvalFiIni, lvalFiFin, vivnumProfundidadActual + 1, vcoFactoresPorPSI);
        }

        lvalFiActual += lvalDesvioAngular;
      }
    }

    /// <summary>
    /// Finds the largest font and wrap that keep a label inside a pyramid band. Sizes go down by 1
    /// from the maximum to 4, and for each size the wrap factor goes 0, 0.2, 0.4 and on up to about
    /// 3. The first pair whose text box, grown by 2 pixels on each side, fits the band wins, so a
    /// larger font always beats a tighter wrap.
    /// </summary>
    private static void CalcularTxtSizePir(string vivstr, double vivvalFontSizeMax, Typeface vioTypeFace,
      double vivvalFi1, double vivvalFi2, double vivvalY1, double vivvalY2, Point vioPtFoco,
      out double rivvalFontSize, out string rivstr)
    {
      rivvalFontSize = vivvalFontSizeMax;
      rivstr = vivstr;
      double lvalFiMedio = (vivvalFi1 + vivvalFi2) / 2;
      try
      {
        bool lblnEntra = false;
        for (rivvalFontSize = vivvalFontSizeMax; rivvalFontSize >= 4; rivvalFontSize = rivvalFontSize - 1)
        {
          for (double lvalFactorWrap = 0; lvalFactorWrap <= 3; lvalFactorWrap += 0.2)
          {
            rivstr = DrText.ivstrWrapped(vivstr, vioTypeFace, rivvalFontSize, lvalFactorWrap);
            Rect lioRectTxt = DrText.ioRectTexto(rivstr, TextAlignment.Center, vioTypeFace, rivvalFontSize);
            lioRectTxt.Inflate(2, 2);
            lblnEntra = IsTxtInTrapezoid(lioRectTxt, vivvalFi1, lvalFiMedio, vivvalFi2, vivvalY1, vivvalY2, vioPtFoco);
            if (lblnEntra) break;
          }
          if (lblnEntra) break;
        }
        // On success both outputs hold the fitting pair. Otherwise the text comes back empty and
        // the size is left just below 4, for example 3 when the search started at 12.
        if (lblnEntra) return;

        //No entra con ningun tamaño
        rivstr = "";
      }
      catch (Exception ex)
      {
        // A failure is written to the Application event log with the text and font size being
        // tried, then rethrown.
        string lstrError = string.Format("MileVexChart/Pir/CalcularTxtSizePir/Processing string [{0}] ({1}). Error: [{2}]",
          vivstr, rivvalFontSize, ex.ToString());
        using (System.Diagnostics.EventLog lioEventLog = new System.Diagnostics.EventLog("Application"))
        {
          lioEventLog.Source = "Application";
          lioEventLog.WriteEntry(lstrError, System.Diagnostics.EventLogEntryType.Error, 1);
        }
        // A new exception replaces the original, whose details survive only as text in the
        // message.
        throw new Exception(lstrError);
      }
    }

    /// <summary>
    /// Tests whether a text box, centered halfway down the band on the segment's mid line, fits
    /// inside the band. The band is convex, so the box is inside exactly when all four of its
    /// corners are, and each corner is checked in turn.
    /// </summary>
    private static bool IsTxtInTrapezoid(Rect vioRect, double vivvalFi1, double vivvalFiMedio, double vivvalFi2,
      double vivvalY1, double vivvalY2, Point vioPtFoco)
    {
      Point lioPt = new Point();
      double lvalYCentro = vivvalY1 + (vivvalY2 - vivvalY1) / 2;
      // The box center lies on the line from the focus at the middle angle, at the band's middle
      // height.
      double lvalXCentro = vioPtFoco.X + (lvalYCentro - vioPtFoco.Y) * Math.Tan(vivvalFiMedio);
      double lvalMedioAncho = vioRect.Width / 2;
      double lvalMedioAlto = vioRect.Height / 2;

      // For a nearly vertical mid line the box is tested upright, matching the unrotated text that
      // GraficarTxtPiramide draws in that case.
      if (Math.Abs(vivvalFiMedio) < 0.0001)
      {
        //Caja horizontal: se verifican sus cuatro esquinas
        lioPt.X = lvalXCentro - lvalMedioAncho;
        lioPt.Y = lvalYCentro + lvalMedioAlto;
        if (!IsPtInTrapezoid(lioPt, vivvalFi1, vivvalFi2, vivvalY1, vivvalY2, vioPtFoco)) return false;
        lioPt.X = lvalXCentro + lvalMedioAncho;
        lioPt.Y = lvalYCentro + lvalMedioAlto;
        if (!IsPtInTrapezoid(lioPt, vivvalFi1, vivvalFi2, vivvalY1, vivvalY2, vioPtFoco)) return false;
        lioPt.X = lvalXCentro - lvalMedioAncho;
        lioPt.Y = lvalYCentro - lvalMedioAlto;
        if (!IsPtInTrapezoid(lioPt, vivvalFi1, vivvalFi2, vivvalY1, vivvalY2, vioPtFoco)) return false;
        lioPt.X = lvalXCentro + lvalMedioAncho;
        lioPt.Y = lvalYCentro - lvalMedioAlto;
        if (!IsPtInTrapezoid(lioPt, vivvalFi1, vivvalFi2, vivvalY1, vivvalY2, vioPtFoco)) return false;
      }
      else
      {
        //Caja rotada según el ángulo medio del segmento
        double lvalSin = Math.Sin(vivvalFiMedio);
        // The corners are those of the box turned so its width lies along the mid line (direction
        // sin, cos) and its height across it, matching the rotation GraficarTxtPiramide gives the
        // text.
        double lvalCos = Math.Cos(vivvalFiMedio);

        lioPt.X = lvalXCentro - lvalMedioAncho * lvalSin - lvalMedioAlto * lvalCos;
        lioPt.Y = lvalYCentro - lvalMedioAncho * lvalCos + lvalMedioAlto * lvalSin;
        if (!IsPtInTrapezoid(lioPt, vivvalFi1, vivvalFi2, vivvalY1, vivvalY2, vioPtFoco)) return false;
        lioPt.X = lvalXCentro - lvalMedioAncho * lvalSin + lvalMedioAlto * lvalCos;
        lioPt.Y = lvalYCentro - lvalMedioAncho * lvalCos - lvalMedioAlto * lvalSin;
        if (!IsPtInTrapezoid(lioPt, vivvalFi1, vivvalFi2, vivvalY1, vivvalY2, vioPtFoco)) return false;
        lioPt.X = lvalXCentro + lvalMedioAncho * lvalSin + lvalMedioAlto * lvalCos;
        lioPt.Y = lvalYCentro + lvalMedioAncho * lvalCos - lvalMedioAlto * lvalSin;
        if (!IsPtInTrapezoid(lioPt, vivvalFi1, vivvalFi2, vivvalY1, vivvalY2, vioPtFoco)) return false;
        lioPt.X = lvalXCentro + lvalMedioAncho * lvalSin - lvalMedioAlto * lvalCos;
        lioPt.Y = lvalYCentro + lvalMedioAncho * lvalCos + lvalMedioAlto * lvalSin;
        if (!IsPtInTrapezoid(lioPt, vivvalFi1, vivvalFi2, vivvalY1, vivvalY2, vioPtFoco)) return false;
      }
      return true;
    }

    /// <summary>
    /// A point is inside when its y lies between the band's top and bottom and its x lies between
    /// the two lines from the focus at angles Fi1 and Fi2, measured from the vertical. With the
    /// focus at (100, 0), angles ±π/4 and y from 20 to 80, the point (130, 50) has bounds 50 to 150
    /// and is inside, while (160, 50) is not.
    /// </summary>
    private static bool IsPtInTrapezoid(Point vioPt, double vivvalFi1, double vivvalFi2, double vivvalY1, double vivvalY2, Point vioPtFoco)
    {
      if (vioPt.Y < vivvalY1) return false;
      if (vioPt.Y > vivvalY2) return false;
      if (vioPt.X < vioPtFoco.X + (vioPt.Y - vioPtFoco.Y) * Math.Tan(vivvalFi1)) return false;
      if (vioPt.X > vioPtFoco.X + (vioPt.Y - vioPtFoco.Y) * Math.Tan(vivvalFi2)) return false;
      return true;
    }

    /// <summary>
    /// Reports whether the box touches any shape in the list. Ellipses, lines and arcs drawn with
    /// the given pen are skipped, so the radar rings and axis lines do not block a label.
    /// </summary>
    private static bool ivblnRectIntersectWith(Rect vioRect, List<CyladorShape> vcoCyladorShapes, Pen vioPenAIgnorar)
    {
      foreach (CyladorShape lioShape in vcoCyladorShapes)
      {
        if (lioShape is DrEllipse && ((DrEllipse)lioShape).ioPen == vioPenAIgnorar) continue;
        if (lioShape is DrLine && ((DrLine)lioShape).ioPen == vioPenAIgnorar) continue;
        if (lioShape is DrArc && ((DrArc)lioShape).ioPen == vioPenAIgnorar) continue;

        if (lioShape.ivblnIntersect(vioRect)) return true;
      }
      return false;
    }

    /// <summary>
    /// Maps a value to a fixed color on a three-step scale. Negative values give white, values
    /// below vivvalMaxRojo the first color, values below vivvalMaxAmarillo the second, and the rest
    /// the third. With thresholds 40 and 70, 35 gives the first, 40 the second and 70 the third.
    /// When vivvalMaxRojo is not below vivvalMaxAmarillo, the second color is never returned.
    /// </summary>
    public Color ioClrDeValor(double vivval, double vivvalMaxRojo, double vivvalMaxAmarillo)
    {
      if (vivval < 0) return Colors.White;

      if (vivval < vivvalMaxRojo) return Color.FromRgb(229, 25, 9);
      if (vivval < vivvalMaxAmarillo) return Color.FromRgb(255, 255, 102);
      return Color.FromRgb(129, 184, 97);
    }

    /// <summary>
    /// Same scale and thresholds as ioClrDeValor, but it returns the cached brushes instead of
    /// colors.
    /// </summary>
    public Brush ioBrushDeColor(double vivval, double vivvalMaxRojo, double vivvalMaxAmarillo)
    {
      if (vivval < 0) return mioBrushBlanco;


      if (vivval < vivvalMaxRojo) return mioBrushRojo;
      if (vivval < vivvalMaxAmarillo) return mioBrushAmarillo;
      return mioBrushVerde;
    }

    /// <summary>
    /// Adds the shapes for one level of visible segments to the list and recurses into each
    /// segment's children with that segment's angular share. For pyramid and pie, the rectangle's
    /// top marks where this level starts and moves down one level per recursion. The radar instead
    /// centers each child level on its parent's data circle.
    /// </summary>
    private void GraficarPirPiramide(List<CyladorShape> vcoDrShapes, IEnumerable<PirSegmentInfo> vcoPirSegmentoInfos, Point vioPtFoco,
      Double vivvalFiPadre, Double vivvalFiInicial, Double vivvalFiFinal, Double vivvalAltoNivel, int vivnumProfundidadActual, Rect vioRect)
    {
      double lvalFiInicial = 0;
      double lvalFiFinal = 0;

      List<PirSegmentInfo> lcoPSIValidos = coPirSegmentoInfoValidos(vcoPirSegmentoInfos);
      if (lcoPSIValidos.Count == 0) return;

      // In pyramid mode this is the top of the current band; in pie mode it is the inner radius of
      // the current ring.
      double lvalYEje = vioRect.Top;
      double lvalAlturaNivelActual;
      Point lioP1;
      Point lioP2;
      Point lioP3;
      Point lioP4;

      // Without an override dictionary, the style brush and pen are chosen once for the whole
      // level; with one, they are chosen per segment below.
      bool lblnPintarInterior = (mcvnumSGaClrInteriorSegmento != null);
      Brush lioBrsInterior = null;
      if (!lblnPintarInterior) lioBrsInterior = mioPirStyle.ioBrushInteriorSegmento;

      bool lblnPintarBordes = (mcvnumSGaClrBordeSegmento != null);
      Pen lioPenBorde = null;
      if (!lblnPintarBordes) lioPenBorde = mioPirStyle.ioPenBordeSegmento;

      switch (mioPirPref.iePirTipo)
      {
        case ePirTipo.Piramide:
          // Pyramid segments split the angular range evenly, whatever their weight; −π/4 to π/4
          // with two segments gives π/4 each. Here lvalAlturaNivelActual holds that angular width.
          lvalFiFinal = vivvalFiFinal - vivvalFiInicial;
          lvalFiInicial = vivvalFiInicial;

          lvalAlturaNivelActual = lvalFiFinal / lcoPSIValidos.Count;
          foreach (PirSegmentInfo loPirSegmentInfo in lcoPSIValidos)
          {
            // A segment without children stretches down to the bottom of the rectangle, so leaves
            // at any level reach the base of the pyramid.
            double lvalYInferior = loPirSegmentInfo.coPirSegmentInfos.Count > 0 ?
              lvalYEje + vivvalAltoNivel : vioRect.Bottom;

            // When the apex lies on this band's top edge, both top corners collapse onto it and
            // the segment is drawn as a triangle.
            bool lblnFocoArriba = vioPtFoco.Y == lvalYEje;

            //Si el foco = lvalYEje entonces usamos una topologia triangular
            if (lblnFocoArriba)
              lioP1 = new Point(vioPtFoco.X, lvalYEje);
            else
              lioP1 = new Point(vioPtFoco.X + ((lvalYEje - vioPtFoco.Y) * Math.Tan(lvalFiInicial))
              , lvalYEje);

            if (lblnFocoArriba)
              lioP2 = new Point(vioPtFoco.X, lvalYEje);
            else
              lioP2 = new Point(vioPtFoco.X + ((lvalYEje - vioPtFoco.Y) * Math.Tan(lvalFiInicial + lvalAlturaNivelActual))
                , lvalYEje);

            // The bottom corners lie on the same lines from the apex as the top ones, so
            // neighboring segments share their edges.
            lioP3 = new Point(vioPtFoco.X + ((lvalYInferior - vioPtFoco.Y) * Math.Tan(lvalFiInicial + lvalAlturaNivelActual))
              , lvalYInferior);
            lioP4 = new Point(vioPtFoco.X + ((lvalYInferior - vioPtFoco.Y) * Math.Tan(lvalFiInicial))
              , lvalYInferior);

            Color lclrInterior;
            // Coloring by value takes precedence over the per-id dictionary, and a segment missing
            // from the dictionary gets the style brush.
            if (ivblnColorPorValor)
            {
              lioBrsInterior = ioBrushDeColor(loPirSegmentInfo.ivvalPesoRelativo, this.ivvalMaxRojo, this.ivvalMaxAmarillo);
            }
            else
            {
              if (lblnPintarInterior)
              {
                //Verificamos si ya el pir viene con id particular
                if (mcvnumSGaClrInteriorSegmento.TryGetValue(loPirSegmentInfo.ivnumId, out lclrInterior))
                {
                  lioBrsInterior = CyladorChartUtils.ioBrushDeClr(lclrInterior);
                }
                else
                {
                  lclrInterior = mioPirStyle.ioClrInteriorSegmento;
                  lioBrsInterior = mioPirStyle.ioBrushInteriorSegmento;
                }
              }
            }


            // A per-id border color gets a pen with the style's border width; a segment missing
            // from the dictionary gets the style pen.
            if (lblnPintarBordes)
            {
              Color lioClrBorde;
              if (mcvnumSGaClrBordeSegmento.TryGetValue(loPirSegmentInfo.ivnumId, out lioClrBorde))
              {
                lioPenBorde = CyladorChartUtils.ioPenDeColorYGrosor(lioClrBorde, mioPirStyle.ivvalAnchoBordeSegmento);
              }
              else
              {
                lioPenBorde = mioPirStyle.ioPenBordeSegmento;
              }
            }

            Point[] liaPts = new Point[] { lioP1, lioP2, lioP3, lioP4 };
            DrPolygon lioDrPolygon = new DrPolygon(liaPts, lioPenBorde, lioBrsInterior);

            // The tag lets GetPirSegmentInfoDePt map a hit on this polygon back to its segment.
            lioDrPolygon.ioTag = loPirSegmentInfo;


            vcoDrShapes.Add(lioDrPolygon);

            //
            //  Subsegmentacion
            //
            if (loPirSegmentInfo.coPirSegmentInfos.Count > 0)
            {
              // The child level's rectangle starts one band lower and keeps the bottom edge, so
              // its top becomes the children's band top.
              Rect lioRect1 = new Rect(vioRect.X, vioRect.Y + vivvalAltoNivel,
                vioRect.Width, vioRect.Height - vivvalAltoNivel);

              GraficarPirPiramide(vcoDrShapes, loPirSegmentInfo.coPirSegmentInfos, vioPtFoco,
                lvalFiInicial, lvalFiInicial, lvalFiInicial + lvalAlturaNivelActual,
                vivvalAltoNivel, vivnumProfundidadActual + 1, lioRect1);
            }

            lvalFiInicial += lvalAlturaNivelActual;
          }
          break;

        case ePirTipo.Torta:
          // Pie segments get angular widths proportional to their weight within the level's range.
          // A level whose weights sum to zero draws nothing, and neither do its children.
          Double lvalPesosTotal = 0;
          foreach (PirSegmentInfo loPirSegmentInfo in lcoPSIValidos)
          {
            lvalPesosTotal += loPirSegmentInfo.ivvalPesoRelativo;
          }
          lvalFiFinal = vivvalFiFinal - vivvalFiInicial;
          lvalFiInicial = vivvalFiInicial;

          if (lvalPesosTotal == 0) return;

          foreach (PirSegmentInfo loPirSegmentInfo in lcoPSIValidos)
          {
            // For weights 1 and 3 over a full turn, the widths are π/2 and 3π/2.
            lvalAlturaNivelActual = lvalFiFinal * loPirSegmentInfo.ivvalPesoRelativo / lvalPesosTotal;

            Color lclrInterior;
            if (ivblnColorPorValor)
            {
              lioBrsInterior = ioBrushDeColor(loPirSegmentInfo.ivvalPesoRelativo, this.ivvalMaxRojo, this.ivvalMaxAmarillo);
            }
            else
            {
              if (lblnPintarInterior)
              {
                //Verificamos si ya el pir viene con id particular
                if (mcvnumSGaClrInteriorSegmento.TryGetValue(loPirSegmentInfo.ivnumId, out lclrInterior))
                {
                  lioBrsInterior = CyladorChartUtils.ioBrushDeClr(lclrInterior);
                }
                else
                {
                  lclrInterior = mioPirStyle.ioClrInteriorSegmento;
                  lioBrsInterior = mioPirStyle.ioBrushInteriorSegmento;
                }
              }
            }

            if (lblnPintarBordes)
            {
              Color lioClrBorde;
              if (mcvnumSGaClrBordeSegmento.TryGetValue(loPirSegmentInfo.ivnumId, out lioClrBorde))
              {
                lioPenBorde = CyladorChartUtils.ioPenDeColorYGrosor(lioClrBorde, mioPirStyle.ivvalAnchoBordeSegmento);
              }
              else
              {
                lioPenBorde = mioPirStyle.ioPenBordeSegmento;
              }
            }

            // Each arc spans its angular width between the ring's inner and outer radii; the
            // children then fill the next ring over the same angles.
            DrArc lioDrArc = new DrArc(vioPtFoco, lvalFiInicial, lvalFiInicial + lvalAlturaNivelActual,
              lvalYEje, lvalYEje + vivvalAltoNivel, lioPenBorde, lioBrsInterior);
            lioDrArc.ioTag = loPirSegmentInfo;

            vcoDrShapes.Add(lioDrArc);

            if (loPirSegmentInfo.coPirSegmentInfos.Count > 0)
            {
              Rect lioRect1 = new Rect(vioRect.X, vioRect.Y + vivvalAltoNivel,
                vioRect.Width, vioRect.Height - vivvalAltoNivel);

              GraficarPirPiramide(vcoDrShapes, loPirSegmentInfo.coPirSegmentInfos, vioPtFoco,
                lvalFiInicial, lvalFiInicial, lvalFiInicial + lvalAlturaNivelActual,
                vivvalAltoNivel, vivnumProfundidadActual + 1, lioRect1);
            }


            lvalFiInicial += lvalAlturaNivelActual;
          }
          break;
        case ePirTipo.Radar:
          // Radar: a weight of 100 reaches the full radius passed in as vivvalAltoNivel, and at
          // deeper levels the focus is the parent's data circle.
          double lvalPesoMaximo = 100;

          double lvalDesvioAngular = ivvalSectorCircular(vivnumProfundidadActual, lcoPSIValidos.Count, vivvalFiInicial, vivvalFiFinal);

          //
          //  Líneas parciales
          //
          DrLine lioDrLine = null;
          // At the top level, a vertical axis from the center up to the full radius carries the
          // scale labels.
          double lvalFiActual = -Math.PI / 2;
          Point lprTrayectoPadre_Inicio = new Point(vioPtFoco.X + vivvalAltoNivel * Math.Cos(lvalFiActual), vioPtFoco.Y + vivvalAltoNivel * Math.Sin(lvalFiActual));
          if (vivnumProfundidadActual == 1)
          {
            lioDrLine = new DrLine(vioPtFoco, lprTrayectoPadre_Inicio, mioPirStyle.ioPenBordeSegmento);

            vcoDrShapes.Add(lioDrLine);
          }

          // Four rings at 25%, 50%, 75% and 100% of the radius, labeled 25, 50, 75 and 100 just
          // right of the vertical axis; the rings use the axis pen, so label placement ignores
          // them.
          for (double lvalR = .25; lvalR <= 1; lvalR += .25)
          {
            if (vivnumProfundidadActual == 1)
            {
              DrEllipse lprEllipse = new DrEllipse(vioPtFoco, vivvalAltoNivel * lvalR, vivvalAltoNivel * lvalR, mioPirStyle.ioPenEjeRadar, null);
              vcoDrShapes.Add(lprEllipse);

              Point lioPointText = new Point(vioPtFoco.X + vivvalAltoNivel * lvalR * Math.Cos(lvalFiActual) + 5
                , vioPtFoco.Y + vivvalAltoNivel * lvalR * Math.Sin(lvalFiActual));
              String lstrText = (100 * lvalR).ToString();

              DrText lioDrText = new DrText(lstrText, lioPointText
                , mioPirStyle.ioTypeFace, mioPirStyle.ivvalFontSizeLabel, mioPirStyle.ioBrushFont, TextAlignment.Left);

              vcoDrShapes.Add(lioDrText);
            }
          }

          //
          //  FIN de Líneas parciales
          //

          lvalFiActual = vivvalFiInicial;
          // For each segment, an axis line runs along its angle to the full radius, and a value
          // line in the border pen runs from the same start to the point the weight reaches.
          foreach (PirSegmentInfo lpath in lcoPSIValidos)
          {
            //
            //  Líneas de trayectoria
            //
            Point lprTrayectoPadre_Final = vioPtFoco;
            double lvalAltoDeNivel = vivvalAltoNivel;
            // The value point lies at weight over 100 of the radius; weight 50 with a radius of
            // 120 gives 60 pixels.
            double lvalAltoNivelCalculado = vivvalAltoNivel * lpath.ivvalPesoRelativo / lvalPesoMaximo;
            // Below the top level, both lines start on the edge of the parent's circle along this
            // segment's angle, and both ends move outward by the parent radius.
            if (vivnumProfundidadActual > 1)
            {
              double lvalRadioCirc;
              if (mcvnumSGaRadarDataCircleRadious != null)
              {
                if (!mcvnumSGaRadarDataCircleRadious.TryGetValue(lpath.ioPirSegmentInfoPadre.ivnumId, out lvalRadioCirc))
                {
                  lvalRadioCirc = mioPirPref.ivvalPirRadarDataCircleRadious;
                }
              }
              else
              {
                lvalRadioCirc = mioPirPref.ivvalPirRadarDataCircleRadious / (vivnumProfundidadActual - 1);
              }
              lvalAltoNivelCalculado += lvalRadioCirc;
              lprTrayectoPadre_Final.X = lprTrayectoPadre_Final.X + lvalRadioCirc * Math.Cos(lvalFiActual);
              lprTrayectoPadre_Final.Y = lprTrayectoPadre_Final.Y + lvalRadioCirc * Math.Sin(lvalFiActual);

              lvalAltoDeNivel = lvalAltoDeNivel + mioPirPref.ivvalPirRadarDataCircleRadious / (vivnumProfundidadActual - 1);
            }
            Point lprTrayectoPropio_Final = new Point(vioPtFoco.X + lvalAltoDeNivel * Math.Cos(lvalFiActual), vioPtFoco.Y + lvalAltoDeNivel * Math.Sin(lvalFiActual));

            lioDrLine = new DrLine(lprTrayectoPadre_Final, lprTrayectoPropio_Final, mioPirStyle.ioPenEjeRadar);


            vcoDrShapes.Add(lioDrLine);

            //
            //FIN de Líneas de trayectoria
            //

            if (lblnPintarBordes)
            {
              Color lioClrBorde;
              if (mcvnumSGaClrBordeSegmento.TryGetValue(lpath.ivnumId, out lioClrBorde))
              {
                lioPenBorde = CyladorChartUtils.ioPenDeColorYGrosor(lioClrBorde, mioPirStyle.ivvalAnchoBordeSegmento);
              }
              else
              {
                lioPenBorde = mioPirStyle.ioPenBordeSegmento;
              }
            }

            Point lioPoint = new Point(vioPtFoco.X + lvalAltoNivelCalculado * Math.Cos(lvalFiActual)
              , vioPtFoco.Y + lvalAltoNivelCalculado * Math.Sin(lvalFiActual));

            //Línea del valor
            lioDrLine = new DrLine(lprTrayectoPadre_Final, lioPoint, lioPenBorde);
            vcoDrShapes.Add(lioDrLine);

            lvalFiActual += lvalDesvioAngular;
          }

          lvalFiActual = vivvalFiInicial;
          // The data circles are drawn in a separate loop after all lines, so they come later in
          // the list and paint over the lines.
          foreach (PirSegmentInfo lpath in lcoPSIValidos)
          {
            Color lclrInterior = mioPirStyle.ioClrInteriorSegmento;
            if (ivblnColorPorValor)
            {
              lioBrsInterior = ioBrushDeColor(lpath.ivvalPesoRelativo, this.ivvalMaxRojo, this.ivvalMaxAmarillo);
              lclrInterior = ioClrDeValor(lpath.ivvalPesoRelativo, this.ivvalMaxRojo, this.ivvalMaxAmarillo);
            }
            else
            {
              if (lblnPintarInterior)
              {
                //Verificamos si ya el pir viene con id particular
                if (mcvnumSGaClrInteriorSegmento.TryGetValue(lpath.ivnumId, out lclrInterior))
                {
                  lioBrsInterior = CyladorChartUtils.ioBrushDeClr(lclrInterior);
                }
                else
                {
                  lclrInterior = mioPirStyle.ioClrInteriorSegmento;
                  lioBrsInterior = mioPirStyle.ioBrushInteriorSegmento;
                }
              }
            }

            if (lblnPintarBordes)
            {
              Color lioClrBorde;
              if (mcvnumSGaClrBordeSegmento.TryGetValue(lpath.ivnumId, out lioClrBorde))
              {
                lioPenBorde = CyladorChartUtils.ioPenDeColorYGrosor(lioClrBorde, mioPirStyle.ivvalAnchoBordeSegmento);
              }
              else
              {
                lioPenBorde = mioPirStyle.ioPenBordeSegmento;
              }
            }

            // Circle radius: the per-id value, or the undivided preference radius for a missing
            // id, or without a dictionary the preference radius divided by the depth.
            double lrdRelleno;

            if (mcvnumSGaRadarDataCircleRadious != null)
            {
              if (!mcvnumSGaRadarDataCircleRadious.TryGetValue(lpath.ivnumId, out lrdRelleno))
              {
                lrdRelleno = mioPirPref.ivvalPirRadarDataCircleRadious;
              }
            }
            else
            {
              lrdRelleno = mioPirPref.ivvalPirRadarDataCircleRadious / vivnumProfundidadActual;
            }

            // Distance from the focus to this circle's center: the weight's share of the radius,
            // plus at deeper levels this circle's radius and the parent's.
            double lvalAnguloRelleno = vivvalAltoNivel * lpath.ivvalPesoRelativo / lvalPesoMaximo;
            if (vivnumProfundidadActual > 1)
            {
              double lvalRadioCirc;
              if (mcvnumSGaRadarDataCircleRadious != null)
              {
                if (!mcvnumSGaRadarDataCircleRadious.TryGetValue(lpath.ivnumId, out lvalRadioCirc))
                {
                  lvalRadioCirc = mioPirPref.ivvalPirRadarDataCircleRadious;
                }
              }
              else
              {
                lvalRadioCirc = mioPirPref.ivvalPirRadarDataCircleRadious / vivnumProfundidadActual;
              }

              double lvalRadioCircAnterior;
              if (mcvnumSGaRadarDataCircleRadious != null)
              {
                if (!mcvnumSGaRadarDataCircleRadious.TryGetValue(lpath.ioPirSegmentInfoPadre.ivnumId, out lvalRadioCircAnterior))
                {
                  lvalRadioCircAnterior = mioPirPref.ivvalPirRadarDataCircleRadious;
                }
              }
              else
              {
                lvalRadioCircAnterior = mioPirPref.ivvalPirRadarDataCircleRadious / (vivnumProfundidadActual - 1);
              }

              lvalAnguloRelleno += lvalRadioCirc + lvalRadioCircAnterior;
            }

            Point lioRadioPuntoREllipse = new Point(vioPtFoco.X + lvalAnguloRelleno * Math.Cos(lvalFiActual), vioPtFoco.Y + lvalAnguloRelleno * Math.Sin(lvalFiActual));

            DrEllipse lioDrShape = new DrEllipse(
              lioRadioPuntoREllipse
              ,
              lrdRelleno, lrdRelleno, lioPenBorde, lioBrsInterior);
            // The tag makes the circle both a hit-test target and a candidate for the label
            // placement in CrearShape.
            lioDrShape.ioTag = lpath;

            vcoDrShapes.Add(lioDrShape);

            // Value text goes only on top-level circles.
            if (mioPirPref.ivblnMostrarValor)
            {
              // A weight equal to double.MinValue, or NaN, gets no value text.
              if (lpath.ivvalPesoRelativo > double.MinValue)
              {
                if (vivnumProfundidadActual == 1)
                {

                  Brush lioDrBrush = mioPirStyle.ioBrushFont;
                  // On colored fills the text takes black or white contrasting with the fill;
                  // otherwise it keeps the style font brush.
                  if (ivblnColorPorValor || lblnPintarInterior)
                    lioDrBrush = CyladorChartUtils.ioBrushDeClr(ColorAux.ioClrBWContrastandoCon(lclrInterior));

                  // At depth 1 this shift equals the label size, and the text is raised by half of
                  // it from the circle's center.
                  double lrdMoverTxtCentro = (mioPirStyle.ivvalFontSizeLabel / vivnumProfundidadActual);

                  lioRadioPuntoREllipse = new Point(lioRadioPuntoREllipse.X, lioRadioPuntoREllipse.Y - lrdMoverTxtCentro / 2);



                  DrText lioDrText = new DrText(lpath.ivvalPesoRelativo.ToString("0")
                      , lioRadioPuntoREllipse
                      , mioPirStyle.ioTypeFace, mioPirStyle.ivvalFontSizeLabel, lioDrBrush, TextAlignment.Center);

                  vcoDrShapes.Add(lioDrText);
                }
              }
            }

            lvalFiActual += lvalDesvioAngular;
          }

          //
          //  Subsegmentacion
          //
          lvalFiActual = vivvalFiInicial;
          // Child levels are drawn last, centered on their parent's circle and fanned around the
          // parent's angle, using the same spread as CalcularFactorRadioRadar so the fit computed
          // there matches the drawing.
          foreach (PirSegmentInfo lpath in lcoPSIValidos)
          {
            if (lpath.coPirSegmentInfos.Count > 0)
            {
              double lvalAnguloRelleno = vivvalAltoNivel * lpath.ivvalPesoRelativo / lvalPesoMaximo;
              if (vivnumProfundidadActual > 1)
              {
                double lvalRadioCirc;
                if (mcvnumSGaRadarDataCircleRadious != null)
                {
                  if (!mcvnumSGaRadarDataCircleRadious.TryGetValue(lpath.ivnumId, out lvalRadioCirc))
                  {
                    lvalRadioCirc = mioPirPref.ivvalPirRadarDataCircleRadious;
                  }
                }
                else
                {
                  lvalRadioCirc = mioPirPref.ivvalPirRadarDataCircleRadious / vivnumProfundidadActual;
                }

                double lvalRadioCircAnterior;
                if (mcvnumSGaRadarDataCircleRadious != null)
                {
                  if (!mcvnumSGaRadarDataCircleRadious.TryGetValue(lpath.ioPirSegmentInfoPadre.ivnumId, out lvalRadioCircAnterior))
                  {
                    lvalRadioCircAnterior = mioPirPref.ivvalPirRadarDataCircleRadious;
                  }
                }
                else
                {
                  lvalRadioCircAnterior = mioPirPref.ivvalPirRadarDataCircleRadious / (vivnumProfundidadActual - 1);
                }

                lvalAnguloRelleno += lvalRadioCirc + lvalRadioCircAnterior;
              }

              Point lioRadioPuntoREllipse = new Point(vioPtFoco.X + lvalAnguloRelleno * Math.Cos(lvalFiActual), vioPtFoco.Y + lvalAnguloRelleno * Math.Sin(lvalFiActual));

              Rect lioRect1 = new Rect(vioRect.X, vioRect.Y + vivvalAltoNivel,
                vioRect.Width, vioRect.Height - vivvalAltoNivel);


              double lvalD = 0.25 + (0.0625) * (lpath.coPirSegmentInfos.Count - 2);
              double lvalFiIni = lvalFiActual + Math.PI * lvalD;
              double lvalFiFin = lvalFiActual - Math.PI * lvalD;

              GraficarPirPiramide(vcoDrShapes, lpath.coPirSegmentInfos, lioRadioPuntoREllipse, 
                lvalFiActual, lvalFiIni, lvalFiFin, vivvalAltoNivel, 
                vivnumProfundidadActual + 1, lioRect1);
            }

            lvalFiActual += lvalDesvioAngular;
          }
          break;
        default:
          break;
      }


    }

    private void CalcularTxtRadar(Point vioPtFoco, Double vivvalFiInicial, double vivvalFiFinal, List<PirSegmentInfo> vcoPirSegmentInfos,
      Double vivvalAltoNivel, Dictionary<int, string> vcvstrEnCajaDeId, Dictionary<int, double> vcvvalRadioTexto,
      out Double rivvalMaxRadioParaTextos)
    {


      rivvalMaxRadioParaTextos = 0;
      double lvalAncho;
      if (vcoPirSegmentInfos.Count == 2)
      {
        //Práctica para hacerlo mas lindo
        lvalAncho = (vivvalFiFinal - vivvalFiInicial) / 3;

      }
      else
      {
        lvalAncho = (vivvalFiFinal - vivvalFiInicial) / (vcoPirSegmentInfos.Count);
      }

      double lvalFiActual = vivvalFiInicial;

      foreach (PirSegmentInfo lpath in vcoPirSegmentInfos)
      {
        if (!string.IsNullOrEmpty(lpath.ivstr))
        {
          String lstraux = DrText.ivstrWrapped(lpath.ivstr, this.mioPirStyle.ioTypeFace,
            mioPirStyle.ivvalFontSizeLabel, 1);

          Rect lioRect = DrText.ioRectTexto(lstraux, TextAlignment.Center, this.mioPirStyle.ioTypeFace,
            mioPirStyle.ivvalFontSizeLabel);
          double lvalLargo = lioRect.Height;
          double lvalAlto = lioRect.Width;
          double lvalDist = Math.Abs(lvalLargo * Math.Sin(lvalFiActual)) + Math.Abs(lvalAlto * Math.Cos(lvalFiActual));

          lvalDist += (mioPirPref.ivvalPirRadarDataCircleRadious / 2);

          if (lvalDist > rivvalMaxRadioParaTextos) rivvalMaxRadioParaTextos = lvalDist;

          vcvstrEnCajaDeId.Add(lpath.ivnumId, lstraux);
          vcvvalRadioTexto.Add(lpath.ivnumId, lvalDist / 2);
        }

        lvalFiActual += lvalAncho;
      }
    }

    /// <summary>
    /// First text pass for pyramid and pie. It walks the whole tree, not only the visible segments,
    /// and records in the dictionary the smallest font that any label of each level needs. Radar
    /// mode records nothing.
    /// </summary>
    private void CalcularTxtPiramide(int vivnumNivel,
      Dictionary<int, Double> vcvvalFontSizeDeNivel,
      ReadOnlyCollection<PirSegmentInfo> vcoPirSegmentInfos,
      Point vioPtFoco, Double vivvalFiInicial, Double vivvalFiFinal, Double vivvalAltoNivel,
      Rect vioRect)
    {
      if (vcoPirSegmentInfos.Count == 0) return;
      double lvalYEje = vioRect.Top;

      double lvalFiInicial = 0;
      double lvalAlturaNivelActual;
      double lvalAnchoSegmento;
      Double lvalPesosTotal;
      Double lvalFiFinal;

      switch (mioPirPref.iePirTipo)
      {
        case ePirTipo.Piramide:
          lvalFiFinal = vivvalFiFinal - vivvalFiInicial;
          lvalFiInicial = vivvalFiInicial;

          // The text bands use the same even angular split as the pyramid drawing.
          lvalAnchoSegmento = lvalFiFinal / vcoPirSegmentInfos.Count;
          foreach (PirSegmentInfo loPirSegmentInfo in vcoPirSegmentInfos)
          {
            // As in the drawing, a leaf's band reaches the bottom of the rectangle, which gives it
            // more room for text.
            lvalAlturaNivelActual = loPirSegmentInfo.coPirSegmentInfos.Count > 0
              ? lvalYEje + vivvalAltoNivel : vioRect.Bottom;

            if (!String.IsNullOrEmpty(loPirSegmentInfo.ivstr))
            {
              // Carriage returns become spaces and line feeds are dropped, written back into the
              // segment itself; text without a carriage return keeps its line feeds.
              if (loPirSegmentInfo.ivstr.Contains("\r"))
              {
                loPirSegmentInfo.ivstr = loPirSegmentInfo.ivstr.Replace("\r", " ").Replace("\n", "");
              }
              // Two passes shorten runs of spaces: four spaces become two and then one, and eight
              // become four and then two.
              string lstr = loPirSegmentInfo.ivstr.Replace("  ", " ").Replace("  ", " ");


              bool lblnListo = true;
              double lvalFontsize = 14;



              CalcularTxtSizePir(lstr, mioPirStyle.ivvalFontSizeLabel, mioPirStyle.ioTypeFace, lvalFiInicial, lvalFiInicial + lvalAnchoSegmento, lvalYEje, lvalAlturaNivelActual,
                vioPtFoco, out lvalFontsize, out lstr);



              // A label that fits at no size is left out of the level's minimum, and its segment
              // keeps its earlier text.
              if (String.IsNullOrEmpty(lstr)) lblnListo = false;

              if (lblnListo)
              {
                // The fitted, possibly wrapped, text replaces the segment's own label, so the
                // second pass and every later render start from the wrapped text.
                loPirSegmentInfo.ivstr = lstr;


                //Para cada nivel guardo la menor de las posibles
                Double prdFontWidthAnterior = 0;
                // Each level keeps the smallest size any of its labels needed: sizes 12, then 9,
                // then 11 on level 1 leave 9.
                if (!vcvvalFontSizeDeNivel.TryGetValue(vivnumNivel, out prdFontWidthAnterior))
                {
                  vcvvalFontSizeDeNivel.Add(vivnumNivel, lvalFontsize);
                }
                else
                {
                  if (lvalFontsize < prdFontWidthAnterior)
                  {
                    vcvvalFontSizeDeNivel[vivnumNivel] = lvalFontsize;
                  }
                }
              }
            }


            // Children are fitted one level deeper, inside the parent's angular share and one band
            // lower.
            if (loPirSegmentInfo.coPirSegmentInfos.Count > 0)
            {
              Rect lioRect1 = new Rect(vioRect.X, vioRect.Y + vivvalAltoNivel,
                vioRect.Width, vioRect.Height - vivvalAltoNivel);
              CalcularTxtPiramide(
                vivnumNivel + 1,
                vcvvalFontSizeDeNivel,
                loPirSegmentInfo.coPirSegmentInfos,
                vioPtFoco,
                lvalFiInicial,
                lvalFiInicial + lvalAnchoSegmento,
                vivvalAltoNivel,
                lioRect1
                );
            }

            lvalFiInicial += lvalAnchoSegmento;
          }
          break;
        case ePirTipo.Torta:
          lvalPesosTotal = 0;
          foreach (PirSegmentInfo lpath in vcoPirSegmentInfos)
          {
            lvalPesosTotal += lpath.ivvalPesoRelativo;
          }
          lvalFiFinal = vivvalFiFinal - vivvalFiInicial;
          lvalFiInicial = vivvalFiInicial;

          // A pie level with zero total weight records nothing for itself or its children,
          // matching the drawing.
          if (lvalPesosTotal == 0) return;

          foreach (PirSegmentInfo lpath in vcoPirSegmentInfos)
          {
            lvalAnchoSegmento = lvalFiFinal * lpath.ivvalPesoRelativo / lvalPesosTotal;

            if (!String.IsNullOrEmpty(lpath.ivstr))
            {
              // Pie labels are not fitted; each one records the style label size for its level.
              double lvalFontsize = mioPirStyle.ivvalFontSizeLabel;

              Double prdFontWidthAnterior = 0;
              if (!vcvvalFontSizeDeNivel.TryGetValue(vivnumNivel, out prdFontWidthAnterior))
              {
                vcvvalFontSizeDeNivel.Add(vivnumNivel, lvalFontsize);
              }
              else
              {
                if (lvalFontsize < prdFontWidthAnterior)
                {
                  vcvvalFontSizeDeNivel[vivnumNivel] = lvalFontsize;
                }
              }
            }

            if (lpath.coPirSegmentInfos.Count > 0)
            {
              Rect lioRect1 = new Rect(vioRect.X, vioRect.Y + vivvalAltoNivel,
                vioRect.Width, vioRect.Height - vivvalAltoNivel);
              CalcularTxtPiramide(vivnumNivel + 1, vcvvalFontSizeDeNivel, lpath.coPirSegmentInfos, vioPtFoco,
                lvalFiInicial, lvalFiInicial + lvalAnchoSegmento, vivvalAltoNivel, lioRect1);
            }

            lvalFiInicial += lvalAnchoSegmento;
          }
          break;
        case ePirTipo.Radar:
          break;
      }
    }

    /// <summary>
    /// Second text pass. It draws pyramid labels along each segment's mid line at the size recorded
    /// for their level, and pie labels at the style size in the middle of their ring. Value text is
    /// added when enabled, and the pass recurses with the same angle and band bookkeeping as the
    /// drawing.
    /// </summary>
    private void GraficarTxtPiramide(List<CyladorShape> vcoDrShapes,
      int vivnumNivel,
      Dictionary<int, Double> vcvvalFontSizeDeNivel,
      ReadOnlyCollection<PirSegmentInfo> vcoPirSegmentInfos,
      Point vioPtFoco, Double vivvalFiInicial, Double vivvalFiFinal, Double vivvalAltoNivel,
      Rect vioRect)
    {
      if (vcoPirSegmentInfos.Count == 0) return;

      double lvalYEje = vioRect.Top;
      double lvalFiInicial;
      double lvalFiFinal;
      double lvalAlturaNivelActual;
      double lvalAnchoSegmento;

      bool lblnPintarInterior = (mcvnumSGaClrInteriorSegmento != null);

      switch (mioPirPref.iePirTipo)
      {
        case ePirTipo.Piramide:
          lvalFiFinal = vivvalFiFinal - vivvalFiInicial;
          lvalFiInicial = vivvalFiInicial;

          lvalAnchoSegmento = lvalFiFinal / vcoPirSegmentInfos.Count;
          foreach (PirSegmentInfo loPirSegmentInfo in vcoPirSegmentInfos)
          {
            lvalAlturaNivelActual = loPirSegmentInfo.coPirSegmentInfos.Count > 0
              ? lvalYEje + vivvalAltoNivel : vioRect.Bottom;

            // The text color follows the same precedence as the fill (value coloring, then per-id
            // color, then style color), so the contrasting text color matches the segment's fill.
            Color lclrInterior = mioPirStyle.ioClrInteriorSegmento;

            if (ivblnColorPorValor)
            {
              lclrInterior = ioClrDeValor(loPirSegmentInfo.ivvalPesoRelativo, this.ivvalMaxRojo, this.ivvalMaxAmarillo);
            }
            else
            {
              if (lblnPintarInterior)
              {
                //Verificamos si ya el pir viene con id particular
                if (!mcvnumSGaClrInteriorSegmento.TryGetValue(loPirSegmentInfo.ivnumId, out lclrInterior))
                {
                  lclrInterior = mioPirStyle.ioClrInteriorSegmento;
                }
              }
            }

            // Mid angle of the segment; the label and its rotation follow it.
            double lvalAngulo = (lvalFiInicial + lvalFiInicial + lvalAnchoSegmento) / 2;

            string lstrArcPath = loPirSegmentInfo.ivstr;
            if (!String.IsNullOrEmpty(lstrArcPath))
            {
              bool lblnDibujar = true;
              Double lnpSize;
              // A level with no recorded size reads 0 and, like any size up to 1, draws no labels.
              if (!vcvvalFontSizeDeNivel.TryGetValue(vivnumNivel, out lnpSize))
              {
                lblnDibujar = false;
              }
              if (lnpSize <= 1)
              {
                lblnDibujar = false;
              }

              if (lblnDibujar)
              {
                // The label's center lies on the mid line at half the band's height.
                double lvalAltoReal = lvalAlturaNivelActual - lvalYEje;
                Rect lioRText = DrText.ioRectTexto(lstrArcPath, TextAlignment.Center, mioPirStyle.ioTypeFace, lnpSize);
                Point lioPointLabel = new Point((lvalYEje + lvalAltoReal / 2 - vioPtFoco.Y) * Math.Tan(lvalAngulo) + vioPtFoco.X,
                  lvalYEje + lvalAltoReal / 2);

                Brush lioDrBrush = mioPirStyle.ioBrushFont;
                if (ivblnColorPorValor || lblnPintarInterior)
                  lioDrBrush = CyladorChartUtils.ioBrushDeClr(ColorAux.ioClrBWContrastandoCon(lclrInterior));

                DrText lioDrText;
                // Nearly vertical segments get upright text; below the top level it is raised by
                // half the text height.
                if (Math.Abs(lvalAngulo) < 0.0001)
                {
                  if (vivnumNivel > 0)
                  {
                    lioPointLabel.Offset(0, -lioRText.Height / 2);
                  }
                  lioDrText = new DrText(lstrArcPath, lioPointLabel, mioPirStyle.ioTypeFace, lnpSize, lioDrBrush, TextAlignment.Center);
                }
                else
                {
                  //El texto se rota según el ángulo medio del segmento
                  if (lvalAngulo < 0)
                  {
                    // The text is rotated so it runs along the mid line, and the anchor moves half
                    // a text height across that line. For a negative angle, π is added first so
                    // both halves rotate into the same range: −0.3 and +0.3 radians give about
                    // 72.8° and −72.8°.
                    lioPointLabel.X = lioPointLabel.X - lioRText.Height / 2 * Math.Cos(lvalAngulo);
                    lioPointLabel.Y = lioPointLabel.Y + lioRText.Height / 2 * Math.Sin(lvalAngulo);
                    lvalAngulo += Math.PI;
                  }
                  else
                  {
                    lioPointLabel.X = lioPointLabel.X + lioRText.Height / 2 * Math.Cos(lvalAngulo);
                    lioPointLabel.Y = lioPointLabel.Y - lioRText.Height / 2 * Math.Sin(lvalAngulo);
                  }
                  lioDrText = new DrText(lstrArcPath, lioPointLabel, mioPirStyle.ioTypeFace, lnpSize, lioDrBrush,
                    TextAlignment.Center, 180 * (lvalAngulo - (Math.PI / 2)) / Math.PI);
                }
                // Labels carry their segment as tag, though the hit test only looks at ellipses,
                // polygons and arcs.
                lioDrText.ioTag = loPirSegmentInfo;

                vcoDrShapes.Add(lioDrText);
              }
            }

            //
            //  Agregar Datos Resumidos
            //
            if (mioPirPref.ivblnMostrarValor && loPirSegmentInfo.ivvalPesoRelativo > double.MinValue)
            {
              // The value text sits one label height plus 5 pixels above the band's bottom.
              Brush lioDrBrush = mioPirStyle.ioBrushFont;
              if (ivblnColorPorValor || lblnPintarInterior)
                lioDrBrush = CyladorChartUtils.ioBrushDeClr(ColorAux.ioClrBWContrastandoCon(lclrInterior));

              double lnpSize = mioPirStyle.ivvalFontSizeLabel;

              Point lioPoint = new Point();

              lioPoint.Y = lvalAlturaNivelActual - lnpSize - 5;
              TextAlignment lieTextAlignment;
              // Only a mid angle of exactly 0 centers the value; otherwise it hugs the left edge
              // of segments that start at a negative angle and the right edge of the others, moved
              // inward along that edge.
              if (lvalAngulo == 0)
              {

                lieTextAlignment = TextAlignment.Center;

                lioPoint.X = (lvalYEje + vivvalAltoNivel - lnpSize - 5 - vioPtFoco.Y) * Math.Tan(lvalAngulo)
                  + vioPtFoco.X;
              }
              else
              {
                if (lvalFiInicial < 0)
                {
                  lieTextAlignment = TextAlignment.Left;

                  lioPoint.X = (lvalAlturaNivelActual - vioPtFoco.Y) * Math.Tan(lvalFiInicial)
                    + vioPtFoco.X;
                  lioPoint.X = lioPoint.X - (lnpSize + 5) * Math.Tan(lvalFiInicial);
                }
                else
                {
                  lieTextAlignment = TextAlignment.Right;


                  lioPoint.X = (lvalAlturaNivelActual - vioPtFoco.Y) * Math.Tan(lvalFiInicial + lvalAnchoSegmento)
                    + vioPtFoco.X;
                  lioPoint.X = lioPoint.X - (lnpSize + 5) * Math.Tan(lvalFiInicial + lvalAnchoSegmento);
                }
              }

              DrText lioDrText = new DrText(loPirSegmentInfo.ivvalPesoRelativo.ToString("0"), lioPoint
                , mioPirStyle.ioTypeFace, mioPirStyle.ivvalFontSizeLabel, lioDrBrush, lieTextAlignment);

              vcoDrShapes.Add(lioDrText);
              //
              //  Fin de Agregar Datos Resumidos
              //
            }

            if (loPirSegmentInfo.coPirSegmentInfos.Count > 0)
            {
              Rect lioRect1 = new Rect(vioRect.X, vioRect.Y + vivvalAltoNivel,
                vioRect.Width, vioRect.Height - vivvalAltoNivel);
              GraficarTxtPiramide(vcoDrShapes, vivnumNivel + 1, vcvvalFontSizeDeNivel, loPirSegmentInfo.coPirSegmentInfos,
                vioPtFoco, lvalFiInicial, lvalFiInicial + lvalAnchoSegmento, vivvalAltoNivel, lioRect1);
            }

            lvalFiInicial += lvalAnchoSegmento;
          }
          break;
        case ePirTipo.Torta:
          Double lvalPesosTotal = 0;
          foreach (PirSegmentInfo loPirSegmentInfo in vcoPirSegmentInfos)
          {
            lvalPesosTotal += loPirSegmentInfo.ivvalPesoRelativo;
          }
          lvalFiFinal = vivvalFiFinal - vivvalFiInicial;
          lvalFiInicial = vivvalFiInicial;

          // As in the drawing, a pie level with zero total weight gets no text, and neither do its
          // children.
          if (lvalPesosTotal == 0) return;

          foreach (PirSegmentInfo loPirSegmentInfo in vcoPirSegmentInfos)
          {
            lvalAnchoSegmento = lvalFiFinal * loPirSegmentInfo.ivvalPesoRelativo / lvalPesosTotal;

            Color lclrInterior = mioPirStyle.ioClrInteriorSegmento;
            if (ivblnColorPorValor)
            {
              lclrInterior = ioClrDeValor(loPirSegmentInfo.ivvalPesoRelativo, this.ivvalMaxRojo, this.ivvalMaxAmarillo);
            }
            else
            {
              if (lblnPintarInterior)
              {
                //Verificamos si ya el pir viene con id particular
                if (!mcvnumSGaClrInteriorSegmento.TryGetValue(loPirSegmentInfo.ivnumId, out lclrInterior))
                {
                  lclrInterior = mioPirStyle.ioClrInteriorSegmento;
                }
              }
            }

            //TRAZADO DE TEXTOS DE TORTAS
            if (!String.IsNullOrEmpty(loPirSegmentInfo.ivstr))
            {
              // Pie text sits at the mid angle, halfway across the ring, and is raised by one font
              // size. Angles are measured from straight up and turn clockwise on screen: for a
              // ring from 0 to 50 and angle π/2, the point lies 25 pixels right of the center.
              double lvalFiActual = (lvalFiInicial + lvalFiInicial + lvalAnchoSegmento) / 2;
              double lvalFontSize = mioPirStyle.ivvalFontSizeLabel;
              double lvalRadioPuntoDeReferencia = lvalYEje + vivvalAltoNivel / 2;
              Point lioRadioPuntoCentral = new Point(vioPtFoco.X + lvalRadioPuntoDeReferencia * Math.Sin(lvalFiActual),
                                                     vioPtFoco.Y - lvalRadioPuntoDeReferencia * Math.Cos(lvalFiActual) - lvalFontSize);

              Brush lioDrBrush = mioPirStyle.ioBrushFont;
              if (ivblnColorPorValor || lblnPintarInterior)
                lioDrBrush = CyladorChartUtils.ioBrushDeClr(ColorAux.ioClrBWContrastandoCon(lclrInterior));

              //Torta completa en el centro: el texto va en el foco
              if (lvalAnchoSegmento == 2 * Math.PI && lvalYEje == 0)
              {
                // A single segment filling the whole innermost ring puts its text on the center.
                lioRadioPuntoCentral = vioPtFoco;
              }

              vcoDrShapes.Add(new DrText(loPirSegmentInfo.ivstr, lioRadioPuntoCentral, mioPirStyle.ioTypeFace,
                lvalFontSize, lioDrBrush, TextAlignment.Center));
            }
            //FIN de TRAZADO DE TEXTOS de Torta

            if (loPirSegmentInfo.coPirSegmentInfos.Count > 0)
            {
              Rect lioRect1 = new Rect(vioRect.X, vioRect.Y + vivvalAltoNivel,
                vioRect.Width, vioRect.Height - vivvalAltoNivel);
              GraficarTxtPiramide(vcoDrShapes, vivnumNivel + 1, vcvvalFontSizeDeNivel, loPirSegmentInfo.coPirSegmentInfos,
                vioPtFoco, lvalFiInicial, lvalFiInicial + lvalAnchoSegmento, vivvalAltoNivel, lioRect1);
            }

            lvalFiInicial += lvalAnchoSegmento;
          }
          break;
        default:
          break;
      }
    }

    /// <summary>
    /// Compares against the rectangle of the last Arrange, which is empty before the first one.
    /// </summary>
    public Boolean RectPerteneciente(Rect vioRect)
    {
      return mioRectRender.IntersectsWith(vioRect);
    }

    public Boolean PointPerteneciente(Point vioPoint)
    {
      return mioRectRender.Contains(vioPoint);
    }

    /// <summary>
    /// Ignores the rectangle: it clears the selection and always reports false.
    /// </summary>
    public Boolean Seleccionar(Rect vioRect)
    {
      Boolean lblnRetornar = false;
      ResetSel();
      return lblnRetornar;
    }

    public void ResetSel()
    {
      mcoPirSegmentInfoSel.Clear();
    }

    /// <summary>
    /// Returns the segment of the first tagged ellipse, polygon or arc in the last Arrange's list
    /// that contains the point, or null when none does or nothing has been arranged yet.
    /// </summary>
    internal PirSegmentInfo GetPirSegmentInfoDePt(Point vioPt)
    {
      foreach (CyladorShape lioShape in mcoDrShapes)
      {
        if (lioShape.ioTag == null) continue;
        if (lioShape is DrEllipse)
        {
          if (((DrEllipse)lioShape).Contains(vioPt))
          {
            return ((DrEllipse)lioShape).ioTag as PirSegmentInfo;
          }
        }
        if (lioShape is DrPolygon)
        {
          if (((DrPolygon)lioShape).Contains(vioPt))
          {
            return ((DrPolygon)lioShape).ioTag as PirSegmentInfo;
          }
        }
        if (lioShape is DrArc)
        {
          if (((DrArc)lioShape).Contains(vioPt))
          {
            return ((DrArc)lioShape).ioTag as PirSegmentInfo;
          }
        }
      }

      return null;
    }

    /// <summary>
    /// Lets the manager react to a selection. When it answers Prepare, the color dictionaries are
    /// rebuilt against the current segment set; the preparation itself is not run here.
    /// </summary>
    internal eTipoAccionRequeridaEnChart PirSegmentSelected(PirSegmentInfo vioPirSegmentInfo)
    {
      eTipoAccionRequeridaEnChart lieRetorno = mioMgr.PirSegmentSelected(vioPirSegmentInfo);
      if (lieRetorno == eTipoAccionRequeridaEnChart.Prepare)
      {
        VerificarDictStylers();
      }

      return lieRetorno;
    }

    public System.Collections.Generic.ICollection<Selriro.MileVex.UiBr.IFlt> coFlts
    {
      get
      {
        // These pass-through properties read the manager directly, so they throw
        // NullReferenceException on a chart built from a bare segment set.
        return mioMgr.coFlts;
      }
    }

    public Selriro.MileVex.UiBr.FltFecha ioFltFecha
    {
      get
      {
        return mioMgr.ioFltFecha;
      }
    }

    public Flts coFltsAdicionalesDisponibles
    {
      get
      {
        return mioMgr.coFltsAdicionalesDisponibles;
      }
    }

    public ICollection<TernaInfo> coTIAperturasPosiblesPorNivel
    {
      get
      {
        return mioMgr.coTIAperturasPosiblesPorNivel;
      }
    }

    //
    //  PirLevels
    //
    public ObservableCollection<PirNivel> coPirNivels
    {
      // Returns the same instance that Preparar clears and refills, so bindings to it stay
      // attached across preparations.
      get
      {
        return mcoPirNivels;
      }
    }

    public ICollection<TernaInfoJerarquica> coTIIndicadorPosibles
    {
      get
      {
        return mioMgr.coTIIndicadorPosibles;
      }
    }

    //
    //  Propiedades para controlar los capos de combo "Valor Seleccionado"
    //
    public Boolean ivblnHayMasPirNivels
    {
      // True while the manager allows more levels than are currently chosen.
      get
      {
        return (mioMgr.ivnroMaxNroDeAperturas > mcoPirNivels.Count);
      }
    }

    public short ivnroMaxNroDeAperturas
    {
      get
      {
        return mioMgr.ivnroMaxNroDeAperturas;
      }
    }


    public String[] avcodAperturasPorNivel
    {
      get
      {
        return this.mioPirPref.avcodAperturasPorNivel;
      }
      set
      {
        // Arrays are compared by reference, so assigning a new array with the same codes still
        // notifies. This setter does not run a new preparation.
        if (mioPirPref.avcodAperturasPorNivel == value) return;
        mioPirPref.avcodAperturasPorNivel = value;

        OnPropertyChanged("avcodAperturasPorNivel");
      }
    }

    public ObservableCollection<IFlt> coFltsAdicionales
    {
      get
      {
        return mioPirPref.coFltsAdicionales;
      }
      set
      {
        // The collection is compared by reference; the filters take effect on the next Preparar.
        if (mioPirPref.coFltsAdicionales == value) return;
        mioPirPref.coFltsAdicionales = value;
        OnPropertyChanged("coFltsAdicionales");
      }
    }


    public ePirTipo iePirTipo
    {
      get
      {
        return mioPirPref.iePirTipo;
      }
      set
      {
        // Switching the layout only notifies; the shapes change on the next Arrange.
        if (mioPirPref.iePirTipo == value) return;
        mioPirPref.iePirTipo = value;
        OnPropertyChanged("iePirTipo");
      }
    }

    public String ivstrTitulo
    {
      get
      {
        return mioPirPref.ivstrTitulo;
      }
      set
      {
        // Unlike most setters here, this one notifies even when the value is unchanged, and
        // Preparar overwrites it with the manager's title.
        mioPirPref.ivstrTitulo = value;
        OnPropertyChanged("ivstrTitulo");
      }
    }

    public Boolean ivblnColorPorValor
    {
      get
      {
        return mioPirPref.ivblnColorPorValor;
      }
      set
      {
        if (mioPirPref.ivblnColorPorValor == value) return;
        mioPirPref.ivblnColorPorValor = value;
        OnPropertyChanged("ivblnColorPorValor");
      }
    }

    public Double ivvalMaxRojo
    {
      get
      {
        return mioPirPref.ivvalMaxRojo;
      }
      set
      {
        if (mioPirPref.ivvalMaxRojo == value) return;
        mioPirPref.ivvalMaxRojo = value;
        OnPropertyChanged("ivvalMaxRojo");
      }
    }

    public Double ivvalMaxAmarillo
    {
      get
      {
        return mioPirPref.ivvalMaxAmarillo;
      }
      set
      {
        if (mioPirPref.ivvalMaxAmarillo == value) return;
        mioPirPref.ivvalMaxAmarillo = value;
        OnPropertyChanged("ivvalMaxAmarillo");
      }
    }

    public String ivstrSubTitulo
    {
      get
      {
        return mioPirPref.ivstrSubTitulo;
      }
      set
      {
        mioPirPref.ivstrSubTitulo = value;
        OnPropertyChanged("ivstrSubTitulo");
      }
    }

    public String ivcodDictStylerClrInteriorSegmento
    {
      get
      {

        return mioPirPref.ivcodDictStylerClrInteriorSegmento;
      }
      set
      {
        // Setting a code rebuilds its dictionary at once from the current segment set, and an
        // empty code clears it. The code is stored only after the dictionary has been rebuilt.
        if (mioPirPref.ivcodDictStylerClrInteriorSegmento == value) return;
        if (!string.IsNullOrEmpty(value))
        {
          mcvnumSGaClrInteriorSegmento = (Dictionary<int, Color>)CyladorChartUtils.VerificarFactibilidadDeDictStyle(mioPirSegmentSet, value, typeof(Dictionary<int, Color>));
        }
        else
        {
          mcvnumSGaClrInteriorSegmento = null;
        }

        mioPirPref.ivcodDictStylerClrInteriorSegmento = value;

        OnPropertyChanged("ivcodDictStylerClrInteriorSegmento");
      }
    }

    public String ivcodDictStylerClrBordeSegmento
    {
      get
      {

        return mioPirPref.ivcodDictStylerClrBordeSegmento;
      }
      set
      {
        if (mioPirPref.ivcodDictStylerClrBordeSegmento == value) return;
        if (!string.IsNullOrEmpty(value))
        {
          mcvnumSGaClrBordeSegmento = (Dictionary<int, Color>)CyladorChartUtils.VerificarFactibilidadDeDictStyle(mioPirSegmentSet, value, typeof(Dictionary<int, Color>));
        }
        else
        {
          mcvnumSGaClrBordeSegmento = null;
        }

        mioPirPref.ivcodDictStylerClrBordeSegmento = value;

        OnPropertyChanged("ivcodDictStylerClrBordeSegmento");
      }
    }

    public String ivcodDictRadarDataCircleRadious
    {
      get
      {

        return mioPirPref.ivcodDictRadarDataCircleRadious;
      }
      set
      {
        // This setter is the only place the radius dictionary is built or cleared, so a later
        // Preparar leaves it matched to the ids of the earlier set.
        if (mioPirPref.ivcodDictRadarDataCircleRadious == value) return;
        if (!string.IsNullOrEmpty(value))
        {
          mcvnumSGaRadarDataCircleRadious = (Dictionary<int, double>)CyladorChartUtils.VerificarFactibilidadDeDictStyle(mioPirSegmentSet, value, typeof(Dictionary<int, double>));
        }
        else
        {
          mcvnumSGaRadarDataCircleRadious = null;
        }

        mioPirPref.ivcodDictRadarDataCircleRadious = value;

        OnPropertyChanged("ivcodDictRadarDataCircleRadious");
      }
    }

    public Boolean ivblnPirPiramideFocoManual
    {
      get
      {
        return mioPirPref.ivblnPirPiramideFocoManual;
      }
      set
      {
        // The pyramid apex settings are read by CrearShape on the next Arrange; a manual apex only
        // takes effect when it lies inside the rectangle.
        if (value != mioPirPref.ivblnPirPiramideFocoManual)
        {
          mioPirPref.ivblnPirPiramideFocoManual = value;
          OnPropertyChanged("ivblnPirPiramideFocoManual");
        }
      }
    }

    public Point ioPirPiramideFoco
    {
      get
      {
        return mioPirPref.ioPirPiramideFoco;
      }
      set
      {
        if (value != mioPirPref.ioPirPiramideFoco)
        {
          mioPirPref.ioPirPiramideFoco = value;
          OnPropertyChanged("ioPirPiramideFoco");
        }
      }
    }

    public Boolean ivblnPirPiramideAnguloOrientacionManual
    {
      get
      {
        return mioPirPref.ivblnPirPiramideAnguloOrientacionManual;
      }
      set
      {
        if (value != mioPirPref.ivblnPirPiramideAnguloOrientacionManual)
        {
          mioPirPref.ivblnPirPiramideAnguloOrientacionManual = value;
          OnPropertyChanged("ivblnPirPiramideAnguloOrientacionManual");
        }
      }
    }

    public Double ivvalPirPiramideAnguloOrientacion
    {
      get
      {
        return mioPirPref.ivvalPirPiramideAnguloOrientacion;
      }
      set
      {
        if (value != mioPirPref.ivvalPirPiramideAnguloOrientacion)
        {
          mioPirPref.ivvalPirPiramideAnguloOrientacion = value;
          OnPropertyChanged("ivvalPirPiramideAnguloOrientacion");
        }
      }
    }

    public Boolean ivblnPirPiramideAnguloAperturaManual
    {
      get
      {
        return mioPirPref.ivblnPirPiramideAnguloAperturaManual;
      }
      set
      {
        if (value != mioPirPref.ivblnPirPiramideAnguloAperturaManual)
        {
          mioPirPref.ivblnPirPiramideAnguloAperturaManual = value;
          OnPropertyChanged("ivblnPirPiramideAnguloAperturaManual");
        }
      }
    }

    public Double ivvalPirPiramideAnguloApertura
    {
      get
      {
        return mioPirPref.ivvalPirPiramideAnguloApertura;
      }
      set
      {
        if (value != mioPirPref.ivvalPirPiramideAnguloApertura)
        {
          mioPirPref.ivvalPirPiramideAnguloApertura = value;
          OnPropertyChanged("ivvalPirPiramideAnguloApertura");
        }
      }
    }

    public Double ivvalPirRadarDataCircleRadious
    {
      get
      {
        return mioPirPref.ivvalPirRadarDataCircleRadious;
      }
      set
      {
        // Base radius of the radar data circles; without a radius dictionary, each deeper level
        // divides it by its depth.
        if (value != mioPirPref.ivvalPirRadarDataCircleRadious)
        {
          mioPirPref.ivvalPirRadarDataCircleRadious = value;
          OnPropertyChanged("ivvalPirRadarDataCircleRadious");
        }
      }
    }

    public Boolean ivblnMostrarTextos
    {
      get
      {
        return mioPirPref.ivblnMostrarTextos;
      }
      set
      {
        if (value != mioPirPref.ivblnMostrarTextos)
        {
          mioPirPref.ivblnMostrarTextos = value;
          OnPropertyChanged("ivblnMostrarTextos");
        }
      }
    }

    public Boolean ivblnMostrarTitulos
    {
      get
      {
        return mioPirPref.ivblnMostrarTitulos;
      }
      set
      {
        if (value != mioPirPref.ivblnMostrarTitulos)
        {
          mioPirPref.ivblnMostrarTitulos = value;
          OnPropertyChanged("ivblnMostrarTitulos");
        }
      }
    }

    public Boolean ivblnMostrarValor
    {
      get
      {
        return mioPirPref.ivblnMostrarValor;
      }
      set
      {
        if (value != mioPirPref.ivblnMostrarValor)
        {
          mioPirPref.ivblnMostrarValor = value;
          OnPropertyChanged("ivblnMostrarValor");
        }
      }
    }

    public String ivcodIndicadorCalculado
    {
      get
      {
        return mioPirPref.ivcodIndicadorCalculado;
      }
      set
      {
        // Changing the indicator reruns the preparation before notifying; Preparar raises the same
        // notification again once it succeeds.
        if (value != mioPirPref.ivcodIndicadorCalculado)
        {
          mioPirPref.ivcodIndicadorCalculado = value;

          Preparar();
          OnPropertyChanged("ivcodIndicadorCalculado");
        }
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    private void OnPropertyChanged(String propertyName)
    {
      // The handler is read twice, so a subscriber removed between the check and the call would
      // still be invoked.
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    /// <summary>
    /// Style pass-throughs: each one stores into the style and notifies only on a real change. None
    /// of them rebuilds shapes.
    /// </summary>
    public Color ioClrFont { get { return mioPirStyle.ioClrFont; } set { if (mioPirStyle.ioClrFont == value) return; mioPirStyle.ioClrFont = value; OnPropertyChanged("ioClrFont"); } }
    public Color ioClrEjeRadar { get { return mioPirStyle.ioClrEjeRadar; } set { if (mioPirStyle.ioClrEjeRadar == value) return; mioPirStyle.ioClrEjeRadar = value; OnPropertyChanged("ioClrEjeRadar"); } }
    public String ivcodSchema { get { return mioPirStyle.ivcodSchema; } }
    public void AsignarSchema(Selriro.ZalsaVik.Wpf.ColorSchema vioColorSchema)
    {
      // The schema is applied to the style, and listeners are told through ivcodSchema, the code
      // that reflects it.
      mioPirStyle.AsignarSchema(vioColorSchema);
      OnPropertyChanged("ivcodSchema");
    }
    public Double ivvalAnchoBordeSegmento { get { return mioPirStyle.ivvalAnchoBordeSegmento; } set { if (mioPirStyle.ivvalAnchoBordeSegmento == value) return; mioPirStyle.ivvalAnchoBordeSegmento = value; OnPropertyChanged("ivvalAnchoBordeSegmento"); } }
    public Color ioClrInteriorSegmento { get { return mioPirStyle.ioClrInteriorSegmento; } set { if (mioPirStyle.ioClrInteriorSegmento == value) return; mioPirStyle.ioClrInteriorSegmento = value; OnPropertyChanged("ioClrInteriorSegmento"); } }
    public Color ioClrBordeSegmento { get { return mioPirStyle.ioClrBordeSegmento; } set { if (mioPirStyle.ioClrBordeSegmento == value) return; mioPirStyle.ioClrBordeSegmento = value; OnPropertyChanged("ioClrBordeSegmento"); } }
    public String ivstrFontFamily { get { return mioPirStyle.ivstrFontFamily; } set { if (mioPirStyle.ivstrFontFamily == value) return; mioPirStyle.ivstrFontFamily = value; OnPropertyChanged("ivstrFontFamily"); } }
    public Double ivvalFontSizeLabel { get { return mioPirStyle.ivvalFontSizeLabel; } set { if (mioPirStyle.ivvalFontSizeLabel == value) return; mioPirStyle.ivvalFontSizeLabel = value; OnPropertyChanged("ivvalFontSizeLabel"); } }
    public Double ivvalFontSizeTitulo { get { return mioPirStyle.ivvalFontSizeTitulo; } set { if (mioPirStyle.ivvalFontSizeTitulo == value) return; mioPirStyle.ivvalFontSizeTitulo = value; OnPropertyChanged("ivvalFontSizeTitulo"); } }
    public Double ivvalFontSizeSubTitulo { get { return mioPirStyle.ivvalFontSizeSubTitulo; } set { if (mioPirStyle.ivvalFontSizeSubTitulo == value) return; mioPirStyle.ivvalFontSizeSubTitulo = value; OnPropertyChanged("ivvalFontSizeSubTitulo"); } }

    internal void Render(DrawingContext drawingContext)
    {
      // Paints only the shapes from the last Arrange; nothing appears before Arrange has run.
      foreach (CyladorShape ldr in mcoDrShapes) ldr.Render(drawingContext);
    }

    /// <summary>
    /// Draws the chart for the given size into a new metafile at a temporary path ending in .emf
    /// and returns that path. A window's screen graphics serves as the metafile's reference device,
    /// and the shapes are built fresh for a rectangle at the origin.
    /// </summary>
    public string ivstrEMFDeCyladorDV(double vivvalWidth, double vivvalHeight)
    {
      string lstrFilePath = Selriro.MileVex.UiBrDc.TmpFileMgr.GetTmpFile() + ".emf";
      System.Windows.Forms.Form form = new System.Windows.Forms.Form();
      System.Drawing.Graphics g = form.CreateGraphics();
      System.Drawing.Imaging.Metafile metafile = new System.Drawing.Imaging.Metafile(lstrFilePath, g.GetHdc());
      System.Drawing.Graphics drawingContext = System.Drawing.Graphics.FromImage(metafile);
      
        drawingContext.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
        drawingContext.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
        drawingContext.TextContrast = 1;
        List<CyladorShape> lcoShapes = CrearShape(new Rect(0, 0, vivvalWidth, vivvalHeight), 0, 0, 0, 0);
        foreach (CyladorShape ldr in lcoShapes) ldr.Render(drawingContext);
        
      
      // The drawing graphics is disposed before the metafile so the recording is complete before
      // the file is closed, and the reference device handle is released last.
      drawingContext.Dispose();
      metafile.Dispose();
      g.ReleaseHdc();
      g.Dispose();
      return lstrFilePath;
    }

    

    /// <summary>
    /// Builds a fresh shape list for the given rectangle and renders it to the report canvas,
    /// leaving the stored shapes and render rectangle unchanged.
    /// </summary>
    public void Render(Siberix.Report.ICanvas vioCanvas, System.Windows.Rect vioRect)
    {
      List<CyladorShape> lcoShapes = CrearShape(vioRect, 0, 0, 0, 0);
      foreach (CyladorShape ldr in lcoShapes) ldr.Render(vioCanvas);
    }

    /// <summary>
    /// Same as the canvas overload, but each shape writes itself to the XML writer.
    /// </summary>
    public void Render(XmlWriter vioXml, System.Windows.Rect vioRect)
    {
      List<CyladorShape> lcoShapes = CrearShape(vioRect, 0, 0, 0, 0);
      foreach (CyladorShape ldr in lcoShapes) ldr.Render(vioXml);
    }
  }

}
