/*
 * Builds an XY scatter chart from an IXYDataMgr. Preparar fetches the points for the current
 * groups. Medir scans the points and the shown spec limits for each axis range and measures both
 * axes. Arrange lays the axes out and rebuilds one list of shapes: spec lines, their labels and a
 * DrPoint per visible datum. The calls must come in the order Preparar, Medir, Arrange, Render,
 * since each reads fields the one before set. The canvas, XML and EMF outputs re-measure and
 * re-arrange for their own rectangle before drawing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Xml;
using Selriro.MileVex.UiBr;
using Selriro.MileVex.UiBrDc;
using Selriro.MileVex.UiBrDc.Stat.Spc;
using Selriro.ZalsaVik.Graphics.Shapes;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    /// <summary>
    /// Scatter chart of the points an IXYDataMgr prepares for the chosen groups. Each group styles
    /// the points through its values (colour, size, shape or border, per its styler) and an
    /// inactive value hides them. The X and Y specs are drawn as lines.
    /// </summary>
    public class XY : ICyladorChartData, INotifyPropertyChanged, ICyladorChart
    {
        private IXYDataMgr mioMgr;
        private XYPref mioXYPref;
        private XYStyle mioXYStyle;
        /// <summary>
        /// Both axes start with no data. The constructor sets their orientation and Preparar sets
        /// their titles.
        /// </summary>
        private EjeContinuo mioEjeX = new EjeContinuo(null, null);
        private EjeContinuo mioEjeY = new EjeContinuo(null, null);
        private ObservableCollection<XYDataGrup> mcoXYDataGrups = new ObservableCollection<XYDataGrup>();
        /// <summary>
        /// Index i here is also the index into each group's avnroIdxValueDeIdxEnUniSet, which
        /// CrearPunto relies on.
        /// </summary>
        private List<XYDatumInfo> mcoXYDatumInfos = new List<XYDatumInfo>();
        private XYDatumInfo mioXYDatumInfoSel = null;
        /// <summary>
        /// Rebuilt whole on every Arrange. Spec lines and labels come before the points, so points
        /// draw on top and are found first by the reverse hit test.
        /// </summary>
        private List<CyladorShape> mcoDrShapes = new List<CyladorShape>();
        private Rect mioRectRender;
        /// <summary>
        /// Pixel extents that the axes' Medir writes, read back by CrearShape to size the axis
        /// strips. They are reset to 0 before each measure.
        /// </summary>
        private double mivvalPxEjeYTransversal, mivvalPxEjeYDerecha, mivvalPxEjeYIzquierda;
        private double mivvalPxEjeXTransversal, mivvalPxEjeXDerecha, mivvalPxEjeXIzquierda;

        public XY(IXYDataMgr vioMgr, XYPref vioXYPref, XYStyle vioXYStyle)
        {
            mioMgr = vioMgr;
            // Null preferences or style fall back to defaults. The titles in the preferences are
            // then overwritten by the manager's.
            mioXYPref = vioXYPref ?? new XYPref(true);
            mioXYStyle = vioXYStyle ?? new XYStyle(true);
            mioXYPref.ivstrTitulo = mioMgr.ivstrTitulo;
            mioXYPref.ivstrSubTitulo = mioMgr.ivstrSubTitulo;
            mioEjeX.ieEjeOrientacion = eEjeOrientacion.HorizontalInferior;
            mioEjeY.ieEjeOrientacion = eEjeOrientacion.VerticalIzquierdo;
            Preparar();
        }

        public EjeContinuo ioEjeX { get { return mioEjeX; } }
        public EjeContinuo ioEjeY { get { return mioEjeY; } }
        public ObservableCollection<XYDataGrup> coXYDataGrups { get { return mcoXYDataGrups; } }
        public ICollection<IFlt> coFlts { get { return mioMgr.coFlts; } }
        public FltFecha ioFltFecha { get { return mioMgr.ioFltFecha; } }
        public List<TernaInfo> coTICriterioAgrupamientoPosibles { get { return mioMgr.coTICriterioAgrupamientoPosibles; } }
        public string ivstrTitulo { get { return mioXYPref.ivstrTitulo; } }
        public string ivstrSubTitulo { get { return mioXYPref.ivstrSubTitulo; } }

        /// <summary>Asks the manager for the points of the current groups and relayouts.</summary>
        public void Preparar()
        {
            // A null result from the manager becomes an empty list, so the later loops see no
            // points. The selection is dropped because it referred to the previous list.
            mcoXYDatumInfos = mioMgr.Preparar(mcoXYDataGrups) ?? new List<XYDatumInfo>();
            mioXYDatumInfoSel = null;
            mioEjeX.ivstrTitulo = mioMgr.ivstrTituloX;
            mioEjeY.ivstrTitulo = mioMgr.ivstrTituloY;
            // Only raises PropertyChanged; the shapes are rebuilt on the next Medir and Arrange.
            OnPropertyChanged("coXYDatumInfos");
        }

        /// <summary>Lets the manager edit the axes; when it changed them the points are prepared again.</summary>
        public void EditarEjes()
        {
            if (mioMgr.EditarEjes()) Preparar();
        }

        public void XYDatumInfoSelected(XYDatumInfo vioXYDatumInfo)
        {
            mioXYDatumInfoSel = vioXYDatumInfo;
            // The new selection shows in the selected colours only after the next Arrange rebuilds
            // the shapes.
            mioMgr.XYDatumInfoSelected(vioXYDatumInfo);
            OnPropertyChanged("ioXYDatumInfoSel");
        }

        /// <summary>The point drawn under vioPt, last drawn first; null when none.</summary>
        public XYDatumInfo GetXYDatumInfoDePt(Point vioPt)
        {
            for (int i = mcoDrShapes.Count - 1; i >= 0; i--)
            {
                // Spec lines and labels are skipped, and only DrPoint shapes are tested. The tag
                // set in CrearPunto gives back the datum.
                if (mcoDrShapes[i] is DrPoint && mcoDrShapes[i].Contains(vioPt)) return mcoDrShapes[i].ioTag as XYDatumInfo;
            }
            return null;
        }

        private List<Tuple<double, string>> coEspes(EspeCV vioEspe, bool vivblnMostrar)
        {
            var lco = new List<Tuple<double, string>>();
            // Returns an empty list when the spec is hidden or absent, so callers can loop without
            // checks. Limits come in the order LIE, VN, LSE, each only when it has a value.
            if (!vivblnMostrar || vioEspe == null) return lco;
            if (vioEspe.ivvalLIE.HasValue) lco.Add(Tuple.Create(vioEspe.ivvalLIE.Value, "LIE"));
            if (vioEspe.ivvalVN.HasValue) lco.Add(Tuple.Create(vioEspe.ivvalVN.Value, "VN"));
            if (vioEspe.ivvalLSE.HasValue) lco.Add(Tuple.Create(vioEspe.ivvalLSE.Value, "LSE"));
            return lco;
        }

        /// <summary>Measures both axes over the data and shown specs; the ref sizes are not used.</summary>
        public void Medir(ref double rivvalWidth, ref double rivvalHeight)
        {
            // Each range starts inverted (MaxValue to MinValue), so the first value seen sets both
            // ends.
            double lvalXIni = double.MaxValue, lvalXFin = double.MinValue, lvalYIni = double.MaxValue, lvalYFin = double.MinValue;
            CorregirExtremos(eCoordenadaCartesiana.X, ref lvalXIni, ref lvalXFin);
            CorregirExtremos(eCoordenadaCartesiana.Y, ref lvalYIni, ref lvalYFin);
            // With no points and no shown specs the range stays inverted and falls back to 0..1. A
            // single value, for example every X equal to 5, gives 5..5, which is passed on
            // unchanged.
            if (lvalXIni > lvalXFin) { lvalXIni = 0; lvalXFin = 1; }
            if (lvalYIni > lvalYFin) { lvalYIni = 0; lvalYFin = 1; }
            mivvalPxEjeYTransversal = 0; mivvalPxEjeYDerecha = 0; mivvalPxEjeYIzquierda = 0;
            mivvalPxEjeXTransversal = 0; mivvalPxEjeXDerecha = 0; mivvalPxEjeXIzquierda = 0;
            // The axes write their pixel needs into the six fields, Y first, then X.
            mioEjeY.Medir(mioXYPref.ivblnMostrarEjeY, lvalYIni, lvalYFin, null, ref mivvalPxEjeYTransversal, ref mivvalPxEjeYDerecha, ref mivvalPxEjeYIzquierda);
            mioEjeX.Medir(mioXYPref.ivblnMostrarEjeX, lvalXIni, lvalXFin, null, ref mivvalPxEjeXTransversal, ref mivvalPxEjeXDerecha, ref mivvalPxEjeXIzquierda);
        }

        #region ICyladorChartData
        public void CorregirExtremos(eCoordenadaCartesiana vieCoordenada, ref double rivvalDtIni, ref double rivvalDtFin)
        {
            bool lblnX = vieCoordenada == eCoordenadaCartesiana.X;
            // Only widens the given range, by the points and then the shown spec values, so the
            // caller's starting values also bound the result.
            foreach (XYDatumInfo lio in mcoXYDatumInfos)
            {
                double lval = lblnX ? lio.ivvalX : lio.ivvalY;
                rivvalDtIni = Math.Min(rivvalDtIni, lval);
                rivvalDtFin = Math.Max(rivvalDtFin, lval);
            }
            var lcoEspes = lblnX ? coEspes(mioMgr.ioEspeCVX, mioXYPref.ivblnMostrarEspeX) : coEspes(mioMgr.ioEspeCVY, mioXYPref.ivblnMostrarEspeY);
            foreach (var lio in lcoEspes)
            {
                rivvalDtIni = Math.Min(rivvalDtIni, lio.Item1);
                rivvalDtFin = Math.Max(rivvalDtFin, lio.Item1);
            }
        }

        public void Arrange(Rect vioRect, double vivvalEspacioEjeYIzquierda, double vivvalEspacioEjeYDerecha, double vivvalEspacioEjeXInferior, double vivvalEspacioEjeXSuperior)
        {
            mioRectRender = vioRect;
            mcoDrShapes = CrearShape(vioRect, vivvalEspacioEjeYIzquierda, vivvalEspacioEjeXInferior);
        }

        private List<CyladorShape> CrearShape(Rect vioRect, double vivvalEspacioEjeYIzquierda, double vivvalEspacioEjeXInferior)
        {
            var lcoDrShapes = new List<CyladorShape>();
            // The left strip is the largest of the caller's space, the Y axis transverse need and
            // the X axis left overhang, capped at the rect width. For example, 0, 40 and 12 in a
            // 300 px rect give 40. lvalInf sizes the bottom strip the same way.
            double lvalIzq = Math.Min(Math.Max(vivvalEspacioEjeYIzquierda, Math.Max(mivvalPxEjeYTransversal, mivvalPxEjeXIzquierda)), vioRect.Width);
            double lvalInf = Math.Min(Math.Max(vivvalEspacioEjeXInferior, Math.Max(mivvalPxEjeXTransversal, mivvalPxEjeYIzquierda)), vioRect.Height);
            // Each axis gets its own strip plus the size of the other strip, so the two meet at
            // the corner. Arranging them also sets the scales read just below.
            mioEjeY.Arrange(mioXYPref.ivblnMostrarEjeY, new Rect(vioRect.Left, vioRect.Top, lvalIzq, vioRect.Height), lvalInf, mivvalPxEjeYDerecha);
            mioEjeX.Arrange(mioXYPref.ivblnMostrarEjeX, new Rect(vioRect.Left, vioRect.Bottom - lvalInf, vioRect.Width, lvalInf), lvalIzq, mivvalPxEjeXDerecha);

            // Each axis maps a data value v to the pixel a + b·v, using the scale its Arrange just
            // set.
            double ax = mioEjeX.ivvalEscA, bx = mioEjeX.ivvalEscB, ay = mioEjeY.ivvalEscA, by = mioEjeY.ivvalEscB;
            List<Rect> lcoRectsOcupados = new List<Rect>();
            foreach (var lio in coEspes(mioMgr.ioEspeCVX, mioXYPref.ivblnMostrarEspeX))
            {
                // lvalTop and lcoRectsOcupados are passed by ref and shared by every label, X and
                // Y, so each call sees where the earlier labels were placed.
                double x = ax + bx * lio.Item1, lvalTop = vioRect.Top + 2;
                lcoDrShapes.Add(new DrLine(new Point(x, vioRect.Top), new Point(x, vioRect.Bottom - lvalInf), mioXYStyle.ioPenLineasEspe));
                if (mioXYPref.ivblnMostrarLabelsEspeX)
                    CyladorChartUtils.GraficarCuadroTexto(lio.Item2, x, TextAlignment.Center, mioXYStyle.ioTypeFace, mioXYStyle.ivvalFontSize,
                        mioXYStyle.ioPenLineasEspe.Brush, mioXYStyle.ioPenLineasEspe, Brushes.White, ref lvalTop, ref lcoRectsOcupados, lcoDrShapes);
            }
            foreach (var lio in coEspes(mioMgr.ioEspeCVY, mioXYPref.ivblnMostrarEspeY))
            {
                // Y spec labels start a font height plus 4 px above their line and are
                // right-aligned 2 px inside the right edge.
                double y = ay + by * lio.Item1, lvalTop = y - mioXYStyle.ivvalFontSize - 4;
                lcoDrShapes.Add(new DrLine(new Point(vioRect.Left + lvalIzq, y), new Point(vioRect.Right, y), mioXYStyle.ioPenLineasEspe));
                if (mioXYPref.ivblnMostrarLabelsEspeY)
                    CyladorChartUtils.GraficarCuadroTexto(lio.Item2, vioRect.Right - 2, TextAlignment.Right, mioXYStyle.ioTypeFace, mioXYStyle.ivvalFontSize,
                        mioXYStyle.ioPenLineasEspe.Brush, mioXYStyle.ioPenLineasEspe, Brushes.White, ref lvalTop, ref lcoRectsOcupados, lcoDrShapes);
            }

            for (int i = 0; i < mcoXYDatumInfos.Count; i++)
            {
                // Points are added in list order. A null from CrearPunto (an inactive value)
                // leaves the datum both undrawn and unpickable.
                DrPoint lioDrPoint = CrearPunto(i, new Point(ax + bx * mcoXYDatumInfos[i].ivvalX, ay + by * mcoXYDatumInfos[i].ivvalY));
                if (lioDrPoint != null) lcoDrShapes.Add(lioDrPoint);
            }
            return lcoDrShapes;
        }

        /// <summary>
        /// The point of datum vivnumIdx in the style, changed by each group through the value the
        /// datum has in it; null when one of those values is inactive.
        /// </summary>
        private DrPoint CrearPunto(int vivnumIdx, Point vioPt)
        {
            XYDatumInfo lioDatum = mcoXYDatumInfos[vivnumIdx];
            // Compared by reference, so the selection must be the same object as an entry in the
            // list.
            bool lblnSel = lioDatum == mioXYDatumInfoSel;
            Brush lioBrush = lblnSel ? mioXYStyle.ioBrushInteriorPuntoSeleccionado : mioXYStyle.ioBrushInteriorPunto;
            Color lioClrBorde = lblnSel ? mioXYStyle.ioClrPuntoSeleccionado : mioXYStyle.ioClrBordePunto;
            double lvalGrosor = mioXYStyle.ivvalGrosorBordePunto, lvalAncho = mioXYStyle.ivvalAnchoTotalPunto;
            eTipoDrPoint lieTipo = mioXYStyle.ieTipoDrPoint;
            foreach (XYDataGrup lioGrup in mcoXYDataGrups)
            {
                // A group with no index map, a map too short for this datum, or an index out of
                // range for its values leaves the style unchanged.
                if (lioGrup.avnroIdxValueDeIdxEnUniSet == null || vivnumIdx >= lioGrup.avnroIdxValueDeIdxEnUniSet.Length) continue;
                int lidx = lioGrup.avnroIdxValueDeIdxEnUniSet[vivnumIdx];
                if (lidx < 0 || lidx >= lioGrup.coXYDataGrupValues.Count) continue;
                XYDataGrupValue lioValue = lioGrup.coXYDataGrupValues[lidx];
                // Any inactive value hides the point at once, whatever the other groups set.
                if (!lioValue.ivblnActivo) return null;
                // Groups apply in collection order, so a later group with the same styler wins.
                // Colours are not replaced for the selected point, which keeps its highlight;
                // shape, width and border thickness still are.
                switch (lioGrup.ieTipoPuntoStyler)
                {
                    case eTipoPuntoStyler.ClrInteriorPunto: if (!lblnSel) lioBrush = new SolidColorBrush(lioValue.ioClr); break;
                    case eTipoPuntoStyler.ClrBordePunto: if (!lblnSel) lioClrBorde = lioValue.ioClr; break;
                    case eTipoPuntoStyler.TipoDrPoint: lieTipo = lioValue.ieTipoDrPoint; break;
                    case eTipoPuntoStyler.AnchoTotalPunto: lvalAncho = lioValue.ivval; break;
                    case eTipoPuntoStyler.GrosorBordePunto: lvalGrosor = lioValue.ivval; break;
                }
            }
            DrPoint lioDrPoint = new DrPoint(vioPt, lieTipo, new Pen(new SolidColorBrush(lioClrBorde), lvalGrosor), lioBrush, lvalAncho);
            // The tag lets GetXYDatumInfoDePt map a hit shape back to its datum.
            lioDrPoint.ioTag = lioDatum;
            return lioDrPoint;
        }

        /// <summary>
        /// Uses the rect from the last Arrange; before any Arrange this is the default zero-size
        /// rect at 0,0.
        /// </summary>
        public bool RectPerteneciente(Rect vioRect) { return mioRectRender.IntersectsWith(vioRect); }

        public bool PointPerteneciente(Point vioPoint) { return mioRectRender.Contains(vioPoint); }

        // Points are picked one at a time (GetXYDatumInfoDePt), not by rect.
        public bool Seleccionar(Rect vioRect) { return false; }

        /// <summary>
        /// Unlike XYDatumInfoSelected, this neither tells the manager nor raises PropertyChanged.
        /// </summary>
        public void ResetSel() { mioXYDatumInfoSel = null; }
        #endregion

        #region Render
        /// <summary>Axes first, then specs and points, as the last Arrange left them.</summary>
        public void Render(DrawingContext vioCtx)
        {
            // Axes are drawn first, so spec lines and points paint over them.
            if (mioXYPref.ivblnMostrarEjeX) mioEjeX.Render(vioCtx);
            if (mioXYPref.ivblnMostrarEjeY) mioEjeY.Render(vioCtx);
            foreach (CyladorShape lio in mcoDrShapes) lio.Render(vioCtx);
        }

        /// <summary>Measured and laid out in vioRect first; the screen lays itself out again on its next pass.</summary>
        public void Render(Siberix.Report.ICanvas vioCanvas, Rect vioRect)
        {
            MedirYArrange(vioRect);
            if (mioXYPref.ivblnMostrarEjeX) mioEjeX.Render(vioCanvas);
            if (mioXYPref.ivblnMostrarEjeY) mioEjeY.Render(vioCanvas);
            foreach (CyladorShape lio in mcoDrShapes) lio.Render(vioCanvas);
        }

        public void Render(XmlWriter vioXml, Rect vioRect)
        {
            MedirYArrange(vioRect);
            if (mioXYPref.ivblnMostrarEjeX) mioEjeX.Render(vioXml);
            if (mioXYPref.ivblnMostrarEjeY) mioEjeY.Render(vioXml);
            foreach (CyladorShape lio in mcoDrShapes) lio.Render(vioXml);
        }

        private void MedirYArrange(Rect vioRect)
        {
            double lvalW = 0, lvalH = 0;
            // Medir ignores the ref sizes, so zeros are enough.
            Medir(ref lvalW, ref lvalH);
            // With no reserved space, the axes' own measured needs set the strips.
            Arrange(vioRect, 0, 0, 0, 0);
        }

        public string ivstrEMFDeCyladorDV(double vivvalWidth, double vivvalHeight)
        {
            // The metafile is written to this temp path, which is returned to the caller.
            string lstrFilePath = TmpFileMgr.GetTmpFile() + ".emf";
            System.Windows.Forms.Form lioForm = new System.Windows.Forms.Form();
            // A form that is never shown supplies a screen device context, used as the metafile's
            // reference device.
            System.Drawing.Graphics lioG = lioForm.CreateGraphics();
            System.Drawing.Imaging.Metafile lioMetafile = new System.Drawing.Imaging.Metafile(lstrFilePath, lioG.GetHdc());
            System.Drawing.Graphics lioGMeta = System.Drawing.Graphics.FromImage(lioMetafile);
            lioGMeta.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            lioGMeta.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            lioGMeta.TextContrast = 1;
            // Lays the chart out for the requested size before drawing, as the other exports do.
            MedirYArrange(new Rect(0, 0, vivvalWidth, vivvalHeight));
            if (mioXYPref.ivblnMostrarEjeX) mioEjeX.Render(lioGMeta);
            if (mioXYPref.ivblnMostrarEjeY) mioEjeY.Render(lioGMeta);
            foreach (CyladorShape lio in mcoDrShapes) lio.Render(lioGMeta);
            // Disposing the metafile graphics and then the metafile finishes the file; only after
            // that is the reference device context released and its Graphics disposed.
            lioGMeta.Dispose();
            lioMetafile.Dispose();
            lioG.ReleaseHdc();
            lioG.Dispose();
            return lstrFilePath;
        }
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string vivstrPropertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(vivstrPropertyName));
        }
    }
}
