using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Xml;
using Selriro.MileVex.UiBrDc.Stat.UniV;
using Selriro.MileVex.UiBrDc.Stat.Spc;
using Selriro.ZalsaVik.Graphics.Shapes;
using Selriro.ZalsaVik.Wpf;
using Selriro.MileVex.UiBrDc.GenFunc;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    /// <summary>
    /// Normal probability plot of a UniSet: each ordered datum against the normal quantile of
    /// its plotting position ((i - a) / (n + 1 - 2a) with a the rank adjustment, or Filliben's
    /// positions), with the least-squares line and the lines for specs, Xm±2σ/3σ and
    /// median/Q1/Q3. The X axis can be shared with the other plots of a HistoEnsamble.
    /// </summary>
    public class ProbPlot : FrameworkElement, ICyladorDV, ICyladorChartData
    {
        private UniSet mioUniSet;
        private readonly EjeContinuo mioEjeX;
        private readonly EjeContinuo mioEjeY;
        private readonly ProbPlotPref mioProbPlotPref;
        private readonly ProbPlotStyle mioProbPlotStyle;
        private readonly List<CyladorShape> mcoDrShapes = new List<CyladorShape>();
        private readonly List<Point> mcoPtsDibujados = new List<Point>();
        private double[] mavvalX = new double[0], mavvalZ = new double[0];
        private Rect mioRectRender;
        private double mivvalPxEjeYTransversal, mivvalPxEjeYDerecha, mivvalPxEjeYIzquierda;
        private double mivvalPxEjeXTransversal, mivvalPxEjeXDerecha, mivvalPxEjeXIzquierda;

        public ProbPlot(UniSet vioUniSet, EjeContinuo vioEjeX, EjeContinuo vioEjeY, ProbPlotPref vioProbPlotPref, ProbPlotStyle vioProbPlotStyle)
        {
            mioProbPlotPref = vioProbPlotPref ?? new ProbPlotPref(true);
            mioProbPlotStyle = vioProbPlotStyle ?? new ProbPlotStyle(true);
            if (vioEjeX == null)
            {
                mioEjeX = new EjeContinuo(null, null);
                mioEjeX.ieEjeOrientacion = eEjeOrientacion.HorizontalInferior;
                AddVisualChild(mioEjeX);
            }
            else
            {
                mioEjeX = vioEjeX;
                mioProbPlotPref.ivblnMostrarEjeX = false;
            }
            mioEjeY = vioEjeY ?? new EjeContinuo(null, null);
            mioEjeY.ieEjeOrientacion = eEjeOrientacion.VerticalIzquierdo;
            if (vioEjeY == null) AddVisualChild(mioEjeY);
            ioUniSet = vioUniSet;
        }

        public UniSet ioUniSet { get { return mioUniSet; } set { mioUniSet = value; CalcularPosiciones(); } }
        public EjeContinuo ioEjeY { get { return mioEjeY; } }
        public bool ivblnMostrarLineaRegresion { get { return mioProbPlotPref.ivblnMostrarLineaRegresion; } set { mioProbPlotPref.ivblnMostrarLineaRegresion = value; } }
        public bool ivblnMostrarEspe { get { return mioProbPlotPref.ivblnMostrarEspe; } set { mioProbPlotPref.ivblnMostrarEspe = value; } }
        public bool ivblnMostrarMedianaQ1Q3 { get { return mioProbPlotPref.ivblnMostrarMedianaQ1Q3; } set { mioProbPlotPref.ivblnMostrarMedianaQ1Q3 = value; } }
        public bool ivblnMostrarXm2Sigma { get { return mioProbPlotPref.ivblnMostrarXm2Sigma; } set { mioProbPlotPref.ivblnMostrarXm2Sigma = value; } }
        public bool ivblnMostrarXm3Sigma { get { return mioProbPlotPref.ivblnMostrarXm3Sigma; } set { mioProbPlotPref.ivblnMostrarXm3Sigma = value; } }

        public void AsignarSchema(ColorSchema vioColorSchema)
        {
            mioProbPlotStyle.AsignarSchema(vioColorSchema);
            if (mioProbPlotPref.ivblnMostrarEjeX) mioEjeX.AsignarSchema(vioColorSchema);
            mioEjeY.AsignarSchema(vioColorSchema);
        }

        private void CalcularPosiciones()
        {
            int n = mioUniSet == null ? 0 : mioUniSet.ivnumDatos;
            mavvalX = new double[n];
            mavvalZ = new double[n];
            if (n == 0) return;
            Array.Copy(mioUniSet.avvalXOrdenadas, mavvalX, n);
            double a = mioProbPlotPref.ivvalRankAdjustment;
            for (int i = 1; i <= n; i++)
            {
                double p;
                if (mioProbPlotPref.ivblnCorreccionFilliben)
                    p = i == n ? Math.Pow(0.5, 1.0 / n) : i == 1 ? 1 - Math.Pow(0.5, 1.0 / n) : (i - 0.3175) / (n + 0.365);
                else
                    p = (i - a) / (n + 1 - 2 * a);
                mavvalZ[i - 1] = Distributions.Instancia.normal_01_cdf_inv(p);
            }
        }

        public void Medir(ref double rivvalPxALaDerecha, ref double rivvalPxALaIzquierda)
        {
            double zIni = 0, zFin = 0;
            CorregirExtremos(eCoordenadaCartesiana.Y, ref zIni, ref zFin);
            if (mioProbPlotPref.ivblnMostrarEjeY)
            {
                mioEjeY.Medir(true, zIni, zFin, null, ref mivvalPxEjeYTransversal, ref mivvalPxEjeYDerecha, ref mivvalPxEjeYIzquierda);
                if (mivvalPxEjeYTransversal > rivvalPxALaIzquierda) rivvalPxALaIzquierda = mivvalPxEjeYTransversal;
            }
            if (mioProbPlotPref.ivblnMostrarEjeX && mavvalX.Length > 0)
            {
                double ini = double.PositiveInfinity, fin = double.NegativeInfinity;
                CorregirExtremos(eCoordenadaCartesiana.X, ref ini, ref fin);
                mivvalPxEjeXIzquierda = mivvalPxEjeYTransversal;
                mioEjeX.Medir(true, ini, fin, mioUniSet.ioTrfDatos, ref mivvalPxEjeXTransversal, ref mivvalPxEjeXDerecha, ref mivvalPxEjeXIzquierda);
            }
        }

        public void CorregirExtremos(eCoordenadaCartesiana vieCoordenada, ref double rivvalDtIni, ref double rivvalDtFin)
        {
            int n = mavvalX.Length;
            if (n == 0) return;
            if (vieCoordenada == eCoordenadaCartesiana.Y)
            {
                rivvalDtIni = Math.Min(rivvalDtIni, mavvalZ[0]);
                rivvalDtFin = Math.Max(rivvalDtFin, mavvalZ[n - 1]);
                return;
            }
            rivvalDtIni = Math.Min(rivvalDtIni, mavvalX[0]);
            rivvalDtFin = Math.Max(rivvalDtFin, mavvalX[n - 1]);
            foreach (double? v in ValoresEspe())
            {
                rivvalDtIni = Math.Min(rivvalDtIni, v.Value);
                rivvalDtFin = Math.Max(rivvalDtFin, v.Value);
            }
        }

        private IEnumerable<double?> ValoresEspe()
        {
            EspeCV lo = mioUniSet.ioEspeCVActual;
            if (!mioProbPlotPref.ivblnMostrarEspe || lo == null) yield break;
            if (lo.ivvalLIE.HasValue) yield return lo.ivvalLIE;
            if (lo.ivvalVN.HasValue) yield return lo.ivvalVN;
            if (lo.ivvalLSE.HasValue) yield return lo.ivvalLSE;
        }

        public void Arrange(Rect vioRect, double vivvalEspacioEjeYIzquierda, double vivvalEspacioEjeYDerecha, double vivvalEspacioEjeXInferior, double vivvalEspacioEjeXSuperior)
        {
            mioRectRender = vioRect;
            mcoDrShapes.Clear();
            mcoPtsDibujados.Clear();
            int n = mavvalX.Length;
            if (n == 0) return;
            double izq = Math.Max(vivvalEspacioEjeYIzquierda, mivvalPxEjeYTransversal);
            double inf = vivvalEspacioEjeXInferior;
            if (mioProbPlotPref.ivblnMostrarEjeX)
            {
                inf = Math.Min(vioRect.Height, Math.Max(inf, mivvalPxEjeXTransversal));
                mioEjeX.Arrange(true, new Rect(vioRect.Left, vioRect.Bottom - inf, vioRect.Width, inf), izq, vivvalEspacioEjeYDerecha);
            }
            mioEjeY.Arrange(mioProbPlotPref.ivblnMostrarEjeY, new Rect(vioRect.Left, vioRect.Top, Math.Min(vioRect.Width, izq), vioRect.Height), inf, vivvalEspacioEjeXSuperior);

            double xA = mioEjeX.ivvalEscA, xB = mioEjeX.ivvalEscB, yA = mioEjeY.ivvalEscA, yB = mioEjeY.ivvalEscB;
            Func<double, double, Point> Pt = (x, z) => new Point(xA + xB * x, yA + yB * z);
            double zIni = mavvalZ[0], zFin = mavvalZ[n - 1];
            foreach (double? v in ValoresEspe()) mcoDrShapes.Add(new DrLine(Pt(v.Value, zIni), Pt(v.Value, zFin), mioProbPlotStyle.ioPenLineasEspe));
            double xm = mioUniSet.ivvalPromedio, sLP = mioUniSet.ivvalDesvioEstandarLP;
            List<double> lcoEstim = new List<double>();
            if (mioProbPlotPref.ivblnMostrarXm2Sigma) lcoEstim.AddRange(new[] { xm - 2 * sLP, xm + 2 * sLP });
            if (mioProbPlotPref.ivblnMostrarXm3Sigma) lcoEstim.AddRange(new[] { xm - 3 * sLP, xm + 3 * sLP });
            if (mioProbPlotPref.ivblnMostrarMedianaQ1Q3) lcoEstim.AddRange(new[] { mioUniSet.ivvalQ1, mioUniSet.ivvalMediana, mioUniSet.ivvalQ3 });
            foreach (double v in lcoEstim) mcoDrShapes.Add(new DrLine(Pt(v, zIni), Pt(v, zFin), mioProbPlotStyle.ioPenLineasEstimadores));
            if (mioProbPlotPref.ivblnMostrarLineaRegresion && n > 1)
            {
                // Least squares of z on x, drawn across the data.
                double mx = 0, mz = 0, sxz = 0, sxx = 0;
                for (int i = 0; i < n; i++) { mx += mavvalX[i]; mz += mavvalZ[i]; }
                mx /= n; mz /= n;
                for (int i = 0; i < n; i++) { sxz += (mavvalX[i] - mx) * (mavvalZ[i] - mz); sxx += (mavvalX[i] - mx) * (mavvalX[i] - mx); }
                double b = sxx > 0 ? sxz / sxx : 0;
                mcoDrShapes.Add(new DrLine(Pt(mavvalX[0], mz + b * (mavvalX[0] - mx)), Pt(mavvalX[n - 1], mz + b * (mavvalX[n - 1] - mx)), mioProbPlotStyle.ioPenLineaRegresion));
            }
            for (int i = 0; i < n; i++)
            {
                Point lpt = Pt(mavvalX[i], mavvalZ[i]);
                mcoPtsDibujados.Add(lpt);
                mcoDrShapes.Add(new DrPoint(lpt, mioProbPlotStyle.ieTipoDrPoint, mioProbPlotStyle.ioPenBordePunto, mioProbPlotStyle.ioBrushInteriorPunto, mioProbPlotStyle.ivvalAnchoTotalPunto));
            }
        }

        public bool RectPerteneciente(Rect vioRect) { return mioRectRender.IntersectsWith(vioRect); }
        public bool PointPerteneciente(Point vioPoint) { return mioRectRender.Contains(vioPoint); }

        /// <summary>Selects the data whose points lie in the rect.</summary>
        public bool Seleccionar(Rect vioRect)
        {
            bool lbln = false;
            double[] avval = mioUniSet.avvalX;
            for (int i = 0; i < mcoPtsDibujados.Count; i++)
            {
                if (!vioRect.Contains(mcoPtsDibujados[i])) continue;
                for (int idx = 0; idx < mioUniSet.ivnumDatos; idx++)
                    if (avval[idx] == mavvalX[i] && !mioUniSet.cvnumIdxSel.Contains(idx)) { mioUniSet.cvnumIdxSel.Add(idx); break; }
                lbln = true;
            }
            return lbln;
        }

        public void ResetSel() { if (mioUniSet != null) mioUniSet.cvnumIdxSel.Clear(); }

        public void Render(System.Drawing.Graphics vioG)
        {
            if (mioProbPlotPref.ivblnMostrarEjeX) mioEjeX.Render(vioG);
            if (mioProbPlotPref.ivblnMostrarEjeY) mioEjeY.Render(vioG);
            foreach (CyladorShape lo in mcoDrShapes) lo.Render(vioG);
        }

        public void Render(DrawingContext vioCtx)
        {
            if (mioProbPlotPref.ivblnMostrarEjeX) mioEjeX.Render(vioCtx);
            if (mioProbPlotPref.ivblnMostrarEjeY) mioEjeY.Render(vioCtx);
            foreach (CyladorShape lo in mcoDrShapes) lo.Render(vioCtx);
        }

        public void Render(Siberix.Report.ICanvas vioCanvas)
        {
            if (mioProbPlotPref.ivblnMostrarEjeX) mioEjeX.Render(vioCanvas);
            if (mioProbPlotPref.ivblnMostrarEjeY) mioEjeY.Render(vioCanvas);
            foreach (CyladorShape lo in mcoDrShapes) lo.Render(vioCanvas);
        }

        public void Render(XmlWriter vioXml)
        {
            if (mioProbPlotPref.ivblnMostrarEjeX) mioEjeX.Render(vioXml);
            if (mioProbPlotPref.ivblnMostrarEjeY) mioEjeY.Render(vioXml);
            foreach (CyladorShape lo in mcoDrShapes) lo.Render(vioXml);
        }
    }
}
