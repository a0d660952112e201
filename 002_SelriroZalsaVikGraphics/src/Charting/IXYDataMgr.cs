/*
 * Data source contract for an XY chart. It supplies titles for the chart and each axis, grouping
 * criteria, a unification criterion, filters and X and Y specifications. Preparar turns the
 * requested data groups into a list of point infos, and XYDatumInfoSelected receives a chosen
 * point.
 */
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Selriro.MileVex.UiBrDc;
using Selriro.MileVex.UiBrDc.Stat.Spc;
namespace Selriro.ZalsaVik.Graphics.Charting {
    public interface IXYDataMgr {
        List<TernaInfo> coTICriterioAgrupamientoPosibles { get; }
        string ivstrTituloX { get; }
        string ivstrTituloY { get; }
        string ivstrTitulo { get; }
        string ivstrSubTitulo { get; }
        string ivstrCriterioUnificacion { get; }
        Selriro.MileVex.UiBr.FltFecha ioFltFecha { get; }
        EspeCV ioEspeCVX { get; }
        EspeCV ioEspeCVY { get; }
        System.Collections.Generic.ICollection<Selriro.MileVex.UiBr.IFlt> coFlts { get; }
        List<XYDatumInfo> Preparar(System.Collections.ObjectModel.ObservableCollection<XYDataGrup> vcoXYDataGrups);
        bool EditarEjes();
        void XYDatumInfoSelected(XYDatumInfo vioXYDatumInfo);
    }
}
