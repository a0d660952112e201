/*
 * Assembles a three-way control chart for one dataset dimension, using ranges as the
 * within-subgroup spread measure: a range chart, a moving-range chart, and an X chart that is
 * handed the moving-range chart. Each chart is recalculated right after construction, and the
 * moving-range chart must be computed before the X chart is built on it. The charts go into the
 * inherited mcoCharts list in the order X, moving range, range. The remaining members only forward
 * to these charts.
 */
using Selriro.MileVex.UiBrDc;
using Selriro.ZalsaVik.Wpf;
using System;
using System.Collections.Generic;
using Selriro.MileVex.UiBr;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    public class GrafContEnsamble3wR : GrafContEnsamble
    {
        public GrafContXm ioGrafContXm { get; private set; }
        public GrafContR ioGrafContR { get; private set; }
        public GrafContR ioGrafContRm { get; private set; }

        public GrafContEnsamble3wR(
            GrafContDataDSDimN vioDSDim,
            GrafContDataGrup[] vaoGrafContDataGrups,
            EjeDiscreto vioEjeX)
            : base(vioDSDim, vaoGrafContDataGrups, vioEjeX)
        {
            ((IGrafContEnsamblePref)this).ivstrTitulo = String.Format("[{0}]: {1}",
                VeTipoGrafConts.ivstrAbreviatura(eTipoGrafCont.ThreeWayR),
                vioDSDim.ivnomDSDim);

            ioGrafContR = new GrafContR(vioDSDim, vaoGrafContDataGrups, vioEjeX, GrafContR.eTipoCalculoDesvio.Rangos, false);
            ioGrafContR.ivblnEs3w = true;
            // ivblnEs3w is set before ReCalcular so the flag is already in place when the range
            // chart computes.
            ioGrafContR.ReCalcular();

            ioGrafContRm = new GrafContR(vioDSDim, vaoGrafContDataGrups, vioEjeX, GrafContR.eTipoCalculoDesvio.RangosMoviles, true);
            ioGrafContRm.ReCalcular();

            ioGrafContXm = new GrafContXm(vioDSDim, vaoGrafContDataGrups, vioEjeX, ioGrafContRm, true);
            ioGrafContXm.ReCalcular();

            mcoCharts.Add(ioGrafContXm);
            mcoCharts.Add(ioGrafContRm);
            mcoCharts.Add(ioGrafContR);
        }
                

        public override List<TernaInfoJerarquica> coInfos
        {
            get
            {                                
                return GetCoInfosXRs(maoGrafContDataGrups, ioGrafContXm, ioGrafContR, ioGrafContRm, mioDSDim, ivstrTipoGrafCont);
            }
        }

        /// <summary>
        /// The statistics below are read from the component charts, not stored on the ensemble.
        /// </summary>
        public int ivnroObsPorSG { get { return ioGrafContR.ivnumObsPorSG; } }

        public double? ivvalDesvioStdCP(GrafContDataGrup vioGrup) { return ioGrafContR.ivvalDesvioStdCP(vioGrup); }
        public double? ivvalDesvioStdLP(GrafContDataGrup vioGrup) { return ioGrafContR.ivvalDesvioStdLP(vioGrup); }
        public double? ivvalXmm(GrafContDataGrup vioGrup) { return ioGrafContXm.ivvalXmm(vioGrup); }

        /// <summary>
        /// Looks up the display name in a freshly built VeTipoGrafConts each time it is read.
        /// </summary>
        public override string ivstrTipoGrafCont { get { return VeTipoGrafConts.coVeTipoGrafConts[eTipoGrafCont.ThreeWayR].ivnom; } }
    }
}
