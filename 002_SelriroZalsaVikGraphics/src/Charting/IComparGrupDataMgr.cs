using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Selriro.MileVex.UiBr;
using Selriro.MileVex.UiBrDc;

namespace Selriro.ZalsaVik.Graphics.Charting
{
    /// <summary>
    /// Data of a group comparison, handed in by the calling application: groups and dimensions
    /// under a criterion, specifications on demand, filters and titles, access to a datum, and
    /// the saved chart.
    /// </summary>
    public interface IComparGrupDataMgr
    {
        bool Preparar(string vivcodCriterioDataGrup, ref string rivstrInfoAdicionalDataGrup, ref string rivstrLngInfoAdicionalDataGrup,
            out List<ComparDataGrup> rcoComparDataGrups, ref ObservableCollection<ComparDataDSDimN> rcoDSDims, eTipoPreparacion vieTipoPreparacion);
        void RequiereEspes(List<ComparDataGrup> vcoComparDataGrups, out bool rivblnARedibujar);
        bool AccederAInfoDeDato(ComparSG vioSG, ComparSGDim vioSGDim);
        void Guardar(CyladorChartConfig vioCyladorChartConfig, List<Type> vcoTiposConocidos);
        CyladorChartConfig Recuperar(List<Type> vcoTiposConocidos);
        bool ivblnGrafDataGuardado { get; }
        bool ivblnPuedeGuardarGrafData { get; }
        bool ivblnPuedeMostrarEspes { get; }
        string ivnomAbsisas { get; }
        List<TernaInfo> coCriterioDataGrups { get; }
        Flts coFlts { get; }
        FltFecha ioFltFecha { get; }
        string ivstrTitulo { get; }
        string ivstrSubTitulo { get; }
    }
}
