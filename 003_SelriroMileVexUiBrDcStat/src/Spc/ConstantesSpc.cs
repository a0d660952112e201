using MathNet.Numerics;
using MathNet.Numerics.Distributions;

namespace Selriro.MileVex.UiBrDc.Stat.Spc
{
    /// <summary>
    /// Constantes de cartas de control para subgrupos de n observaciones: d2 y d3 (rango) de la
    /// tabla estándar hasta n = 25; más allá d2 por integración y d3 por aproximación polinómica; c4 (desvío) exacto.
    /// n menor que 2 da NaN.
    /// </summary>
    public static class ConstantesSpc
    {
        private static readonly double[] mavvald2 = { 1.128, 1.693, 2.059, 2.326, 2.534, 2.704, 2.847, 2.970, 3.078, 3.173, 3.258, 3.336,
            3.407, 3.472, 3.532, 3.588, 3.640, 3.689, 3.735, 3.778, 3.819, 3.858, 3.895, 3.931 };
        private static readonly double[] mavvald3 = { 0.853, 0.888, 0.880, 0.864, 0.848, 0.833, 0.820, 0.808, 0.797, 0.787, 0.778, 0.770,
            0.763, 0.756, 0.750, 0.744, 0.739, 0.734, 0.729, 0.724, 0.720, 0.716, 0.712, 0.708 };

        public static double ivvald2(int n)
        {
            if (n < 2) return double.NaN;
            if (n <= 25) return mavvald2[n - 2];
            // Rango medio de n normales estándar: ∫ 1 - Φ(x)^n - (1 - Φ(x))^n dx.
            return Integrate.OnClosedInterval(x => 1 - System.Math.Pow(Normal.CDF(0, 1, x), n) - System.Math.Pow(Normal.CDF(0, 1, -x), n), -12, 12);
        }

        public static double ivvald3(int n)
        {
            if (n < 2) return double.NaN;
            if (n <= 25) return mavvald3[n - 2];
            return 0.80818 - 0.0051871 * n + 0.00005098 * n * n - 0.00000019 * n * n * n;
        }

        /// <summary>c4 = √(2/(n-1)) Γ(n/2) / Γ((n-1)/2); c4(5) = 0.9400.</summary>
        public static double ivvalc4(int n)
        {
            if (n < 2) return double.NaN;
            return System.Math.Sqrt(2.0 / (n - 1)) * System.Math.Exp(SpecialFunctions.GammaLn(n / 2.0) - SpecialFunctions.GammaLn((n - 1) / 2.0));
        }
    }
}
