/*
 * Checks the descriptive statistics, capability indices, confidence-interval text and normality
 * tests that UniSet computes from a set of values, including censored values and data transformed
 * with TrfDatos. TrfDatosTests checks that every transformation can be undone and that shift and
 * Box-Cox parameters are found. SpcTests covers subgroup summaries for charts, the table constants
 * and the spec's check of its limits. The capability and interval tests share mavvalCap, and their
 * expected figures follow from it as traced below.
 */
using System;
using System.Linq;
using Selriro.MileVex.UiBrDc.Math;
using Selriro.MileVex.UiBrDc.Stat;
using Selriro.MileVex.UiBrDc.Stat.Spc;
using Selriro.MileVex.UiBrDc.Stat.UniV;
using Xunit;

namespace Selriro.Tests.Stat
{
    public class UniSetTests
    {
        /// <summary>
        /// The eight values sum to 80.4, so the mean is 10.05. Against limits 9 and 11 it lies 0.95
        /// from the upper and 1.05 from the lower. The seven moving ranges (0.4, 0.1, 0.2, 0.5,
        /// 0.4, 0.3, 0.6) average 0.357143, which divided by d2 = 1.128 gives the within σ
        /// 0.316616.
        /// </summary>
        private static readonly double[] mavvalCap = { 9.8, 10.2, 10.1, 9.9, 10.4, 10.0, 9.7, 10.3 };

        [Fact]
        public void DescribesADataSet()
        {
            // The mean is 30 / 5 = 6. The squared deviations 25 + 16 + 9 + 4 + 196 = 250, divided
            // by n - 1 = 4, give the variance 62.5.
            UniSet lo = new UniSet(new[] { 1, 2, 3, 4, 20.0 }, null, null, -1);
            // With limits 2 and 10, the 1 lies below and the 20 above, one fifth each. The
            // smallest of the data and the limits is 1.
            lo.AsignarEspeCV(new EspeCV(2, null, 10));
            Assert.Equal(6, lo.ivvalPromedio, 10);
            Assert.Equal(Math.Sqrt(62.5), lo.ivvalDesvioEstandarLP, 10);
            Assert.Equal(2.12505, lo.ivvalSesgo, 5);
            Assert.Equal(3, lo.ivvalMediana);
            // The quartiles sit at position (n + 1)p. Position 1.5 falls halfway between 1 and 2,
            // and position 4.5 halfway between 4 and 20, which gives 12.
            Assert.Equal(1.5, lo.ivvalQ1);
            Assert.Equal(12, lo.ivvalQ3);
            Assert.Equal(0.2, lo.ivvalProporcionBajoLIE);
            Assert.Equal(0.2, lo.ivvalProporcionSobreLSE);
            Assert.Equal(1, lo.ivvalMinIncluyendoLimites);
            // Position 30 × 6 / 100 = 1.8 lies 0.8 of the way from the 1st value to the 2nd.
            Assert.Equal(1.8, lo.ivvalPercentil(30), 10);
            // The selection's view models follow indices added after an empty selection was shown.
            Assert.Empty(lo.coUniSetDatoSelViewModels);
            lo.ResetSel();
            lo.AddIdxSel(4);
            Assert.Equal(4, lo.coUniSetDatoSelViewModels.Single().ivnumIdx);
            // An empty set has no median and no normality to test.
            UniSet loVacio = new UniSet(new double[0], null, null, -1);
            Assert.Equal(MathAux.ivstrFormatDeciRel(0, 4), loVacio.ivstrMediana);
            Assert.Equal("< 0.001", loVacio.ivstrPValueTestDeNormalidad);
        }

        [Fact]
        public void KurtosisHoldsForLargeSets()
        {
            // 1400 evenly spaced points in (0, 1) approximate a uniform distribution, whose excess
            // kurtosis is -1.2.
            UniSet lo = new UniSet(Enumerable.Range(0, 1400).Select(i => (i + 0.5) / 1400).ToArray(), null, null, -1);
            Assert.Equal(-1.2, lo.ivvalCurtosis, 6);
        }

        [Fact]
        public void CapabilityAgainstASpec()
        {
            UniSet lo = new UniSet(mavvalCap, null, null, -1);
            lo.AsignarEspeCV(new EspeCV(9, 10, 11));
            // Within-subgroup σ from the moving range before the mean was ever read.
            Assert.Equal(1.10544, lo.ivvalCpL.Value, 6);
            // Cp = (11 - 9) / (6 × 0.316616) = 1.0528 and CpL = 1.05 / (3 × 0.316616) = 1.10544.
            // Cpk takes the nearer side, 0.95 / (3 × 0.316616) = 1.00016. Cpm adds the 0.05 gap
            // from the middle value 10: 2 / (6 √(0.316616² + 0.0025)) = 1.039913.
            Assert.Equal(1.0528, lo.ivvalCp.Value, 6);
            Assert.Equal(1.00016, lo.ivvalCpk.Value, 6);
            Assert.Equal(1.039913, lo.ivvalCpm.Value, 6);
            // The overall indices use σ = 0.244949: Pp = 2 / (6σ) = 1.360828 and Ppk = 0.95 / (3σ)
            // = 1.292786. Ppm = 2 / (6 √(0.06 + 0.0025)) = 1.333333.
            Assert.Equal(1.360828, lo.ivvalPp.Value, 6);
            Assert.Equal(1.292786, lo.ivvalPpk.Value, 6);
            Assert.Equal(1.333333, lo.ivvalPpm.Value, 6);
            // Four values with no spec assigned give empty Cp text.
            Assert.Equal("", new UniSet(mavvalCap.Take(4).ToArray(), null, null, -1).GetStrParametro(eTipoParametro.Cp, eTipoIC.EstimadorPuntual));
        }

        [Fact]
        public void ConfidenceIntervalText()
        {
            // The mean's half-width is 2.364624 × 0.244949 / √8 = 0.204782 on each side of 10.05.
            UniSet lo = new UniSet(mavvalCap, null, null, -1);
            lo.AsignarEspeCV(new EspeCV(9, 10, 11) { ivnroDecimales = 2 });
            // Untransformed, with the spec's decimals + 1. Mean: ∓ t(0.975; n - 1 = 7) s/√n; overall s
            // with χ²(7); within σ (moving ranges, 0.316616) with χ²(4 effective DF).
            Assert.Equal(string.Format(StatResources.UniSet_ICIntervalo, MathAux.ivstrFormatDeciAbs(9.845218, 3), MathAux.ivstrFormatDeciAbs(10.254782, 3)),
                lo.GetStrParametro(eTipoParametro.Promedio, eTipoIC.IC95));
            Assert.Equal(string.Format(StatResources.UniSet_ICIntervalo, MathAux.ivstrFormatDeciAbs(0.161954, 3), MathAux.ivstrFormatDeciAbs(0.498538, 3)),
                lo.GetStrParametro(eTipoParametro.DesvioEstandarLP, eTipoIC.IC95));
            Assert.Equal(string.Format(StatResources.UniSet_ICIntervalo, MathAux.ivstrFormatDeciAbs(0.189695, 3), MathAux.ivstrFormatDeciAbs(0.909814, 3)),
                lo.GetStrParametro(eTipoParametro.DesvioEstandarCP, eTipoIC.IC95));
            Assert.Equal(string.Format(StatResources.UniSet_ICIntervalo, MathAux.ivstrFormatDeciRel(0.668622, 4), MathAux.ivstrFormatDeciRel(2.058198, 4)),
                lo.GetStrParametro(eTipoParametro.Pp, eTipoIC.IC95));
            // The one-sided bound is a single lower value preceded by "> ".
            Assert.Equal("> " + MathAux.ivstrFormatDeciRel(0.757214, 4), lo.GetStrParametro(eTipoParametro.Pp, eTipoIC.IC95Mayor));
            // Both Ppk bounds start from the estimate itself, both with 1 / (9n).
            Assert.Equal(string.Format(StatResources.UniSet_ICIntervalo, MathAux.ivstrFormatDeciRel(0.577286, 4), MathAux.ivstrFormatDeciRel(2.008286, 4)),
                lo.GetStrParametro(eTipoParametro.Ppk, eTipoIC.IC95));
            // The description fills in the index name and the confidence level.
            Assert.Equal(string.Format(StatResources.UniSet_ICDescripcion, "Cpk", "99"), UniSet.GetDescripcionParametro(eTipoParametro.Cpk, eTipoIC.IC99Menor));
        }

        [Fact]
        public void NormalityTests()
        {
            UniSet lo = new UniSet(new[] { 2.1, 3.4, 1.9, 5.6, 4.4, 3.3, 2.8, 4.9, 3.7, 4.1, 2.5, 3.9, 6.8, 3.0, 4.6, 3.2, 2.2, 5.1, 3.6, 9.5 }, null, null, -1);
            double lvalA2 = 0, lvalW = 0;
            // The 9.5 lies far above the rest. The Anderson–Darling p-value of 0.056 stays just
            // above 0.05, while the Shapiro–Wilk p-value of 0.013 falls below it. The summary text
            // matches the Anderson–Darling figure rounded to three decimals, and turning any comma
            // into a dot makes the check hold in any culture.
            Assert.Equal(0.055913, lo.GetValPValueAndersonDarling(ref lvalA2), 5);
            Assert.Equal(0.703194, lvalA2, 5);
            Assert.Equal(0.013202, lo.GetValPValueShapiroWilk(ref lvalW), 4);
            Assert.Equal(0.872873, lvalW, 4);
            Assert.Equal("0.056", lo.ivstrPValueTestDeNormalidad.Replace(',', '.'));
        }

        [Fact]
        public void CensoredValuesRaiseTheMean()
        {
            UniSet lo = new UniSet(true, true);
            // The values are 1 to 5, with the 5 marked right-censored. Its true value is at least
            // 5, so the mean must exceed the plain 15 / 5 = 3.
            for (int i = 1; i <= 5; i++) lo.Add(i, i, i, i == 5 ? eTipoCensura.Derecha : eTipoCensura.NoCensurado);
            Assert.True(lo.ivvalPromedio > 3.1);
            // Maximum-likelihood σ of a normal sample right-censored at 5 (uncensored: 1.58).
            Assert.Equal(1.714481, lo.ivvalDesvioEstandarLP, 5);
        }

        [Fact]
        public void TransformsDataAndSpec()
        {
            double[] lav = Enumerable.Range(0, 5).Select(i => Math.Exp(i)).ToArray();
            UniSet lo = new UniSet(lav, null, null, -1);
            lo.AsignarEspeCV(new EspeCV(1, null, Math.Exp(5)) { ivcodUnid = "mm" });
            Assert.Equal(lav.Average(), lo.ivvalPromedio, 10);
            lo.AplicarTrf(new TrfDatos(eTipoTrf.Log));
            // The log takes e^0 … e^4 to 0 … 4, with mean 2. It takes the limits 1 and e^5 to 0
            // and 5, and the unit text becomes ln(mm).
            Assert.Equal(2, lo.ivvalPromedio, 10);
            Assert.Equal(new[] { 0, 1, 2, 3, 4.0 }, lo.avvalX.Select(v => Math.Round(v, 10)));
            Assert.Equal(0, lo.ioEspeCVActual.ivvalLIE.Value, 10);
            Assert.Equal(5, lo.ioEspeCVActual.ivvalLSE.Value, 10);
            Assert.Equal("ln(mm)", lo.ivcodUnidConTrf);
            // Another transformation recalculates against the spec transformed its way: squared, all
            // values stay under e^10.
            lo.AplicarTrf(new TrfDatos(eTipoTrf.Potencia));
            Assert.Equal(0, lo.ivvalProporcionSobreLSE);
            lo.AplicarTrf(new TrfDatos(eTipoTrf.Log));
            // Setting a value replaces its transformed value: 5, 1, 2, 3, 4.
            lo[0] = lav[0] = Math.Exp(5);
            Assert.Equal(5, lo[0], 10);
            // (5 + 1 + 2 + 3 + 4) / 5 = 3. Removing the transformation afterwards brings back the
            // plain mean of the updated values.
            Assert.Equal(3, lo.ivvalPromedio, 10);
            lo.AplicarTrf(null);
            Assert.Equal(lav.Average(), lo.ivvalPromedio, 10);
            lo.AplicarTrf(new TrfDatos(eTipoTrf.Log));
            // The log has no value for -1, so adding it throws.
            Assert.Throws<ApplicationException>(() => lo.Add(-1));
        }
    }

    public class TrfDatosTests
    {
        [Fact]
        public void EveryTransformationUndoes()
        {
            // Every transformation kind, with multiplier 0.1 and add 0.05, must accept 3 and give
            // it back after transforming and undoing.
            foreach (eTipoTrf lie in Enum.GetValues(typeof(eTipoTrf)))
            {
                TrfDatos lo = new TrfDatos(lie) { ivvalMultiplier = 0.1, ivvalAdd = 0.05 };
                Assert.True(lo.ivblnOkParaTransformar(3));
                Assert.Equal(3, lo.AntiTransformar(lo.Transformar(3)), 9);
            }
            // An odd integer power takes negative data and gives them back; the default square refuses them.
            Assert.False(new TrfDatos(eTipoTrf.Potencia).ivblnOkParaTransformar(-2));
            TrfDatos loCubo = new TrfDatos(eTipoTrf.Potencia);
            // Setting the first parameter to 3 turns the default square into a cube.
            loCubo.coTrfDatosParam[0].ivval = 3;
            Assert.True(loCubo.ivblnOkParaTransformar(-2));
            Assert.Equal(-2, loCubo.AntiTransformar(loCubo.Transformar(-2)), 9);
        }

        [Fact]
        public void ProposesAShiftIntoTheDomain()
        {
            double m = 1, a = 0;
            // For LogIt with data -2 and 3, the method proposes a multiplier and an add that bring
            // both values into the domain. Called again with those values, it returns false.
            Assert.True(TrfDatos.DeterminarMultiplierYAdd(eTipoTrf.LogIt, null, new[] { -2, 3.0 }, 2, double.MaxValue, double.MinValue, ref m, ref a));
            TrfDatos lo = new TrfDatos(eTipoTrf.LogIt) { ivvalMultiplier = m, ivvalAdd = a };
            Assert.True(lo.ivblnOkParaTransformar(-2) && lo.ivblnOkParaTransformar(3));
            Assert.False(TrfDatos.DeterminarMultiplierYAdd(eTipoTrf.LogIt, null, new[] { -2, 3.0 }, 2, double.MaxValue, double.MinValue, ref m, ref a));
        }

        [Fact]
        public void BoxCoxFindsLambdaForLogNormalData()
        {
            TrfDatos lo = new TrfDatos(eTipoTrf.BoxCox);
            // The exponentials of values symmetric about 0 are log-normal, so the best λ is 0,
            // which is the log case.
            lo.DeterminarParametrosOptimos(new[] { -2, -1, -0.5, 0, 0.5, 1, 2.0 }.Select(Math.Exp).ToArray(), 7, double.MaxValue, double.MinValue);
            Assert.Equal(0, lo.coTrfDatosParam[0].ivval, 2);
        }
    }

    public class SpcTests
    {
        private class DSDim : IDSDim
        {
            public string ivcodDSDim { get { return "d"; } }
            public string ivnomDSDim { get { return "D"; } }
            public eTipoDSDim ieTipoDSDim { get { return eTipoDSDim.VlrN; } }
            public string ivobs { get { return null; } }
        }

        [Fact]
        public void SubgroupForCharts()
        {
            DSDim loDim = new DSDim();
            // For the subgroup {2, 4, 9} the mean is 5 and the range is 9 - 2 = 7. s = √((9 + 1 +
            // 16) / 2) = √13, and there is one view model per value.
            SGDim lo = new SG("x", 1, loDim, new[] { 2, 4, 9.0 }).GetSGDim(loDim);
            Assert.Equal(5, lo.ivvalXm);
            Assert.Equal(7, lo.ivvalR);
            Assert.Equal(Math.Sqrt(13), lo.ivvalS, 10);
            Assert.Equal(3, lo.coSGDimViewModels.Count);
            // Registering new values recomputes the subgroup, so {1, 2} gives range 1.
            lo.RegistrarInfo(new[] { 1, 2.0 });
            Assert.Equal(1, lo.ivvalR);
            // The second and third arrays mark indices 0 and 2 as censored left and right. Each
            // view model's text is that prefix followed by the value formatted with relative
            // decimals.
            lo.RegistrarInfo(new[] { 2, 4, 9.0 }, new[] { 0 }, new[] { 2 });
            Assert.Equal(new[] { "< ", "", "> " }, lo.coSGDimViewModels.Select(v => v.ivstr.Substring(0, v.ivstr.Length - MathAux.ivstrFormatDeciRel(lo.avvalData[v.ivnumIdx]).Length)));
            // Index 1 does not exist in data holding one value, so registering throws.
            Assert.Throws<InvalidOperationException>(() => lo.RegistrarInfo(new[] { 1.0 }, new[] { 1 }, null));
        }

        [Fact]
        public void ConstantsMatchTheTables()
        {
            // The figures come from the usual SPC constant tables: c4 for subgroups of 2 and 5,
            // and d2 for 26.
            Assert.Equal(0.7979, ConstantesSpc.ivvalc4(2), 4);
            Assert.Equal(0.9400, ConstantesSpc.ivvalc4(5), 4);
            Assert.Equal(3.964, ConstantesSpc.ivvald2(26), 2);
        }

        [Fact]
        public void SpecChecksLimitOrder()
        {
            string lstr;
            // Limits 1 and 3 in order pass. A lower limit of 3 above an upper limit of 1 fails
            // with the resource message.
            Assert.True(new EspeCV(1, 2, 3).VerificarEspe(out lstr));
            Assert.False(new EspeCV(3, null, 1).VerificarEspe(out lstr));
            Assert.Equal(StatResources.EspeCV_LIEMayorQueLSE, lstr);
        }
    }
}
