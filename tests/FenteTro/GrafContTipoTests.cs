/*
 * Checks which control-chart types GrafContDataDSDimN.ceTipoGrafContPosibles offers for groups of
 * chosen subgroup sizes. Grupos builds the groups and Tipos turns the answer into an array. Each
 * Fact compares that array as a sequence, so both the types and their order are checked. The last
 * Fact checks that AddEspeCV starts a specification list on a dimension built without one.
 */
using System.Collections.Generic;
using System.Linq;
using Selriro.MileVex.UiBrDc.Stat;
using Selriro.MileVex.UiBrDc.Stat.Spc;
using Selriro.MileVex.UiBrDc.Stat.UniV;
using Selriro.ZalsaVik.Graphics.Charting;
using Xunit;

namespace Selriro.Tests.FenteTro
{
    public class GrafContTipoTests
    {
        private static List<GrafContDataGrup> Grupos(GrafContDataDSDimN dim, params int[] tamanios)
        {
            // Size n gives subgroup "SG"+index holding 1..n, so sizes 5, 4, 5 give three subgroups
            // of 5, 4 and 5 values in one group "G".
            var sgs = tamanios.Select((n, i) => new SG("SG" + i, i, dim, Enumerable.Range(1, n).Select(v => (double)v).ToArray())).ToArray();
            return new List<GrafContDataGrup> { new GrafContDataGrup(sgs, "G", null) };
        }

        private static eTipoGrafCont[] Tipos(GrafContDataDSDimN dim, List<GrafContDataGrup> grupos)
        {
            return GrafContDataDSDimN.ceTipoGrafContPosibles(dim, grupos).ToArray();
        }

        [Fact]
        public void ChartTypes_FollowTheSubgroupSize()
        {
            var dim = new GrafContDataDSDimN("d", "Dim", eFormatoDatoDSDimN.Default);
            // Size 1 expects moving-range, run and CUSUM charts, and size 5 adds the ThreeWay
            // charts. For size 12 only the first type, Xs, is checked.
            Assert.Equal(new[] { eTipoGrafCont.XRm, eTipoGrafCont.RunChart, eTipoGrafCont.CUSUM },
                Tipos(dim, Grupos(dim, 1, 1, 1)));
            Assert.Equal(new[] { eTipoGrafCont.XR, eTipoGrafCont.Xs, eTipoGrafCont.ThreeWayR, eTipoGrafCont.ThreeWayS, eTipoGrafCont.RunChart, eTipoGrafCont.CUSUM },
                Tipos(dim, Grupos(dim, 5, 5, 5)));
            Assert.Equal(eTipoGrafCont.Xs, Tipos(dim, Grupos(dim, 12, 12))[0]);
        }

        [Fact]
        public void ChartTypes_UnequalSizes_OrInactiveSubgroups()
        {
            var dim = new GrafContDataDSDimN("d", "Dim", eFormatoDatoDSDimN.Default);
            Assert.Equal(new[] { eTipoGrafCont.Xs, eTipoGrafCont.RunChart },
                Tipos(dim, Grupos(dim, 5, 4, 5)));
            var grupos = Grupos(dim, 5, 3);
            // With the 3-value subgroup off, only size 5 is left, so XR is expected first as for
            // equal sizes. An empty group list gives no types.
            grupos[0].aoSGs[1].ivblnActivo = false;
            Assert.Equal(eTipoGrafCont.XR, Tipos(dim, grupos)[0]);
            Assert.Empty(Tipos(dim, new List<GrafContDataGrup>()));
        }

        [Fact]
        public void ChartTypes_ProportionsAndCounts()
        {
            var dim = new GrafContDataDSDimN("d", "Dim", eFormatoDatoDSDimN.DatoPorcentual);
            // The data format sets the first type: a p chart for percentage data and a u chart for
            // unit data.
            Assert.Equal(new[] { eTipoGrafCont.p, eTipoGrafCont.XRm, eTipoGrafCont.CUSUM },
                Tipos(dim, Grupos(dim, 1, 1)));
            dim = new GrafContDataDSDimN("d", "Dim", eFormatoDatoDSDimN.DatoUnitario);
            Assert.Equal(new[] { eTipoGrafCont.u, eTipoGrafCont.Xs, eTipoGrafCont.CUSUM },
                Tipos(dim, Grupos(dim, 1, 1)));
        }

        [Fact]
        public void AddEspeCV_WithoutAList_StartsOne()
        {
            var dim = new GrafContDataDSDimN("d", "Dim", eFormatoDatoDSDimN.Default, null);
            // The fourth argument was null, yet one item is expected in coEspeCVs, and the
            // dimension takes its unit "mm".
            dim.AddEspeCV(new EspeCV(1, null, 2) { ivcodUnid = "mm" });
            Assert.Single(dim.coEspeCVs);
            Assert.Equal("mm", dim.ivcodUnid);
        }
    }
}
