using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Xml;
using Selriro.MileVex.UiBrDc.Stat.UniV;
using Selriro.MileVex.UiBrDc.Stat.Spc;
using Selriro.ZalsaVik.Graphics.Shapes;
using Selriro.ZalsaVik.Wpf;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    /// <summary>
    /// Histogram of a UniSet: equal-width classes over the data (HistoPref's count, else
    /// Sturges' rule), bars, frequency polygon, normal curves for the long-term and within-subgroup
    /// sigma scaled to the counts, and lines for specs, Xm±2σ/3σ and median/Q1/Q3. The X axis
    /// can be shared with the other plots of a HistoEnsamble.
    /// </summary>
    public class Histo : FrameworkElement, ICyladorDV, ICyladorChartData
    {
        private UniSet mioUniSet;
        private readonly EjeContinuo mioEjeX;
        private readonly EjeContinuo mioEjeY;
        private readonly HistoPref mioHistoPref;
        private readonly HistoStyle mioHistoStyle;
        private readonly List<CyladorShape> mcoDrShapes = new List<CyladorShape>();
        private double mivvalClaseIni, mivvalClaseAncho;
        private int[] mavnumFrec = new int[0];
        private Rect[] maoRectClases = new Rect[0];
        private Rect mioRectRender;
        private double mivvalPxEjeYTransversal, mivvalPxEjeYDerecha, mivvalPxEjeYIzquierda;
        private double mivvalPxEjeXTransversal, mivvalPxEjeXDerecha, mivvalPxEjeXIzquierda;

        public Histo(UniSet vioUniSet, EjeContinuo vioEjeX, EjeContinuo vioEjeY, HistoPref vioHistoPref, HistoStyle vioHistoStyle)
        {
            mioHistoPref = vioHistoPref ?? new HistoPref(true);
            mioHistoStyle = vioHistoStyle ?? new HistoStyle(true);
            if (vioEjeX == null)
            {
                mioEjeX = new EjeContinuo(null, null);
                mioEjeX.ieEjeOrientacion = eEjeOrientacion.HorizontalInferior;
                AddVisualChild(mioEjeX);
            }
            else
            {
                mioEjeX = vioEjeX;
                mioHistoPref.ivblnMostrarEjeX = false;
            }
            mioEjeY = vioEjeY ?? new EjeContinuo(null, null);
            mioEjeY.ieEjeOrientacion = eEjeOrientacion.VerticalIzquierdo;
            mioEjeY.ieTipoDatoTick = eTipoDatoTick.EnteroPositivo;
            if (vioEjeY == null) AddVisualChild(mioEjeY);
            ioUniSet = vioUniSet;
        }

        public UniSet ioUniSet { get { return mioUniSet; } set { mioUniSet = value; CalcularClases(); } }
        public EjeContinuo ioEjeY { get { return mioEjeY; } }
        public short ivnroClases { get { return mioHistoPref.ivnroClases; } set { mioHistoPref.ivnroClases = value; CalcularClases(); } }
        public bool ivblnMostrarHistoClases { get { return mioHistoPref.ivblnMostrarHistoClases; } set { mioHistoPref.ivblnMostrarHistoClases = value; } }
        public bool ivblnMostrarPoligonoFrecuencia { get { return mioHistoPref.ivblnMostrarPoligonoFrecuencia; } set { mioHistoPref.ivblnMostrarPoligonoFrecuencia = value; } }
        public bool ivblnMostrarGauss { get { return mioHistoPref.ivblnMostrarGauss; } set { mioHistoPref.ivblnMostrarGauss = value; } }
        public bool ivblnMostrarGaussCP { get { return mioHistoPref.ivblnMostrarGaussCP; } set { mioHistoPref.ivblnMostrarGaussCP = value; } }
        public bool ivblnMostrarEspe { get { return mioHistoPref.ivblnMostrarEspe; } set { mioHistoPref.ivblnMostrarEspe = value; } }
        public bool ivblnMostrarLabelsEspe { get { return mioHistoPref.ivblnMostrarLabelsEspe; } set { mioHistoPref.ivblnMostrarLabelsEspe = value; } }
        public bool ivblnMostrarMedianaQ1Q3 { get { return mioHistoPref.ivblnMostrarMedianaQ1Q3; } set { mioHistoPref.ivblnMostrarMedianaQ1Q3 = value; } }
        public bool ivblnMostrarLabelsMedianaQ1Q3 { get { return mioHistoPref.ivblnMostrarLabelsMedianaQ1Q3; } set { mioHistoPref.ivblnMostrarLabelsMedianaQ1Q3 = value; } }
        public bool ivblnMostrarXm2Sigma { get { return mioHistoPref.ivblnMostrarXm2Sigma; } set { mioHistoPref.ivblnMostrarXm2Sigma = value; } }
        public bool ivblnMostrarLabelsXm2Sigma { get { return mioHistoPref.ivblnMostrarLabelsXm2Sigma; } set { mioHistoPref.ivblnMostrarLabelsXm2Sigma = value; } }
        public bool ivblnMostrarXm3Sigma { get { return mioHistoPref.ivblnMostrarXm3Sigma; } set { mioHistoPref.ivblnMostrarXm3Sigma = value; } }
        public bool ivblnMostrarLabelsXm3Sigma { get { return mioHistoPref.ivblnMostrarLabelsXm3Sigma; } set { mioHistoPref.ivblnMostrarLabelsXm3Sigma = value; } }

        public void AsignarSchema(ColorSchema vioColorSchema)
        {
            mioHistoStyle.AsignarSchema(vioColorSchema);
            if (mioHistoPref.ivblnMostrarEjeX) mioEjeX.AsignarSchema(vioColorSchema);
            mioEjeY.AsignarSchema(vioColorSchema);
        }

        private void CalcularClases()
        {
            int n = mioUniSet == null ? 0 : mioUniSet.ivnumDatos;
            if (n == 0) { mavnumFrec = new int[0]; return; }
            double min = mioUniSet.ivvalMinSoloDatos, max = mioUniSet.ivvalMaxSoloDatos;
            int k = mioHistoPref.ivnroClases > 0 ? mioHistoPref.ivnroClases : (int)Math.Ceiling(Math.Log(n, 2) + 1);
            mivvalClaseIni = min;
            mivvalClaseAncho = max > min ? (max - min) / k : 1;
            mavnumFrec = new int[k];
            double[] avval = mioUniSet.avvalX;
            for (int i = 0; i < n; i++) mavnumFrec[Clase(avval[i])]++;
        }

        private int Clase(double vivval)
        {
            return Math.Max(0, Math.Min(mavnumFrec.Length - 1, (int)Math.Floor((vivval - mivvalClaseIni) / mivvalClaseAncho)));
        }

        private double ivvalFrecMax
        {
            get
            {
                double max = 1;
                foreach (int f in mavnumFrec) max = Math.Max(max, f);
                if (mioUniSet != null && mioUniSet.ivnumDatos > 1 && mioUniSet.ivvalDesvioEstandarLP > 0)
                    max = Math.Max(max, mioUniSet.ivnumDatos * mivvalClaseAncho / (mioUniSet.ivvalDesvioEstandarLP * Math.Sqrt(2 * Math.PI)));
                return max;
            }
        }

        public void Medir(ref double rivvalPxALaDerecha, ref double rivvalPxALaIzquierda)
        {
            if (mioHistoPref.ivblnMostrarEjeY)
            {
                mioEjeY.Medir(true, 0, ivvalFrecMax, null, ref mivvalPxEjeYTransversal, ref mivvalPxEjeYDerecha, ref mivvalPxEjeYIzquierda);
                if (mivvalPxEjeYTransversal > rivvalPxALaIzquierda) rivvalPxALaIzquierda = mivvalPxEjeYTransversal;
            }
            if (mioHistoPref.ivblnMostrarEjeX && mioUniSet != null)
            {
                double ini = double.PositiveInfinity, fin = double.NegativeInfinity;
                CorregirExtremos(eCoordenadaCartesiana.X, ref ini, ref fin);
                mivvalPxEjeXIzquierda = mivvalPxEjeYTransversal;
                mioEjeX.Medir(true, ini, fin, mioUniSet.ioTrfDatos, ref mivvalPxEjeXTransversal, ref mivvalPxEjeXDerecha, ref mivvalPxEjeXIzquierda);
            }
        }

        public void CorregirExtremos(eCoordenadaCartesiana vieCoordenada, ref double rivvalDtIni, ref double rivvalDtFin)
        {
            if (mioUniSet == null || mavnumFrec.Length == 0) return;
            if (vieCoordenada == eCoordenadaCartesiana.Y)
            {
                rivvalDtIni = Math.Min(rivvalDtIni, 0);
                rivvalDtFin = Math.Max(rivvalDtFin, ivvalFrecMax);
                return;
            }
            rivvalDtIni = Math.Min(rivvalDtIni, mivvalClaseIni);
            rivvalDtFin = Math.Max(rivvalDtFin, mivvalClaseIni + mivvalClaseAncho * mavnumFrec.Length);
            foreach (double? v in ValoresEspe())
            {
                rivvalDtIni = Math.Min(rivvalDtIni, v.Value);
                rivvalDtFin = Math.Max(rivvalDtFin, v.Value);
            }
        }

        private IEnumerable<double?> ValoresEspe()
        {
            EspeCV lo = mioUniSet.ioEspeCVActual;
            if (!mioHistoPref.ivblnMostrarEspe || lo == null) yield break;
            if (lo.ivvalLIE.HasValue) yield return lo.ivvalLIE;
            if (lo.ivvalVN.HasValue) yield return lo.ivvalVN;
            if (lo.ivvalLSE.HasValue) yield return lo.ivvalLSE;
        }

        public void Arrange(Rect vioRect, double vivvalEspacioEjeYIzquierda, double vivvalEspacioEjeYDerecha, double vivvalEspacioEjeXInferior, double vivvalEspacioEjeXSuperior)
        {
            mioRectRender = vioRect;
            mcoDrShapes.Clear();
            if (mioUniSet == null || mavnumFrec.Length == 0) return;
            double izq = Math.Max(vivvalEspacioEjeYIzquierda, mivvalPxEjeYTransversal);
            double inf = vivvalEspacioEjeXInferior;
            if (mioHistoPref.ivblnMostrarEjeX)
            {
                inf = Math.Min(vioRect.Height, Math.Max(inf, mivvalPxEjeXTransversal));
                mioEjeX.Arrange(true, new Rect(vioRect.Left, vioRect.Bottom - inf, vioRect.Width, inf), izq, vivvalEspacioEjeYDerecha);
            }
            mioEjeY.Arrange(mioHistoPref.ivblnMostrarEjeY, new Rect(vioRect.Left, vioRect.Top, Math.Min(vioRect.Width, izq), vioRect.Height), inf, vivvalEspacioEjeXSuperior);

            double xA = mioEjeX.ivvalEscA, xB = mioEjeX.ivvalEscB, yA = mioEjeY.ivvalEscA, yB = mioEjeY.ivvalEscB;
            Func<double, double, Point> Pt = (x, f) => new Point(xA + xB * x, yA + yB * f);
            maoRectClases = new Rect[mavnumFrec.Length];
            for (int i = 0; i < mavnumFrec.Length; i++)
            {
                double x0 = mivvalClaseIni + i * mivvalClaseAncho;
                maoRectClases[i] = new Rect(Pt(x0, 0), Pt(x0 + mivvalClaseAncho, mavnumFrec[i]));
                if (mioHistoPref.ivblnMostrarHistoClases && mavnumFrec[i] > 0)
                    mcoDrShapes.Add(new DrRectangle(maoRectClases[i], mioHistoStyle.ioPenBordeClase, ClaseSeleccionada(i) ? mioHistoStyle.ioBrushInteriorClaseSel : mioHistoStyle.ioBrushInteriorClase));
            }
            if (mioHistoPref.ivblnMostrarPoligonoFrecuencia)
            {
                Point lpt = Pt(mivvalClaseIni - mivvalClaseAncho / 2, 0);
                for (int i = 0; i <= mavnumFrec.Length; i++)
                {
                    Point lptSig = Pt(mivvalClaseIni + (i + 0.5) * mivvalClaseAncho, i < mavnumFrec.Length ? mavnumFrec[i] : 0);
                    mcoDrShapes.Add(new DrLine(lpt, lptSig, mioHistoStyle.ioPenLineaPoligonoFrecuencia));
                    lpt = lptSig;
                }
            }
            double xm = mioUniSet.ivvalPromedio, sLP = mioUniSet.ivvalDesvioEstandarLP;
            if (mioHistoPref.ivblnMostrarGauss) AgregarGauss(xm, sLP, mioHistoStyle.ioPenLineaGauss, Pt);
            if (mioHistoPref.ivblnMostrarGaussCP && mioUniSet.ivvalDesvioEstandarCP.HasValue) AgregarGauss(xm, mioUniSet.ivvalDesvioEstandarCP.Value, mioHistoStyle.ioPenLineaGaussCP, Pt);
            double fMax = ivvalFrecMax;
            foreach (double? v in ValoresEspe()) mcoDrShapes.Add(new DrLine(Pt(v.Value, 0), Pt(v.Value, fMax), mioHistoStyle.ioPenLineasEspe));
            List<double> lcoEstim = new List<double>();
            if (mioHistoPref.ivblnMostrarXm2Sigma) lcoEstim.AddRange(new[] { xm - 2 * sLP, xm + 2 * sLP });
            if (mioHistoPref.ivblnMostrarXm3Sigma) lcoEstim.AddRange(new[] { xm - 3 * sLP, xm + 3 * sLP });
            if (mioHistoPref.ivblnMostrarMedianaQ1Q3) lcoEstim.AddRange(new[] { mioUniSet.ivvalQ1, mioUniSet.ivvalMediana, mioUniSet.ivvalQ3 });
            foreach (double v in lcoEstim) mcoDrShapes.Add(new DrLine(Pt(v, 0), Pt(v, fMax), mioHistoStyle.ioPenLineasEstimadores));
        }

        // Normal density times n and class width, so the curve sits on the bars' scale.
        private void AgregarGauss(double vivvalXm, double vivvalSigma, Pen vioPen, Func<double, double, Point> Pt)
        {
            if (vivvalSigma <= 0) return;
            double k = mioUniSet.ivnumDatos * mivvalClaseAncho / (vivvalSigma * Math.Sqrt(2 * Math.PI));
            Point lpt = new Point();
            for (int i = 0; i <= 60; i++)
            {
                double x = vivvalXm - 4 * vivvalSigma + i * 8 * vivvalSigma / 60;
                Point lptSig = Pt(x, k * Math.Exp(-0.5 * Math.Pow((x - vivvalXm) / vivvalSigma, 2)));
                if (i > 0) mcoDrShapes.Add(new DrLine(lpt, lptSig, vioPen));
                lpt = lptSig;
            }
        }

        private bool ClaseSeleccionada(int vivnumClase)
        {
            foreach (int idx in mioUniSet.cvnumIdxSel)
                if (Clase(mioUniSet.avvalX[idx]) == vivnumClase) return true;
            return false;
        }

        public bool RectPerteneciente(Rect vioRect) { return mioRectRender.IntersectsWith(vioRect); }
        public bool PointPerteneciente(Point vioPoint) { return mioRectRender.Contains(vioPoint); }

        /// <summary>Selects the data of every bar that the rect touches.</summary>
        public bool Seleccionar(Rect vioRect)
        {
            bool lbln = false;
            for (int i = 0; i < maoRectClases.Length; i++)
            {
                if (mavnumFrec[i] == 0 || !maoRectClases[i].IntersectsWith(vioRect)) continue;
                for (int idx = 0; idx < mioUniSet.ivnumDatos; idx++)
                    if (Clase(mioUniSet.avvalX[idx]) == i && !mioUniSet.cvnumIdxSel.Contains(idx)) mioUniSet.cvnumIdxSel.Add(idx);
                lbln = true;
            }
            return lbln;
        }

        public void ResetSel() { if (mioUniSet != null) mioUniSet.cvnumIdxSel.Clear(); }

        public void Render(System.Drawing.Graphics vioG)
        {
            if (mioHistoPref.ivblnMostrarEjeX) mioEjeX.Render(vioG);
            if (mioHistoPref.ivblnMostrarEjeY) mioEjeY.Render(vioG);
            foreach (CyladorShape lo in mcoDrShapes) lo.Render(vioG);
        }

        public void Render(DrawingContext vioCtx)
        {
            if (mioHistoPref.ivblnMostrarEjeX) mioEjeX.Render(vioCtx);
            if (mioHistoPref.ivblnMostrarEjeY) mioEjeY.Render(vioCtx);
            foreach (CyladorShape lo in mcoDrShapes) lo.Render(vioCtx);
        }

        public void Render(Siberix.Report.ICanvas vioCanvas)
        {
            if (mioHistoPref.ivblnMostrarEjeX) mioEjeX.Render(vioCanvas);
            if (mioHistoPref.ivblnMostrarEjeY) mioEjeY.Render(vioCanvas);
            foreach (CyladorShape lo in mcoDrShapes) lo.Render(vioCanvas);
        }

        public void Render(XmlWriter vioXml)
        {
            if (mioHistoPref.ivblnMostrarEjeX) mioEjeX.Render(vioXml);
            if (mioHistoPref.ivblnMostrarEjeY) mioEjeY.Render(vioXml);
            foreach (CyladorShape lo in mcoDrShapes) lo.Render(vioXml);
        }
    }
}
