using MathNet.Numerics.Distributions;

namespace Selriro.MileVex.UiBrDc.GenFunc
{
    /// <summary>Cuantiles y distribución acumulada de las distribuciones que usan los intervalos de confianza y los tests.</summary>
    public sealed class Distributions
    {
        public static readonly Distributions Instancia = new Distributions();

        private Distributions()
        {
        }

        public double chi_square_cdf_inv(double p, int df)
        {
            return ChiSquared.InvCDF(df, p);
        }

        public double normal_01_cdf_inv(double p)
        {
            return Normal.InvCDF(0, 1, p);
        }

        public double student_cdf_inv(double p, int df)
        {
            return StudentT.InvCDF(0, 1, df, p);
        }

        public double normal_01_cdf(double x)
        {
            return Normal.CDF(0, 1, x);
        }
    }
}
