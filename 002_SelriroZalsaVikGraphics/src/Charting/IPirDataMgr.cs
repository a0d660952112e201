/*
 * Data source contract for the chart kinds listed in ePirTipo. It offers titles, filters, extra
 * available filters, a date filter, breakdown levels and indicators. Preparar builds a
 * PirSegmentSet from them, and PirSegmentSelected reports what the chart must do after a segment
 * is chosen.
 */
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
namespace Selriro.ZalsaVik.Graphics.Charting {
    public interface IPirDataMgr {
        string ivstrTitulo { get; }
        string ivstrSubTitulo { get; }
        ICollection<Selriro.MileVex.UiBr.IFlt> coFlts { get; }
        Selriro.MileVex.UiBr.Flts coFltsAdicionalesDisponibles { get; }
        Selriro.MileVex.UiBr.FltFecha ioFltFecha { get; }
        short ivnroMaxNroDeAperturas { get; }
        ICollection<Selriro.MileVex.UiBrDc.TernaInfo> coTIAperturasPosiblesPorNivel { get; }
        ICollection<Selriro.MileVex.UiBrDc.TernaInfoJerarquica> coTIIndicadorPosibles { get; }
        /// <summary>
        /// Every implementation must assign the out array before returning; it holds the levels
        /// actually applied, kept apart from the requested array, and the ref indicator code may be
        /// rewritten for the caller.
        /// </summary>
        PirSegmentSet Preparar(Selriro.MileVex.UiBr.IFlt[] vaoFltAdicionales, string[] vavcodAperturasPorNivelSolicitadas, ref string rivcodIndicadorCalculado, out string[] ravcodAperturasPorNivelRealizadas);
        eTipoAccionRequeridaEnChart PirSegmentSelected(PirSegmentInfo vioPirSegmentInfo);
    }
}
