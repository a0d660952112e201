/*
 * Checks the numbers HistoCalc produces for histograms and normal probability plots. These are
 * class counts with their start and width, the normal curve scaled to those counts, normal scores
 * by rank, and the line fitted through the scores. Each expected value follows from the arithmetic
 * traced in the comments, so a change in rounding or in how border values are counted fails here.
 */
using System;
using System.Linq;
using Selriro.MileVex.UiBrDc.Stat.UniV;
using Selriro.ZalsaVik.Graphics.Charting;
using Xunit;

namespace Selriro.Tests.FenteTroCharts
{
    public class HistoCalcTests
    {
        [Fact]
        public void Classes_BySturgesOrAsked_FromTheMinimum_MaximumInTheLastClass()
        {
            // 5.6 wide data: the class width is not exact, yet every value is counted once.
            UniSet lo = new UniSet(new[] { 7.7, 2.1, 2.5, 3.0, 3.3, 3.9, 4.4, 4.8, 5.0, 5.6, 6.2, 7.0 }, null, null, -1);
            double lvalIni, lvalAncho;
            int[] lav = HistoCalc.avnumFrecuencias(lo.avvalX, 0, 0, 0, out lvalIni, out lvalAncho);
            // Range 2.1 to 7.7 gives 1 + log2(12) ≈ 4.58, so 5 classes, each 5.6 / 5 = 1.12 wide.
            // Counting from 2.1: 2.1, 2.5, 3.0 | 3.3, 3.9 | 4.4, 4.8, 5.0 | 5.6, 6.2 | 7.0, 7.7.
            Assert.Equal(new[] { 3, 2, 3, 2, 2 }, lav);
            Assert.Equal(2.1, lvalIni);
            Assert.Equal(1.12, lvalAncho, 10);
            lav = HistoCalc.avnumFrecuencias(lo.avvalX, 3, 0, 0, out lvalIni, out lvalAncho);
            // Three classes are 5.6 / 3 ≈ 1.87 wide, with borders near 3.97 and 5.83, giving 5, 4
            // and 3.
            Assert.Equal(new[] { 5, 4, 3 }, lav);
            // A value on a border goes to the upper class.
            lav = HistoCalc.avnumFrecuencias(new[] { 0, 1, 1, 2, 3, 4.0 }, 4, 0, 0, out lvalIni, out lvalAncho);
            // With width 1 from 0, the counts are 0 | 1, 1 | 2 | 3, 4. The maximum 4 joins the
            // last class.
            Assert.Equal(new[] { 1, 2, 1, 2 }, lav);
        }

        [Fact]
        public void Classes_GivenStartAndWidth_LeaveOutWhatFallsBefore_AndEqualDataGetOneClass()
        {
            double lvalIni, lvalAncho;
            int[] lav = HistoCalc.avnumFrecuencias(new[] { -3, 0.5, 1.5, 1.7, 4.2 }, 0, 0, 2, out lvalIni, out lvalAncho);
            // Start 0, width 2: -3 lies before the start and is not counted. [0,2) holds 0.5, 1.5,
            // 1.7, [2,4) holds nothing, and [4,6) holds 4.2.
            Assert.Equal(new[] { 3, 0, 1 }, lav);
            Assert.Equal(0, lvalIni);
            Assert.Equal(2, lvalAncho);
            lav = HistoCalc.avnumFrecuencias(new[] { 7, 7, 7.0 }, 0, 0, 0, out lvalIni, out lvalAncho);
            // With no spread, one class of width 1 is centred on the value: 7 - 0.5 = 6.5.
            Assert.Equal(new[] { 3 }, lav);
            Assert.Equal(6.5, lvalIni);
            Assert.Equal(1, lvalAncho);
        }

        [Fact]
        public void NormalCurve_IsScaledToTheClassCounts()
        {
            // 100 data in classes 0.5 wide, sigma 2: the peak class holds 100·0.5/(2·√(2π)).
            Assert.Equal(25 / Math.Sqrt(2 * Math.PI), HistoCalc.ivvalFrecuenciaNormal(10, 10, 2, 100, 0.5), 12);
            // Points at the same distance from the mean 10 get equal heights.
            Assert.Equal(HistoCalc.ivvalFrecuenciaNormal(8, 10, 2, 100, 0.5), HistoCalc.ivvalFrecuenciaNormal(12, 10, 2, 100, 0.5), 12);
        }

        [Fact]
        public void ProbabilityPlot_ScoresAreBlomsOrFillibensNormalQuantiles()
        {
            double[] lavz = HistoCalc.avvalZ(5, 0.375, false);
            // Blom: (3 - 0.375)/(5.25) = 0.5 for the middle rank.
            Assert.Equal(0, lavz[2], 10);
            // Blom rank 1: (1 - 0.375) / 5.25 ≈ 0.119, whose normal quantile is -1.17976. The
            // scores are symmetric and strictly rising.
            Assert.Equal(-1.17976, lavz[0], 4);
            Assert.Equal(-lavz[0], lavz[4], 10);
            Assert.True(lavz.Zip(lavz.Skip(1), (a, b) => a < b).All(b => b));
            double[] lavzF = HistoCalc.avvalZ(5, 0.375, true);
            // Filliben's end medians: 1 - 0.5^(1/5) = 0.12945 and 0.5^(1/5).
            Assert.Equal(-1.1290, lavzF[0], 4);
            // Middle ranks use (i - 0.3175) / (n + 0.365), so the normal CDF of the second score
            // must return that fraction.
            Assert.Equal((2 - 0.3175) / 5.365, MathNet.Numerics.Distributions.Normal.CDF(0, 1, lavzF[1]), 10);
        }

        [Fact]
        public void ProbabilityPlot_RegressionLineOfTheScoresOnTheData()
        {
            double[] lavz = HistoCalc.avvalZ(8, 0.375, false);
            double[] lavx = lavz.Select(z => 5 + 2 * z).ToArray();
            double a, b;
            Assert.True(HistoCalc.Regresion(lavx, lavz, out a, out b));
            // From x = 5 + 2z it follows that z = -2.5 + 0.5x, so the slope b is 0.5 and the
            // intercept a is -2.5.
            Assert.Equal(0.5, b, 10);
            Assert.Equal(-2.5, a, 10);
            // Data that do not vary give no line.
            Assert.False(HistoCalc.Regresion(new[] { 3.0, 3, 3 }, new[] { -1.0, 0, 1 }, out a, out b));
        }
    }
}
