/*
 * Bins the UniSet's values into classes with HistoCalc and draws them against two axes. The X axis
 * comes from the owner, and this class only reads its scale and range, never arranging it. The Y
 * axis counts the data and is created here when none is given. Calcular bins the data again when
 * the UniSet or the class count changes; the other preferences only invalidate the element. The
 * owner calls CorregirExtremos to widen the shared ranges, Medir to size the count axis, Arrange
 * to rebuild every shape from both axes' scale factors, and then Render. The reference lines are
 * built and drawn by static methods, so another chart can draw them with its own X axis.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Selriro.MileVex.UiBrDc.Math;
using Selriro.MileVex.UiBrDc.Stat.UniV;
using Selriro.MileVex.UiBrDc.Stat.Spc;
using Selriro.ZalsaVik.Wpf;
using Selriro.ZalsaVik.Graphics.Shapes;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    /// <summary>
    /// Histogram of a UniSet over the X axis it shares with its ensemble: class bars, frequency
    /// polygon, normal curves with the long-term (Gauss) and short-term (GaussCP) sigma, and the
    /// vertical lines of specs, median/Q1/Q3 and Xm±2s/3s. Its own Y axis counts the data.
    /// </summary>
    public class Histo : FrameworkElement, ICyladorDV, ICyladorChartData
    {
        private UniSet mioUniSet;
        private EjeContinuo mioEjeX;
        private EjeContinuo mioEjeY;
        private HistoPref mioHistoPref;
        private HistoStyle mioHistoStyle;
        private List<CyladorShape> mcoDrShapes = new List<CyladorShape>();
        private Rect mioRectRender;
        /// <summary>
        /// The count in each class. It stays empty, with an interval of 1, until a non-null UniSet
        /// is binned.
        /// </summary>
        private int[] mavnumFrecuencias = new int[0];
        /// <summary>
        /// The lower edge of the first class and the class width, as returned by HistoCalc. Class i
        /// spans mivvalInicio + i·mivvalIntervalo up to the next edge.
        /// </summary>
        private double mivvalInicio, mivvalIntervalo = 1;
        private double mivvalPxEspacioEjeYTransversal, mivvalPxEspacioEjeYDerecha, mivvalPxEspacioEjeYIzquierda;

        public Histo(UniSet vioUniSet, EjeContinuo vioEjeX, EjeContinuo vioEjeY, HistoPref vioHistoPref, HistoStyle vioHistoStyle)
        {
            // A null preference or style object falls back to a new default one.
            mioHistoPref = vioHistoPref ?? new HistoPref(true);
            mioHistoStyle = vioHistoStyle ?? new HistoStyle(true);
            mioUniSet = vioUniSet;
            mioEjeX = vioEjeX;
            mioEjeY = vioEjeY;
            // With no Y axis given, this chart builds its own: a vertical axis on the left with
            // positive integer ticks, added as a visual child. An axis passed in is not added.
            if (mioEjeY == null)
            {
                mioEjeY = new EjeContinuo(null, null);
                mioEjeY.ieEjeOrientacion = eEjeOrientacion.VerticalIzquierdo;
                mioEjeY.ieTipoDatoTick = eTipoDatoTick.EnteroPositivo;
                AddVisualChild(mioEjeY);
            }
            Calcular();
        }

        public UniSet ioUniSet
        {
            get { return mioUniSet; }
            // Setting the UniSet bins it again and asks WPF to measure and draw anew.
            set { mioUniSet = value; Calcular(); Invalidar(); }
        }

        public EjeContinuo ioEjeY { get { return mioEjeY; } }

        /// <summary>Classes asked for; 0 lets Sturges' rule choose. Setting it bins the data again.</summary>
        public short ivnroClases
        {
            get { return mioHistoPref.ivnroClases; }
            set { mioHistoPref.ivnroClases = value; Calcular(); Invalidar(); }
        }

        private void Calcular()
        {
            // With no UniSet the last bins are kept, and the other methods return early.
            if (mioUniSet == null) return;
            mavnumFrecuencias = HistoCalc.avnumFrecuencias(mioUniSet.avvalX, mioHistoPref.ivnroClases, mioHistoPref.ivvalInicioClases,
                mioHistoPref.ivvalIntervaloClase, out mivvalInicio, out mivvalIntervalo);
        }

        private void Invalidar()
        {
            InvalidateMeasure();
            InvalidateVisual();
        }

        /// <summary>
        /// The Y axis must reach the tallest bar and also the peak of each normal curve that is
        /// shown. The peak is taken with x equal to the mean, both given as 0, since only their
        /// difference can matter to a curve centred on its mean.
        /// </summary>
        private double ivvalFrecuenciaMax
        {
            get
            {
                double lvalMax = 0;
                foreach (int lnum in mavnumFrecuencias) lvalMax = Math.Max(lvalMax, lnum);
                if (mioHistoPref.ivblnMostrarGauss && mioUniSet.ivvalDesvioEstandarLP > 0)
                    lvalMax = Math.Max(lvalMax, HistoCalc.ivvalFrecuenciaNormal(0, 0, mioUniSet.ivvalDesvioEstandarLP, mioUniSet.ivnumDatos, mivvalIntervalo));
                double? lvalSigmaCP = mioUniSet.ivvalDesvioEstandarCP;
                // When there is no short-term sigma, the lifted comparison null > 0 is false, so
                // the curve is skipped.
                if (mioHistoPref.ivblnMostrarGaussCP && lvalSigmaCP > 0)
                    lvalMax = Math.Max(lvalMax, HistoCalc.ivvalFrecuenciaNormal(0, 0, lvalSigmaCP.Value, mioUniSet.ivnumDatos, mivvalIntervalo));
                return lvalMax;
            }
        }

        /// <summary>Measures the count axis; the caller's left space grows to its width.</summary>
        public void Medir(ref double rivvalPxALaDerecha, ref double rivvalPxALaIzquierda)
        {
            if (mioUniSet == null) return;
            // These sizes are reset before each measure, since the axis takes them by ref and
            // values from an earlier pass must not be carried over.
            mivvalPxEspacioEjeYTransversal = 0; mivvalPxEspacioEjeYDerecha = 0; mivvalPxEspacioEjeYIzquierda = 0;
            mioEjeY.Medir(mioHistoPref.ivblnMostrarEjeY, 0, ivvalFrecuenciaMax, null,
                ref mivvalPxEspacioEjeYTransversal, ref mivvalPxEspacioEjeYDerecha, ref mivvalPxEspacioEjeYIzquierda);
            // The count axis is always on the left, so only the caller's left space can grow.
            if (mivvalPxEspacioEjeYTransversal > rivvalPxALaIzquierda) rivvalPxALaIzquierda = mivvalPxEspacioEjeYTransversal;
        }

        public void AsignarSchema(ColorSchema vioColorSchema)
        {
            mioHistoStyle.AsignarSchema(vioColorSchema);
            mioEjeY.AsignarSchema(vioColorSchema);
            InvalidateVisual();
        }

        #region Preferencias
        /// <summary>
        /// Each display flag writes to HistoPref and invalidates. Only ivnroClases and ioUniSet
        /// rebin the data.
        /// </summary>
        public bool ivblnMostrarHistoClases { get { return mioHistoPref.ivblnMostrarHistoClases; } set { mioHistoPref.ivblnMostrarHistoClases = value; Invalidar(); } }
        public bool ivblnMostrarPoligonoFrecuencia { get { return mioHistoPref.ivblnMostrarPoligonoFrecuencia; } set { mioHistoPref.ivblnMostrarPoligonoFrecuencia = value; Invalidar(); } }
        public bool ivblnMostrarGauss { get { return mioHistoPref.ivblnMostrarGauss; } set { mioHistoPref.ivblnMostrarGauss = value; Invalidar(); } }
        public bool ivblnMostrarGaussCP { get { return mioHistoPref.ivblnMostrarGaussCP; } set { mioHistoPref.ivblnMostrarGaussCP = value; Invalidar(); } }
        public bool ivblnMostrarEspe { get { return mioHistoPref.ivblnMostrarEspe; } set { mioHistoPref.ivblnMostrarEspe = value; Invalidar(); } }
        public bool ivblnMostrarLabelsEspe { get { return mioHistoPref.ivblnMostrarLabelsEspe; } set { mioHistoPref.ivblnMostrarLabelsEspe = value; Invalidar(); } }
        public bool ivblnMostrarMedianaQ1Q3 { get { return mioHistoPref.ivblnMostrarMedianaQ1Q3; } set { mioHistoPref.ivblnMostrarMedianaQ1Q3 = value; Invalidar(); } }
        public bool ivblnMostrarLabelsMedianaQ1Q3 { get { return mioHistoPref.ivblnMostrarLabelsMedianaQ1Q3; } set { mioHistoPref.ivblnMostrarLabelsMedianaQ1Q3 = value; Invalidar(); } }
        public bool ivblnMostrarXm2Sigma { get { return mioHistoPref.ivblnMostrarXm2Sigma; } set { mioHistoPref.ivblnMostrarXm2Sigma = value; Invalidar(); } }
        public bool ivblnMostrarLabelsXm2Sigma { get { return mioHistoPref.ivblnMostrarLabelsXm2Sigma; } set { mioHistoPref.ivblnMostrarLabelsXm2Sigma = value; Invalidar(); } }
        public bool ivblnMostrarXm3Sigma { get { return mioHistoPref.ivblnMostrarXm3Sigma; } set { mioHistoPref.ivblnMostrarXm3Sigma = value; Invalidar(); } }
        public bool ivblnMostrarLabelsXm3Sigma { get { return mioHistoPref.ivblnMostrarLabelsXm3Sigma; } set { mioHistoPref.ivblnMostrarLabelsXm3Sigma = value; Invalidar(); } }
        #endregion

        #region Lineas de referencia (shared with ProbPlot)
        /// <summary>
        /// Vertical reference lines of a UniSet: value, label and group (0 specs, 1 median/Q1/Q3,
        /// 2 Xm±2s, 3 Xm and Xm±3s).
        /// </summary>
        internal static List<Tuple<double, string, int>> coLineasRef(UniSet vioUniSet, bool vivblnEspe, bool vivblnMedianaQ1Q3, bool vivblnXm2Sigma, bool vivblnXm3Sigma)
        {
            // Lines are added in a fixed order: specs, quartiles, Xm±2s, Xm±3s, then Xm. The group
            // number picks both the pen and the label flag that AgregarLineasRef uses.
            var lco = new List<Tuple<double, string, int>>();
            double xm = vioUniSet.ivvalPromedio, s = vioUniSet.ivvalDesvioEstandarLP;
            EspeCV lioEspe = vioUniSet.ioEspeCVActual;
            // Each spec limit that has no value is left out, so a one-sided spec gives one or two
            // lines.
            if (vivblnEspe && lioEspe != null)
            {
                if (lioEspe.ivvalLIE.HasValue) lco.Add(Tuple.Create(lioEspe.ivvalLIE.Value, "LIE", 0));
                if (lioEspe.ivvalVN.HasValue) lco.Add(Tuple.Create(lioEspe.ivvalVN.Value, "VN", 0));
                if (lioEspe.ivvalLSE.HasValue) lco.Add(Tuple.Create(lioEspe.ivvalLSE.Value, "LSE", 0));
            }
            if (vivblnMedianaQ1Q3)
            {
                lco.Add(Tuple.Create(vioUniSet.ivvalQ1, "Q1", 1));
                lco.Add(Tuple.Create(vioUniSet.ivvalMediana, "Me", 1));
                lco.Add(Tuple.Create(vioUniSet.ivvalQ3, "Q3", 1));
            }
            if (vivblnXm2Sigma) { lco.Add(Tuple.Create(xm - 2 * s, "Xm-2s", 2)); lco.Add(Tuple.Create(xm + 2 * s, "Xm+2s", 2)); }
            if (vivblnXm3Sigma) { lco.Add(Tuple.Create(xm - 3 * s, "Xm-3s", 3)); lco.Add(Tuple.Create(xm + 3 * s, "Xm+3s", 3)); }
            // Xm is added once, in group 3, when either sigma band is on. So with only the 2s
            // lines shown, its label follows the 3s label flag.
            if (vivblnXm2Sigma || vivblnXm3Sigma) lco.Add(Tuple.Create(xm, "Xm", 3));
            return lco;
        }

        /// <summary>
        /// Draws the lines across vioRect at their place on the X axis; the label of a group whose
        /// flag is on goes in a box near the top, in original units.
        /// </summary>
        internal static void AgregarLineasRef(List<CyladorShape> vcoDrShapes, List<Tuple<double, string, int>> vcoLineas, bool[] vavblnLabels,
            UniSet vioUniSet, EjeContinuo vioEjeX, Rect vioRect, Pen vioPenEspe, Pen vioPenEstimadores, Typeface vioTypeFace, double vivvalFontSize)
        {
            List<Rect> lcoRectsOcupados = new List<Rect>();
            // Labels use one decimal more than the current spec's; with no spec the base is 2,
            // which gives 3 decimals.
            short lnroDecimales = vioUniSet.ioEspeCVActual != null ? vioUniSet.ioEspeCVActual.ivnroDecimales : (short)2;
            foreach (var lio in vcoLineas)
            {
                // The data value becomes a pixel through the X axis factors, pixel = A + B·value.
                double x = vioEjeX.ivvalEscA + vioEjeX.ivvalEscB * lio.Item1;
                Pen lioPen = lio.Item3 == 0 ? vioPenEspe : vioPenEstimadores;
                vcoDrShapes.Add(new DrLine(new Point(x, vioRect.Top), new Point(x, vioRect.Bottom), lioPen));
                // vavblnLabels is indexed by group, so it needs an entry for each group 0 to 3.
                if (!vavblnLabels[lio.Item3]) continue;
                // Values are kept in transformed units. AntiTransformar turns them back so the
                // label shows the original measurement and its unit.
                string lstr = string.Format("{0} {1} {2}", lio.Item2,
                    MathAux.ivstrFormatDeciAbs(vioUniSet.ioTrfDatos.AntiTransformar(lio.Item1), (short)(lnroDecimales + 1)), vioUniSet.ivcodUnid);
                // Every label first tries the top of the rect. GraficarCuadroTexto pushes it below
                // the labels already placed in this call, so labels whose lines are close end up
                // stacked.
                double lvalTop = vioRect.Top + 2;
                CyladorChartUtils.GraficarCuadroTexto(lstr, x, TextAlignment.Center, vioTypeFace, vivvalFontSize, lioPen.Brush, lioPen,
                    Brushes.White, ref lvalTop, ref lcoRectsOcupados, vcoDrShapes);
            }
        }
        #endregion

        #region ICyladorChartData
        void ICyladorChartData.CorregirExtremos(eCoordenadaCartesiana vieCoordenada, ref double rivvalDtIni, ref double rivvalDtFin)
        {
            if (mioUniSet == null) return;
            if (vieCoordenada == eCoordenadaCartesiana.Y)
            {
                // The count range always includes 0, so the bars stand on the axis's lower end.
                rivvalDtIni = Math.Min(rivvalDtIni, 0);
                rivvalDtFin = Math.Max(rivvalDtFin, ivvalFrecuenciaMax);
                return;
            }
            // The polygon reaches half a class beyond the first and last classes.
            double lvalMedia = mioHistoPref.ivblnMostrarPoligonoFrecuencia ? mivvalIntervalo / 2 : 0;
            // For example, with mivvalInicio = 10, an interval of 2 and 5 classes, the range
            // covers 10 to 20, or 9 to 21 with the polygon shown.
            rivvalDtIni = Math.Min(rivvalDtIni, mivvalInicio - lvalMedia);
            rivvalDtFin = Math.Max(rivvalDtFin, mivvalInicio + mavnumFrecuencias.Length * mivvalIntervalo + lvalMedia);
            // Each reference line that is shown also widens the X range, so no line falls outside
            // the axis.
            foreach (var lio in coLineasRef(mioUniSet, ivblnMostrarEspe, ivblnMostrarMedianaQ1Q3, ivblnMostrarXm2Sigma, ivblnMostrarXm3Sigma))
            {
                rivvalDtIni = Math.Min(rivvalDtIni, lio.Item1);
                rivvalDtFin = Math.Max(rivvalDtFin, lio.Item1);
            }
        }

        void ICyladorChartData.Arrange(Rect vioRect, double vivvalEspacioEjeYIzquierda, double vivvalEspacioEjeYDerecha, double vivvalEspacioEjeXInferior, double vivvalEspacioEjeXSuperior)
        {
            mioRectRender = vioRect;
            mcoDrShapes.Clear();
            if (mioUniSet == null) return;
            // The count axis takes the larger of the caller's left space and its own measured
            // width, capped at the rect's width. Its end margins follow the X axis spaces below
            // and above.
            double lvalAnchoEjeY = Math.Min(Math.Max(vivvalEspacioEjeYIzquierda, mivvalPxEspacioEjeYTransversal), vioRect.Width);
            mioEjeY.Arrange(mioHistoPref.ivblnMostrarEjeY, new Rect(vioRect.Left, vioRect.Top, lvalAnchoEjeY, vioRect.Height),
                Math.Max(vivvalEspacioEjeXInferior, mivvalPxEspacioEjeYIzquierda), Math.Max(vivvalEspacioEjeXSuperior, mivvalPxEspacioEjeYDerecha));

            // These factors are read after the Y axis is arranged. The X factors are whatever the
            // owner's last layout of the shared axis left in place.
            double ax = mioEjeX.ivvalEscA, bx = mioEjeX.ivvalEscB, ay = mioEjeY.ivvalEscA, by = mioEjeY.ivvalEscB;
            if (mioHistoPref.ivblnMostrarHistoClases)
            {
                for (int i = 0; i < mavnumFrecuencias.Length; i++)
                {
                    // Empty classes draw nothing; in the polygon they still show up as a point at
                    // 0.
                    if (mavnumFrecuencias[i] == 0) continue;
                    // Each bar spans its class on X, from its count down to ay, the pixel of count
                    // 0.
                    Point lioP1 = new Point(ax + bx * (mivvalInicio + i * mivvalIntervalo), ay + by * mavnumFrecuencias[i]);
                    Point lioP2 = new Point(ax + bx * (mivvalInicio + (i + 1) * mivvalIntervalo), ay);
                    DrRectangle lioDrClase = new DrRectangle(new Rect(lioP1, lioP2), mioHistoStyle.ioPenBordeClase, mioHistoStyle.ioBrushInteriorClase);
                    lioDrClase.ivvalRadious = mioHistoStyle.ivvalRadioRectClase;
                    mcoDrShapes.Add(lioDrClase);
                }
            }
            if (mioHistoPref.ivblnMostrarPoligonoFrecuencia)
            {
                // The polygon starts at count 0, half a class before the first class. It then
                // joins the class midpoints and ends at count 0, half a class past the last class,
                // where i equals Length. This gives Length + 1 segments.
                Point lioPtAnterior = new Point(ax + bx * (mivvalInicio - mivvalIntervalo / 2), ay);
                for (int i = 0; i <= mavnumFrecuencias.Length; i++)
                {
                    double lvalF = i < mavnumFrecuencias.Length ? mavnumFrecuencias[i] : 0;
                    Point lioPt = new Point(ax + bx * (mivvalInicio + (i + 0.5) * mivvalIntervalo), ay + by * lvalF);
                    mcoDrShapes.Add(new DrLine(lioPtAnterior, lioPt, mioHistoStyle.ioPenLineaPoligonoFrecuencia));
                    lioPtAnterior = lioPt;
                }
            }
            if (mioHistoPref.ivblnMostrarGauss) AgregarGauss(mioUniSet.ivvalDesvioEstandarLP, mioHistoStyle.ioPenLineaGauss);
            double? lvalSigmaCP = mioUniSet.ivvalDesvioEstandarCP;
            // A missing short-term sigma skips its curve. AgregarGauss also skips any sigma that
            // is 0 or below.
            if (mioHistoPref.ivblnMostrarGaussCP && lvalSigmaCP.HasValue) AgregarGauss(lvalSigmaCP.Value, mioHistoStyle.ioPenLineaGaussCP);

            AgregarLineasRef(mcoDrShapes, coLineasRef(mioUniSet, ivblnMostrarEspe, ivblnMostrarMedianaQ1Q3, ivblnMostrarXm2Sigma, ivblnMostrarXm3Sigma),
                new[] { ivblnMostrarLabelsEspe, ivblnMostrarLabelsMedianaQ1Q3, ivblnMostrarLabelsXm2Sigma, ivblnMostrarLabelsXm3Sigma },
                mioUniSet, mioEjeX, vioRect, mioHistoStyle.ioPenLineasEspe, mioHistoStyle.ioPenLineasEstimadores, mioHistoStyle.ioTypeFace, mioHistoStyle.ivvalFontSizeLabel);
        }

        /// <summary>Normal curve scaled to the class counts, as 100 segments across the X axis.</summary>
        private void AgregarGauss(double vivvalSigma, Pen vioPen)
        {
            if (vivvalSigma <= 0) return;
            // The curve spans the whole X axis range, not just the classes. This takes 101 points
            // with 100 equal steps between them.
            double lvalIni = mioEjeX.ivvalDtIni, lvalPaso = (mioEjeX.ivvalDtFin - lvalIni) / 100;
            Point? lioPtAnterior = null;
            for (int i = 0; i <= 100; i++)
            {
                double x = lvalIni + i * lvalPaso;
                double f = HistoCalc.ivvalFrecuenciaNormal(x, mioUniSet.ivvalPromedio, vivvalSigma, mioUniSet.ivnumDatos, mivvalIntervalo);
                Point lioPt = new Point(mioEjeX.ivvalEscA + mioEjeX.ivvalEscB * x, mioEjeY.ivvalEscA + mioEjeY.ivvalEscB * f);
                if (lioPtAnterior.HasValue) mcoDrShapes.Add(new DrLine(lioPtAnterior.Value, lioPt, vioPen));
                lioPtAnterior = lioPt;
            }
        }

        public bool RectPerteneciente(Rect vioRect) { return mioRectRender.IntersectsWith(vioRect); }

        public bool PointPerteneciente(Point vioPoint) { return mioRectRender.Contains(vioPoint); }

        /// <summary>Selects the data of every class whose span on the X axis the rect touches.</summary>
        public bool Seleccionar(Rect vioRect)
        {
            ResetSel();
            if (mioUniSet == null) return false;
            // The rect's edges are turned back into data values by inverting pixel = A + B·value.
            double lvalDesde = (vioRect.Left - mioEjeX.ivvalEscA) / mioEjeX.ivvalEscB;
            double lvalHasta = (vioRect.Right - mioEjeX.ivvalEscA) / mioEjeX.ivvalEscB;
            // Both ends are clamped to the existing classes. For example, with classes from 10 by
            // 2 and values 13.5 to 16.2, the indices are 1 and 3, and the values selected are
            // those from 12 up to, but not including, 18.
            int lidxDesde = Math.Max(0, (int)Math.Floor((lvalDesde - mivvalInicio) / mivvalIntervalo));
            int lidxHasta = Math.Min(mavnumFrecuencias.Length - 1, (int)Math.Floor((lvalHasta - mivvalInicio) / mivvalIntervalo));
            // A rect that lies wholly outside the classes leaves the indices crossed, so nothing
            // is selected.
            if (lidxDesde > lidxHasta) return false;
            double lvalIni = mivvalInicio + lidxDesde * mivvalIntervalo, lvalFin = mivvalInicio + (lidxHasta + 1) * mivvalIntervalo;
            bool lblnUltima = lidxHasta == mavnumFrecuencias.Length - 1;
            double[] lavval = mioUniSet.avvalX;
            bool lblnHay = false;
            for (int i = 0; i < lavval.Length; i++)
            {
                // Classes are closed below and open above. The last class also takes its upper
                // edge, so the largest value can still be selected.
                if (lavval[i] >= lvalIni && (lavval[i] < lvalFin || (lblnUltima && lavval[i] == lvalFin)))
                {
                    mioUniSet.AddIdxSel(i);
                    lblnHay = true;
                }
            }
            return lblnHay;
        }

        public void ResetSel()
        {
            if (mioUniSet != null) mioUniSet.ResetSel();
        }
        #endregion

        #region ICyladorDV
        public void Render(System.Drawing.Graphics vioG)
        {
            // Only the count axis is drawn here; the X axis passed in is never rendered by this
            // chart.
            if (mioHistoPref.ivblnMostrarEjeY) mioEjeY.Render(vioG);
            foreach (CyladorShape lio in mcoDrShapes) lio.Render(vioG);
        }

        public void Render(DrawingContext vioCtx)
        {
            if (mioHistoPref.ivblnMostrarEjeY) mioEjeY.Render(vioCtx);
            foreach (CyladorShape lio in mcoDrShapes) lio.Render(vioCtx);
        }

        public void Render(Siberix.Report.ICanvas vioCanvas)
        {
            if (mioHistoPref.ivblnMostrarEjeY) mioEjeY.Render(vioCanvas);
            foreach (CyladorShape lio in mcoDrShapes) lio.Render(vioCanvas);
        }

        public void Render(System.Xml.XmlWriter vioXml)
        {
            if (mioHistoPref.ivblnMostrarEjeY) mioEjeY.Render(vioXml);
            foreach (CyladorShape lio in mcoDrShapes) lio.Render(vioXml);
        }
        #endregion
    }
}
