using System;
using Selriro.MileVex.UiBrDc.GenFunc;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    /// <summary>
    /// Plain arithmetic of the histogram (classes and frequencies, normal curve) and of the normal
    /// probability plot (scores and regression line). Touches no WPF type.
    /// </summary>
    public static class HistoCalc
    {
        /// <summary>
        /// Classes of the data: vivnroClases of them (Sturges' 1 + ceil(log2 n) when not above 0),
        /// from the minimum; with vivvalIntervalo above 0 the classes start at vivvalInicio and are
        /// that wide, and as many as reach the maximum. A value on a border goes to the upper class,
        /// the maximum to the last; values outside the classes are not counted.
        /// </summary>
        public static int[] avnumFrecuencias(double[] vavval, int vivnroClases, double vivvalInicio, double vivvalIntervalo,
            out double rivvalInicio, out double rivvalIntervalo)
        {
            double lvalMin = double.MaxValue, lvalMax = double.MinValue;
            foreach (double lval in vavval) { lvalMin = Math.Min(lvalMin, lval); lvalMax = Math.Max(lvalMax, lval); }
            if (vavval.Length == 0) { lvalMin = 0; lvalMax = 0; }
            int lnroClases = vivnroClases;
            if (vivvalIntervalo > 0)
            {
                rivvalInicio = vivvalInicio;
                rivvalIntervalo = vivvalIntervalo;
                lnroClases = Math.Max(1, (int)Math.Ceiling((lvalMax - rivvalInicio) / rivvalIntervalo));
            }
            else
            {
                if (lnroClases <= 0) lnroClases = vavval.Length < 2 ? 1 : 1 + (int)Math.Ceiling(Math.Log(vavval.Length, 2));
                rivvalInicio = lvalMin;
                rivvalIntervalo = (lvalMax - lvalMin) / lnroClases;
                // All values equal: one class of width 1 centred on them.
                if (rivvalIntervalo == 0) { lnroClases = 1; rivvalIntervalo = 1; rivvalInicio = lvalMin - 0.5; }
            }
            int[] lavnum = new int[lnroClases];
            foreach (double lval in vavval)
            {
                int lidx = (int)Math.Floor((lval - rivvalInicio) / rivvalIntervalo);
                if (lidx == lnroClases) lidx--;
                if (lidx >= 0 && lidx < lnroClases) lavnum[lidx]++;
            }
            return lavnum;
        }

        /// <summary>Expected count of a class of width vivvalIntervalo centred at x, for n normal data.</summary>
        public static double ivvalFrecuenciaNormal(double x, double vivvalXm, double vivvalSigma, int vivnumDatos, double vivvalIntervalo)
        {
            double z = (x - vivvalXm) / vivvalSigma;
            return vivnumDatos * vivvalIntervalo * Math.Exp(-z * z / 2) / (vivvalSigma * Math.Sqrt(2 * Math.PI));
        }

        /// <summary>
        /// Normal scores of the sorted data: z = Φ⁻¹((i − a)/(n + 1 − 2a)) for rank i, a the rank
        /// adjustment (0.375 is Blom's); with vivblnFilliben the order-statistic medians of Filliben.
        /// </summary>
        public static double[] avvalZ(int vivnumDatos, double vivvalRankAdjustment, bool vivblnFilliben)
        {
            double[] lavz = new double[vivnumDatos];
            for (int i = 1; i <= vivnumDatos; i++)
            {
                double p;
                if (vivblnFilliben)
                {
                    double lvalPn = Math.Pow(0.5, 1.0 / vivnumDatos);
                    if (i == vivnumDatos) p = lvalPn;
                    else if (i == 1) p = 1 - lvalPn;
                    else p = (i - 0.3175) / (vivnumDatos + 0.365);
                }
                else p = (i - vivvalRankAdjustment) / (vivnumDatos + 1 - 2 * vivvalRankAdjustment);
                lavz[i - 1] = Distributions.Instancia.normal_01_cdf_inv(p);
            }
            return lavz;
        }

        /// <summary>Least-squares line z = rivvalA + rivvalB·x; false when x does not vary.</summary>
        public static bool Regresion(double[] vavvalX, double[] vavvalZ, out double rivvalA, out double rivvalB)
        {
            int n = vavvalX.Length;
            double lvalXm = 0, lvalZm = 0, lvalSxz = 0, lvalSxx = 0;
            for (int i = 0; i < n; i++) { lvalXm += vavvalX[i] / n; lvalZm += vavvalZ[i] / n; }
            for (int i = 0; i < n; i++)
            {
                lvalSxz += (vavvalX[i] - lvalXm) * (vavvalZ[i] - lvalZm);
                lvalSxx += (vavvalX[i] - lvalXm) * (vavvalX[i] - lvalXm);
            }
            rivvalB = lvalSxx == 0 ? 0 : lvalSxz / lvalSxx;
            rivvalA = lvalZm - rivvalB * lvalXm;
            return lvalSxx != 0;
        }
    }
}
