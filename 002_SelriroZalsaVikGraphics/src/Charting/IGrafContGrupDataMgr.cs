using System.Collections.Generic;
using Selriro.MileVex.UiBr;
using Selriro.MileVex.UiBrDc;
using Selriro.MileVex.UiBrDc.Stat.UniV;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    /// <summary>
    /// Data of a control-chart panel, handed in by the calling application: the groups and
    /// dimensions under a grouping criterion, the filters and titles, and access to a datum.
    /// </summary>
    public interface IGrafContGrupDataMgr
    {
        void Preparar(string vivcodCriterioDataGrup, ref string rivstrInfoAdicionalDataGrup, ref string rivstrLngInfoAdicionalDataGrup,
            out List<GrafContDataGrup> rcoGrafContDataGrups, out List<GrafContDataDSDimN> rcoDSDims, eTipoPreparacion vieTipoPreparacion);
        List<TernaInfo> coCriterioDataGrups { get; }
        Flts coFlts { get; }
        FltFecha ioFltFecha { get; }
        string ivstrTitulo { get; }
        string ivstrSubTitulo { get; }
        /// <summary>True when the data changed and the panel must be prepared again.</summary>
        bool AccederAInfoDeDato(SG vioSG, SGDim vioSGDim, int vivnumIdx);
    }
}
