using System.Collections.Generic;
using MathNet.Numerics.Distributions;
using Selriro.MileVex.UiBrDc.Math;

namespace Selriro.MileVex.UiBrDc.Stat.Spc
{
    public static class CyladorStatUtils
    {
        /// <summary>
        /// Promedio y desvío (máxima verosimilitud, normal) de datos con censura: un dato censurado a
        /// izquierda vale menos que lo registrado, uno a derecha más. Algoritmo EM desde el promedio
        /// y desvío de todos los datos; rivnumIteraciones devuelve las iteraciones hechas.
        /// </summary>
        public static void DeterminarXmSdeDatosCensurados(double[] vavvalX, Dictionary<int, eTipoCensura> vcvnumIdxCensurados,
            out double rivvalXm, out double rivvalS, out double rivnumIteraciones)
        {
            int n = vavvalX.Length;
            double lvalSum = 0, lvalSum2 = 0;
            foreach (double x in vavvalX) { lvalSum += x; lvalSum2 += x * x; }
            rivvalXm = lvalSum / n;
            rivvalS = System.Math.Sqrt(System.Math.Max(lvalSum2 / n - rivvalXm * rivvalXm, 0));
            rivnumIteraciones = 0;
            while (rivvalS > 0 && rivnumIteraciones < 500)
            {
                rivnumIteraciones++;
                double lvalE1 = 0, lvalE2 = 0;
                for (int i = 0; i < n; i++)
                {
                    double c = vavvalX[i];
                    eTipoCensura lie;
                    if (!vcvnumIdxCensurados.TryGetValue(i, out lie) || lie == eTipoCensura.NoCensurado)
                    {
                        lvalE1 += c; lvalE2 += c * c;
                        continue;
                    }
                    // Esperanzas truncadas: E[X | X > c] = μ + σλ, E[X² | X > c] = μ² + σ² + σ(c + μ)λ.
                    double z = (c - rivvalXm) / rivvalS;
                    double lvalLambda = lie == eTipoCensura.Derecha
                        ? Normal.PDF(0, 1, z) / System.Math.Max(1 - Normal.CDF(0, 1, z), 1E-300)
                        : -Normal.PDF(0, 1, z) / System.Math.Max(Normal.CDF(0, 1, z), 1E-300);
                    lvalE1 += rivvalXm + rivvalS * lvalLambda;
                    lvalE2 += rivvalXm * rivvalXm + rivvalS * rivvalS + rivvalS * (c + rivvalXm) * lvalLambda;
                }
                double lvalXm = lvalE1 / n;
                double lvalS = System.Math.Sqrt(System.Math.Max(lvalE2 / n - lvalXm * lvalXm, 0));
                bool lblnConverge = System.Math.Abs(lvalXm - rivvalXm) + System.Math.Abs(lvalS - rivvalS) < 1E-10 * (1 + System.Math.Abs(lvalXm) + lvalS);
                rivvalXm = lvalXm;
                rivvalS = lvalS;
                if (lblnConverge) break;
            }
        }
    }
}
