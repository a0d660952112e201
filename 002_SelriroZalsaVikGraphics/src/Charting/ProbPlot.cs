/*
 * Draws a normal probability plot inside an ensemble that owns the X axis: Medir reports the Y
 * axis width, CorregirExtremos widens the data range of each coordinate, Arrange builds a list of
 * shapes from the current axis scales, and each Render overload replays that list. Normal scores
 * are cached and computed again only when the data count changes. Selection is kept in the UniSet
 * by original data index, so other charts on the same UniSet can see it. Changing the data or a
 * preference invalidates measure and visual.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Selriro.MileVex.UiBrDc.Stat.UniV;
using Selriro.ZalsaVik.Wpf;
using Selriro.ZalsaVik.Graphics.Shapes;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    /// <summary>
    /// Normal probability plot of a UniSet over the X axis it shares with its ensemble: each sorted
    /// value against its normal score on the own Y axis, the least-squares line through them, and
    /// the vertical lines of specs, median/Q1/Q3 and Xm±2s/3s.
    /// </summary>
    public class ProbPlot : FrameworkElement, ICyladorDV, ICyladorChartData
    {
        private UniSet mioUniSet;
        /// <summary>
        /// Shared X axis: this class only reads its scale (ivvalEscA, ivvalEscB) and range, and
        /// never adds it as a visual child.
        /// </summary>
        private EjeContinuo mioEjeX;
        private EjeContinuo mioEjeY;
        private ProbPlotPref mioProbPlotPref;
        private ProbPlotStyle mioProbPlotStyle;
        /// <summary>
        /// Rebuilt from scratch by each Arrange and replayed by each Render; scale changes show
        /// only after Arrange runs again.
        /// </summary>
        private List<CyladorShape> mcoDrShapes = new List<CyladorShape>();
        private Rect mioRectRender;
        /// <summary>
        /// Starts empty, so the first read of avvalZ with data computes the scores.
        /// </summary>
        private double[] mavvalZ = new double[0];
        /// <summary>
        /// Set by Medir and read by Arrange; if Arrange runs before any Medir they are still zero.
        /// </summary>
        private double mivvalPxEspacioEjeYTransversal, mivvalPxEspacioEjeYDerecha, mivvalPxEspacioEjeYIzquierda;

        public ProbPlot(UniSet vioUniSet, EjeContinuo vioEjeX, EjeContinuo vioEjeY, ProbPlotPref vioProbPlotPref, ProbPlotStyle vioProbPlotStyle)
        {
            // Missing preferences or styles are replaced by freshly defaulted objects, so later
            // code never checks them for null.
            mioProbPlotPref = vioProbPlotPref ?? new ProbPlotPref(true);
            mioProbPlotStyle = vioProbPlotStyle ?? new ProbPlotStyle(true);
            mioEjeX = vioEjeX;
            mioEjeY = vioEjeY;
            // Only a Y axis created here becomes this element's visual child; one passed in is
            // used as given.
            if (mioEjeY == null)
            {
                mioEjeY = new EjeContinuo(null, null);
                mioEjeY.ieEjeOrientacion = eEjeOrientacion.VerticalIzquierdo;
                mioEjeY.ieTipoDatoTick = eTipoDatoTick.PuntoFlotante;
                AddVisualChild(mioEjeY);
            }
            // Assigned through the property so that measure and visual are invalidated.
            ioUniSet = vioUniSet;
        }

        public UniSet ioUniSet
        {
            get { return mioUniSet; }
            set
            {
                mioUniSet = value;
                Invalidar();
            }
        }

        public EjeContinuo ioEjeY { get { return mioEjeY; } }

        /// <summary>Normal scores of the sorted data, worked out again when the count changes.</summary>
        private double[] avvalZ
        {
            get
            {
                // The cache depends only on the count: with 5 data and a cached array of 5 nothing
                // is recomputed. While no UniSet is set, the last array is returned.
                if (mioUniSet != null && mavvalZ.Length != mioUniSet.ivnumDatos)
                    mavvalZ = HistoCalc.avvalZ(mioUniSet.ivnumDatos, mioProbPlotPref.ivvalRankAdjustment, mioProbPlotPref.ivblnCorreccionFilliben);
                return mavvalZ;
            }
        }

        /// <summary>
        /// Both calls are needed: the axis space depends on the data, so measure is invalidated as
        /// well as the drawing.
        /// </summary>
        private void Invalidar()
        {
            InvalidateMeasure();
            InvalidateVisual();
        }

        public void Medir(ref double rivvalPxALaDerecha, ref double rivvalPxALaIzquierda)
        {
            // With no data the caller's margins are left as they are.
            if (mioUniSet == null || avvalZ.Length == 0) return;
            // Reset before each measure so that values from earlier data do not stay.
            mivvalPxEspacioEjeYTransversal = 0; mivvalPxEspacioEjeYDerecha = 0; mivvalPxEspacioEjeYIzquierda = 0;
            // The first and last scores serve as the Y axis's lower and upper ends.
            mioEjeY.Medir(mioProbPlotPref.ivblnMostrarEjeY, avvalZ[0], avvalZ[avvalZ.Length - 1], null,
                ref mivvalPxEspacioEjeYTransversal, ref mivvalPxEspacioEjeYDerecha, ref mivvalPxEspacioEjeYIzquierda);
            // Only the left margin can grow, to the Y axis's width; the right margin is never
            // changed.
            if (mivvalPxEspacioEjeYTransversal > rivvalPxALaIzquierda) rivvalPxALaIzquierda = mivvalPxEspacioEjeYTransversal;
        }

        /// <summary>
        /// Recolours the plot's style and its Y axis only; the shared X axis is left alone.
        /// </summary>
        public void AsignarSchema(ColorSchema vioColorSchema)
        {
            // The style object may be shared with the caller, so its colours change for them too.
            mioProbPlotStyle.AsignarSchema(vioColorSchema);
            mioEjeY.AsignarSchema(vioColorSchema);
            InvalidateVisual();
        }

        #region Preferencias
        /// <summary>
        /// Each setter writes through to the preference object and invalidates; changing that
        /// object directly does not invalidate.
        /// </summary>
        public bool ivblnMostrarLineaRegresion { get { return mioProbPlotPref.ivblnMostrarLineaRegresion; } set { mioProbPlotPref.ivblnMostrarLineaRegresion = value; Invalidar(); } }
        public bool ivblnMostrarEspe { get { return mioProbPlotPref.ivblnMostrarEspe; } set { mioProbPlotPref.ivblnMostrarEspe = value; Invalidar(); } }
        public bool ivblnMostrarMedianaQ1Q3 { get { return mioProbPlotPref.ivblnMostrarMedianaQ1Q3; } set { mioProbPlotPref.ivblnMostrarMedianaQ1Q3 = value; Invalidar(); } }
        public bool ivblnMostrarXm2Sigma { get { return mioProbPlotPref.ivblnMostrarXm2Sigma; } set { mioProbPlotPref.ivblnMostrarXm2Sigma = value; Invalidar(); } }
        public bool ivblnMostrarXm3Sigma { get { return mioProbPlotPref.ivblnMostrarXm3Sigma; } set { mioProbPlotPref.ivblnMostrarXm3Sigma = value; Invalidar(); } }
        #endregion

        /// <summary>
        /// Built anew on each read from the four visibility flags, so it always follows the current
        /// settings.
        /// </summary>
        private List<Tuple<double, string, int>> coLineasRef
        {
            get { return Histo.coLineasRef(mioUniSet, ivblnMostrarEspe, ivblnMostrarMedianaQ1Q3, ivblnMostrarXm2Sigma, ivblnMostrarXm3Sigma); }
        }

        #region ICyladorChartData
        /// <summary>
        /// Only widens the caller's range, never narrows it, so several charts can share one axis.
        /// </summary>
        void ICyladorChartData.CorregirExtremos(eCoordenadaCartesiana vieCoordenada, ref double rivvalDtIni, ref double rivvalDtFin)
        {
            if (mioUniSet == null || avvalZ.Length == 0) return;
            // For Y the range is that of the normal scores; for X it is the sorted data plus every
            // reference line.
            if (vieCoordenada == eCoordenadaCartesiana.Y)
            {
                rivvalDtIni = Math.Min(rivvalDtIni, avvalZ[0]);
                rivvalDtFin = Math.Max(rivvalDtFin, avvalZ[avvalZ.Length - 1]);
                return;
            }
            double[] lavval = mioUniSet.avvalXOrdenadas;
            rivvalDtIni = Math.Min(rivvalDtIni, lavval[0]);
            rivvalDtFin = Math.Max(rivvalDtFin, lavval[lavval.Length - 1]);
            // Reference lines also widen X: for data 4 to 9 with a spec at 12, the end becomes at
            // least 12, so the line stays on the scale.
            foreach (var lio in coLineasRef)
            {
                rivvalDtIni = Math.Min(rivvalDtIni, lio.Item1);
                rivvalDtFin = Math.Max(rivvalDtFin, lio.Item1);
            }
        }

        void ICyladorChartData.Arrange(Rect vioRect, double vivvalEspacioEjeYIzquierda, double vivvalEspacioEjeYDerecha, double vivvalEspacioEjeXInferior, double vivvalEspacioEjeXSuperior)
        {
            // Stored before the early return so that hit testing uses the newest rect even when
            // there is no data.
            mioRectRender = vioRect;
            // Cleared first, so a plot that loses its data stops drawing old shapes.
            mcoDrShapes.Clear();
            if (mioUniSet == null || avvalZ.Length == 0) return;
            // The Y band takes the larger of the given and the measured width, capped at the rect:
            // with 30 given, 42 measured and a width of 35 it gets 35.
            double lvalAnchoEjeY = Math.Min(Math.Max(vivvalEspacioEjeYIzquierda, mivvalPxEspacioEjeYTransversal), vioRect.Width);
            // Each end margin of the Y axis is the larger of the X axis space and the Y axis's own
            // measured overhang.
            mioEjeY.Arrange(mioProbPlotPref.ivblnMostrarEjeY, new Rect(vioRect.Left, vioRect.Top, lvalAnchoEjeY, vioRect.Height),
                Math.Max(vivvalEspacioEjeXInferior, mivvalPxEspacioEjeYIzquierda), Math.Max(vivvalEspacioEjeXSuperior, mivvalPxEspacioEjeYDerecha));

            // The four label flags follow the same order as the flags of coLineasRef: specs,
            // median/Q1/Q3, ±2s, ±3s.
            Histo.AgregarLineasRef(mcoDrShapes, coLineasRef,
                new[] { mioProbPlotPref.ivblnMostrarLabelsEspe, mioProbPlotPref.ivblnMostrarLabelsMedianaQ1Q3, mioProbPlotPref.ivblnMostrarLabelsXm2Sigma, mioProbPlotPref.ivblnMostrarLabelsXm3Sigma },
                mioUniSet, mioEjeX, vioRect, mioProbPlotStyle.ioPenLineasEspe, mioProbPlotStyle.ioPenLineasEstimadores, mioProbPlotStyle.ioTypeFace, mioProbPlotStyle.ivvalFontSize);

            // Both axes map linearly: pixel = EscA + EscB × value.
            double ax = mioEjeX.ivvalEscA, bx = mioEjeX.ivvalEscB, ay = mioEjeY.ivvalEscA, by = mioEjeY.ivvalEscB;
            double[] lavval = mioUniSet.avvalXOrdenadas;
            double a, b;
            // Regresion fits z = a + b·x and returns false when it cannot, in which case no line
            // is drawn.
            if (mioProbPlotPref.ivblnMostrarLineaRegresion && HistoCalc.Regresion(lavval, avvalZ, out a, out b))
            {
                double x1 = mioEjeX.ivvalDtIni, x2 = mioEjeX.ivvalDtFin;
                // The line spans the X axis's full data range: with a = -3, b = 0.5 and x1 = 2, z
                // is -2, mapped to ay + by × (-2).
                mcoDrShapes.Add(new DrLine(new Point(ax + bx * x1, ay + by * (a + b * x1)), new Point(ax + bx * x2, ay + by * (a + b * x2)),
                    mioProbPlotStyle.ioPenLineaRegresion));
            }
            // Maps each sorted position back to its original index, the one the selection set
            // stores.
            int[] lavnumIdx = mioUniSet.avnumIdxOriginalesDeXOrdenadas;
            // The i-th sorted value pairs with the i-th score; points are added after the lines so
            // they draw on top.
            for (int i = 0; i < lavval.Length; i++)
            {
                bool lblnSel = mioUniSet.cvnumIdxSel.Contains(lavnumIdx[i]);
                mcoDrShapes.Add(new DrPoint(new Point(ax + bx * lavval[i], ay + by * avvalZ[i]), mioProbPlotStyle.ieTipoDrPoint,
                    lblnSel ? mioProbPlotStyle.ioPenBordePuntoSeleccionado : mioProbPlotStyle.ioPenBordePunto,
                    lblnSel ? mioProbPlotStyle.ioBrushInteriorPuntoSeleccionado : mioProbPlotStyle.ioBrushInteriorPunto,
                    mioProbPlotStyle.ivvalAnchoTotalPunto));
            }
        }

        /// <summary>
        /// Hit tests use the whole render rect, not the individual points.
        /// </summary>
        public bool RectPerteneciente(Rect vioRect) { return mioRectRender.IntersectsWith(vioRect); }

        public bool PointPerteneciente(Point vioPoint) { return mioRectRender.Contains(vioPoint); }

        /// <summary>Selects the data whose point falls in the rect.</summary>
        public bool Seleccionar(Rect vioRect)
        {
            // The selection is cleared first, so each call replaces it rather than adding to it.
            ResetSel();
            if (mioUniSet == null) return false;
            double[] lavval = mioUniSet.avvalXOrdenadas;
            int[] lavnumIdx = mioUniSet.avnumIdxOriginalesDeXOrdenadas;
            bool lblnHay = false;
            for (int i = 0; i < lavval.Length; i++)
            {
                // Uses the same mapping as Arrange, so it matches what was last drawn only while
                // the scales are unchanged.
                Point lioPt = new Point(mioEjeX.ivvalEscA + mioEjeX.ivvalEscB * lavval[i], mioEjeY.ivvalEscA + mioEjeY.ivvalEscB * avvalZ[i]);
                if (!vioRect.Contains(lioPt)) continue;
                // Stores the original index, which lets the other views of this UniSet show the
                // same selection.
                mioUniSet.AddIdxSel(lavnumIdx[i]);
                lblnHay = true;
            }
            // True only when at least one point fell inside the rect.
            return lblnHay;
        }

        public void ResetSel()
        {
            if (mioUniSet != null) mioUniSet.ResetSel();
        }
        #endregion

        #region ICyladorDV
        /// <summary>
        /// Every output target draws in the same order: the Y axis when shown, then the shapes in
        /// the order Arrange added them.
        /// </summary>
        public void Render(System.Drawing.Graphics vioG)
        {
            if (mioProbPlotPref.ivblnMostrarEjeY) mioEjeY.Render(vioG);
            foreach (CyladorShape lio in mcoDrShapes) lio.Render(vioG);
        }

        public void Render(DrawingContext vioCtx)
        {
            if (mioProbPlotPref.ivblnMostrarEjeY) mioEjeY.Render(vioCtx);
            foreach (CyladorShape lio in mcoDrShapes) lio.Render(vioCtx);
        }

        public void Render(Siberix.Report.ICanvas vioCanvas)
        {
            if (mioProbPlotPref.ivblnMostrarEjeY) mioEjeY.Render(vioCanvas);
            foreach (CyladorShape lio in mcoDrShapes) lio.Render(vioCanvas);
        }

        public void Render(System.Xml.XmlWriter vioXml)
        {
            if (mioProbPlotPref.ivblnMostrarEjeY) mioEjeY.Render(vioXml);
            foreach (CyladorShape lio in mcoDrShapes) lio.Render(vioXml);
        }
        #endregion
    }
}
