using System.Collections.Generic;
using Selriro.MileVex.UiBrDc.Stat.UniV;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    /// <summary>
    /// Supplies the histogram group (HistoGrup) with one UniSet per data group; the calling
    /// application implements it, as it does IGrafContGrupDataMgr.
    /// </summary>
    public interface IHistoGrupDataMgr
    {
        void Preparar(string vivcodCriterioDataGrup, ref string rivstrInfoAdicionalDataGrup, ref string rivstrLngInfoAdicionalDataGrup,
            out List<UniSet> rcoUniSets, eTipoPreparacion vieTipoPreparacion);
        string ivstrTitulo { get; }
        string ivstrSubTitulo { get; }
        /// <summary>Opens the datum; true when data changed and the chart must be prepared again.</summary>
        bool AccederAInfoDeDato(UniSet vioUniSet, int vivnumIdx);
    }
}
