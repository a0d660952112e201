using System;
using Selriro.ZalsaVik.Graphics.Charting;
using Xunit;

namespace Selriro.Tests.FenteTro
{
    public class CyladorChartUtilsTests
    {
        [Fact]
        public void TicksEscala_AreRoundStepsCoveringTheRange_WithTheDecimalsTheStepNeeds()
        {
            short dec = 0;
            double[] t = CyladorChartUtils.avvalTicksEscala(0.13, 0.87, 300, 10, false, false, ref dec);
            Assert.Equal(new[] { 0.1, 0.2, 0.3, 0.4, 0.5, 0.6, 0.7, 0.8, 0.9 }, t);
            Assert.Equal(1, dec);
            // A short line takes fewer, wider steps.
            t = CyladorChartUtils.avvalTicksEscala(0, 100, 90, 10, false, false, ref dec);
            Assert.Equal(new double[] { 0, 50, 100 }, t);
            Assert.Equal(0, dec);
        }

        [Fact]
        public void TicksEscala_ExactEnds_StartAndEndOnTheData_AndDropRoundTicksTooClose()
        {
            short dec = 0;
            double[] t = CyladorChartUtils.avvalTicksEscala(3.02, 9.7, 300, 10, true, true, ref dec);
            Assert.Equal(3.02, t[0]);
            Assert.Equal(9.7, t[t.Length - 1]);
            Assert.Equal(new[] { 4.0, 5, 6, 7, 8, 9 }, new ArraySegment<double>(t, 1, t.Length - 2));
        }

        [Fact]
        public void TicksEscala_EmptyRange_IsWidened()
        {
            short dec = 0;
            double[] t = CyladorChartUtils.avvalTicksEscala(5, 5, 0, 10, false, false, ref dec);
            Assert.True(t[0] < 5 && t[t.Length - 1] > 5);
        }

        [Fact]
        public void TicksEscalaManual_StepsFromStartToEnd()
        {
            short dec = 0;
            double[] t = CyladorChartUtils.avvalTicksEscalaManual(1, 2, 0.25, ref dec);
            Assert.Equal(new[] { 1, 1.25, 1.5, 1.75, 2 }, t);
            Assert.Equal(2, dec);
        }

        [Fact]
        public void TicksDeFechas_PickDaysForAWeek_AndMonthsForAYear()
        {
            string fmt = null;
            double ini = new DateTime(2024, 3, 1, 6, 0, 0).ToOADate();
            double[] t = CyladorChartUtils.avdtmTicksEscala(ini, ini + 6, 0, 10, ref fmt);
            Assert.Equal("dd/MM/yyyy", fmt);
            Assert.Equal(new DateTime(2024, 3, 1).ToOADate(), t[0]);
            Assert.Equal(1, t[1] - t[0], 9);
            Assert.True(t[t.Length - 1] >= ini + 6);

            t = CyladorChartUtils.avdtmTicksEscala(ini, new DateTime(2025, 2, 10).ToOADate(), 0, 10, ref fmt);
            Assert.Equal("MM/yyyy", fmt);
            Assert.Equal(new DateTime(2024, 1, 1), DateTime.FromOADate(t[0]));
            Assert.Equal(new DateTime(2024, 4, 1), DateTime.FromOADate(t[1]));
        }

        [Fact]
        public void FactoresEscala_MapBothValuesOntoTheirPixels()
        {
            double a, b;
            CyladorChartUtils.CalcularFactoresEscala(0, 60, 100, 440, out a, out b);
            Assert.Equal(60, a, 9);
            Assert.Equal(3.8, b, 9);
        }
    }
}
